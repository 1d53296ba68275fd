/*
 * Declares a late-bound COM view of a text insertion point. Each member is invoked through
 * IDispatch by its DispId, so the DispIds, not the order of the declarations, must match what the
 * server exposes. Callers read and change text formatting through the properties or the style
 * methods. They reach related objects, such as the parent story, the text frames and the typed
 * child collections, through the getters.
 */
namespace InDesignServer
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ComImport and InterfaceIsIDispatch, no vtable layout is assumed: the runtime calls
    /// IDispatch::Invoke with each member's DispId, so a wrong DispId fails when the call is made,
    /// not at compile time.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE964071-06C6-11D2-AAC9-00C04FA349C7")]
    public interface InsertionPoint
    {
        /// <summary>
        /// The C# compiler writes the default idAll into each call site, so calling
        /// ClearOverrides() with no argument sends idAll.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x434f7672)]
        void ClearOverrides([In] idOverrideType OverridesToClear = idOverrideType.idAll);
        /// <summary>
        /// ClearingOverrides becomes true at any call site that omits it, and the style travels as
        /// a COM interface pointer.
        /// </summary>
        [DispId(0x58617073), MethodImpl(MethodImplOptions.PreserveSig)]
        void ApplyParagraphStyle([In, MarshalAs(UnmanagedType.Interface)] ParagraphStyle Using, [In] bool ClearingOverrides = true);
        [DispId(0x58616373), MethodImpl(MethodImplOptions.PreserveSig)]
        void ApplyCharacterStyle([In, MarshalAs(UnmanagedType.Interface)] CharacterStyle Using);

        /// <summary>
        /// Only a getter is declared, so assigning ParentStory will not compile. The result is a
        /// COM interface wrapped in a runtime callable wrapper.
        /// </summary>
        Story ParentStory
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0x73747270), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// The result crosses as a VARIANT and is typed dynamic, so its .NET type depends on what
        /// the server returns, and members used on it are bound at run time.
        /// </summary>
        dynamic ParentTextFrames
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0x70547853), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// The getter and setter share one DispId, and IDispatch tells them apart as property-get
        /// versus property-put. The string crosses as a BSTR in both directions.
        /// </summary>
        string FontStyle
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x70746673), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [DispId(0x70746673), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        /// <summary>
        /// The enum travels as its underlying integer, so its values must line up with the server's
        /// numbering.
        /// </summary>
        idPosition Position
        {
            [DispId(0x706f736d), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In]
            [DispId(0x706f736d), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        bool Underline
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x756e6472)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x756e6472)]
            set;
        }

        double Skew
        {
            [DispId(0x70736b77), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In]
            [DispId(0x70736b77), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        /// <summary>
        /// The setter wraps whatever .NET value it is given in a VARIANT, so the compiler accepts
        /// any type here and a bad value is only rejected by the server at run time.
        /// </summary>
        dynamic StrokeWeight
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0x6c6e7774), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: MarshalAs(UnmanagedType.Struct), In]
            [DispId(0x6c6e7774), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        bool OverprintStroke
        {
            [DispId(0x736f7670), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In]
            [DispId(0x736f7670), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        /// <summary>
        /// Baseline and HorizontalOffset are read-only VARIANT results typed dynamic, so arithmetic
        /// on them binds at run time against the type the server returned.
        /// </summary>
        dynamic Baseline
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x70426173)]
            get;
        }

        dynamic HorizontalOffset
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0x70484f66), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// Each direction converts through a VARIANT on its own, so the value read back need not
        /// have the same .NET type as the one assigned.
        /// </summary>
        dynamic Contents
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x70636e74)]
            get;
            [param: In, MarshalAs(UnmanagedType.Struct)]
            [DispId(0x70636e74), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        /// <summary>
        /// These four collection getters return typed interfaces rather than dynamic, so calls on
        /// them are checked at compile time against those interface declarations.
        /// </summary>
        TextColumns TextColumns
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0x636f6c73), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        Tables Tables
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0x54626c73), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        Rectangles Rectangles
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0x72656373), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        TextFrames TextFrames
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0x74786673), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
    }
}
