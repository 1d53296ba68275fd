/*
 * Exposes a single PDF export setting, PageRange, on a COM object through IDispatch.
 */
namespace InDesignServer
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("496F0BE0-7834-11D2-AAF0-00C04FA37726"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PDFExportPreference
    {
        /// <summary>
        /// A VARIANT in both directions: any .NET value that converts to a VARIANT compiles, and
        /// the value read back has whatever type the server stores.
        /// </summary>
        dynamic PageRange
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x70637479)]
            get;
            [param: MarshalAs(UnmanagedType.Struct), In]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x70637479)]
            set;
        }
    }
}
