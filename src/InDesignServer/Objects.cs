/*
 * A countable, enumerable COM collection whose indexer is the default member at DispId 0 and
 * returns items late-bound.
 */
namespace InDesignServer
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("CF550CEA-6B35-47B3-9149-5819BF3E7F35")]
    public interface Objects : IEnumerable
    {
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x636e7465)]
            get;
        }

        /// <summary>
        /// The key is sent as a VARIANT, so any .NET value compiles, and the item comes back
        /// through IDispatch as dynamic.
        /// </summary>
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
    }
}
