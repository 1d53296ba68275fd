/*
 * Wraps a COM collection of insertion points that can be walked with foreach through IEnumerable,
 * or asked for its last element.
 */
namespace InDesignServer
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [DefaultMember("Item"), Guid("496F0BD9-7834-11D2-AAF0-00C04FA37726"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface InsertionPoints : IEnumerable
    {
        /// <summary>
        /// The result crosses as IDispatch and is typed dynamic, so calls on it bind late.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x6c617374), MethodImpl(MethodImplOptions.PreserveSig)]
        dynamic LastItem();
    }
}
