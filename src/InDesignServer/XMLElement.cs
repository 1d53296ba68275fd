/*
 * Models one node of a COM-side XML structure. From an element a caller can reach the story it
 * belongs to, its tag and content, and its child elements through XMLElements, which allows a
 * recursive walk down the tree. Page items tied to the element are reachable from here as well.
 * Every member is read through IDispatch by DispId.
 */
namespace InDesignServer
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("88E69192-43A2-11D4-BE38-005004B43E1C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface XMLElement
    {
        /// <summary>
        /// ParentStory and the collection getters return interface pointers, so members on the
        /// result are again resolved by DispId.
        /// </summary>
        [DispId(1937011312)]
        Story ParentStory { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1937011312)] get; }

        /// <summary>
        /// MarkupTag is marshaled as a VARIANT both ways, so the getter yields a dynamic object
        /// whose members are bound at run time.
        /// </summary>
        [DispId(1481460852)]
        dynamic MarkupTag { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1481460852)] get; [param: In()] [param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1481460852)] set; }

        /// <summary>
        /// XMLContent is read-only and also arrives as a VARIANT, so its run-time type must be
        /// checked before use.
        /// </summary>
        [DispId(1482911348)]
        dynamic XMLContent { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1482911348)] get; }

        [DispId(1229201440)]
        int Id { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1229201440)] get; }

        /// <summary>
        /// Child elements come back as another XMLElements collection, which is what allows
        /// recursion down the tree.
        /// </summary>
        [DispId(1935166796)]
        XMLElements XMLElements { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1935166796)] get; }

        [DispId(1885959283)]
        PageItems PageItems { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1885959283)] get; }
    }
}
