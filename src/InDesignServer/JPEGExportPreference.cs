/*
 * Holds JPEG export settings as read-write properties on a COM object. Each property is a get/put
 * pair that shares one DispId. Every assignment is forwarded to the server through IDispatch when
 * it happens, because the .NET wrapper keeps no copy.
 */
namespace InDesignServer
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("60B35A5A-5069-4FD9-B5BD-E5CFE1E10F99")]
    public interface JPEGExportPreference
    {
        bool ExportingSpread
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x6a705853)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x6a705853)]
            set;
        }

        /// <summary>
        /// Enum properties such as this one pass their integer value unchanged, so an out-of-range
        /// integer cast to the enum still compiles and can only be refused by the server.
        /// </summary>
        idJPEGOptionsQuality JPEGQuality
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x6a704a51)]
            get;
            [param: In]
            [DispId(0x6a704a51), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        /// <summary>
        /// A plain BSTR: nothing on this side checks the format of the page text.
        /// </summary>
        string PageString
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x6a70504e), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: MarshalAs(UnmanagedType.BStr), In]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x6a70504e)]
            set;
        }

        idJPEGOptionsFormat JPEGRenderingStyle
        {
            [DispId(0x6a705253), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In]
            [DispId(0x6a705253), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        idExportRangeOrAllPages JPEGExportRange
        {
            [DispId(0x6a705241), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In]
            [DispId(0x6a705241), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        idJpegColorSpaceEnum JpegColorSpace
        {
            [DispId(0x6a704353), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In]
            [DispId(0x6a704353), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        /// <summary>
        /// A double passed by value, with no range enforced on the .NET side.
        /// </summary>
        double ExportResolution
        {
            [DispId(0x6a706552), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In]
            [DispId(0x6a706552), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }
    }
}
