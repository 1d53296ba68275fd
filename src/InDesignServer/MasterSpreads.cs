/*
 * A countable, enumerable COM collection of master spreads whose indexer is the default member at
 * DispId 0.
 */
namespace InDesignServer
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("1265ADB6-27FB-11D2-AA6D-00C04F99131A")]
    public interface MasterSpreads : IEnumerable
    {
        int Count
        {
            [DispId(0x636e7465), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// The key is sent as a VARIANT and the item is returned as IDispatch, exposed as dynamic
        /// so its members bind late.
        /// </summary>
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
    }
}
