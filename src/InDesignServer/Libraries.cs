/*
 * Declares a COM collection of libraries that can be counted, indexed, enumerated and grown with
 * Add. Add takes a FullName string as a BSTR and returns the new Library as a typed interface.
 */
namespace InDesignServer
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("8A157BC0-8B82-4B3E-A40B-C6CD28E2843E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Libraries : IEnumerable
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x6372656c)]
        Library Add([MarshalAs(UnmanagedType.BStr), In] string FullName);

        int Count
        {
            [DispId(0x636e7465), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// DispId 0 makes the indexer the collection's default value member. The index is sent as a
        /// VARIANT, so any key type compiles, and the item comes back as a late-bound dynamic.
        /// </summary>
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            get;
        }
    }
}
