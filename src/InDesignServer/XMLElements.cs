/*
 * Wraps a COM collection of XML elements so it can be counted, indexed and walked with foreach.
 */
namespace InDesignServer
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Inheriting IEnumerable lets the runtime map GetEnumerator to the dispatch object's standard
    /// enumerator member.
    /// </summary>
    [ComImport()]
    [Guid("02D7A301-43A3-11D4-BE38-005004B43E1C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface XMLElements : IEnumerable
    {
        [DispId(1668183141)]
        int Count { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1668183141)] get; }

        /// <summary>
        /// DispId 0 makes this indexer the collection's default value member. The index is sent as
        /// a VARIANT, so any object can be passed, and the element returns through IDispatch as
        /// dynamic.
        /// </summary>
        [DispId(0)]
        dynamic this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index] { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(0)] get; }
    }
}
