/*
 * Serves as the top-level entry point of the COM server. Open loads a file and returns a
 * late-bound result. The preference getters return interfaces such as ViewPreference, and the
 * collection getters give access to documents, books, libraries and presets. Quit ends the session
 * and takes a save choice. All calls go through IDispatch by DispId.
 */
namespace InDesignServer
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This GUID identifies the application interface; casting a COM object to this type succeeds
    /// only if it matches.
    /// </summary>
    [ComImport()]
    [Guid("ABD4CBB2-0CFE-11D1-801D-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface _Application
    {
        /// <summary>
        /// From is sent as a VARIANT and the result comes back as a VARIANT exposed as dynamic, so
        /// the caller must resolve its type at run time; omitting OpenOption sends idDefault.
        /// </summary>
        [DispId(1868853091)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        dynamic Open([In()] [MarshalAs(UnmanagedType.Struct)] object From, [In()] idOpenOptions OpenOption = idOpenOptions.idDefault);

        /// <summary>
        /// Calling Quit() with no argument passes idNo rather than idYes for Saving.
        /// </summary>
        [DispId(1903520116)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Quit([In()] idSaveOptions Saving = idSaveOptions.idNo);

        /// <summary>
        /// Each preference and collection getter returns another dispatch interface pointer, whose
        /// members are again resolved by DispId.
        /// </summary>
        [DispId(1886023760)]
        JPEGExportPreference JPEGExportPreferences { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1886023760)] get; }

        [DispId(1987539056)]
        ViewPreference ViewPreferences { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1987539056)] get; }

        [DispId(1884513138)]
        ScriptPreference ScriptPreferences { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884513138)] get; }

        [DispId(1145466982)]
        PDFExportPreference PDFExportPreferences { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1145466982)] get; }

        [DispId(1281520243)]
        Libraries Libraries { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1281520243)] get; }

        [DispId(1665426291)]
        DocumentPresets DocumentPresets { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1665426291)] get; }

        [DispId(1346794355)]
        PDFExportPresets PDFExportPresets { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1346794355)] get; }

        /// <summary>
        /// Documents and Books are collection interfaces declared elsewhere in this namespace.
        /// </summary>
        [DispId(1685021555)]
        Documents Documents { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1685021555)] get; }

        [DispId(1114598259)]
        Books Books { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1114598259)] get; }
    }
}
