/*
 * Reads and writes margin and column settings on a COM object. ColumnCount is a typed int, while
 * the four margins and the column positions are VARIANTs exposed as dynamic. These accept any .NET
 * value that converts to a VARIANT and return whatever type the server chooses, so a type mismatch
 * shows up only at run time.
 */
namespace InDesignServer
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE964073-06C6-11D2-AAC9-00C04FA349C7")]
    public interface MarginPreference
    {
        /// <summary>
        /// Marshalled as a 32-bit integer in both directions, so no VARIANT conversion happens
        /// here.
        /// </summary>
        int ColumnCount
        {
            [DispId(0x636f6c63), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In]
            [DispId(0x636f6c63), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        /// <summary>
        /// Top, Bottom, Left and Right each share one DispId between get and put, and each passes
        /// through a VARIANT both ways.
        /// </summary>
        dynamic Top
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0x6d617274), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: MarshalAs(UnmanagedType.Struct), In]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x6d617274)]
            set;
        }

        dynamic Bottom
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x6d617262)]
            get;
            [param: MarshalAs(UnmanagedType.Struct), In]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x6d617262)]
            set;
        }

        dynamic Left
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0x6d61726c), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In, MarshalAs(UnmanagedType.Struct)]
            [DispId(0x6d61726c), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        dynamic Right
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0x6d617272), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In, MarshalAs(UnmanagedType.Struct)]
            [DispId(0x6d617272), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        /// <summary>
        /// An array assigned here is carried as a SAFEARRAY inside the VARIANT. An array read back
        /// becomes a .NET array whose element type follows the SAFEARRAY the server returns.
        /// </summary>
        dynamic ColumnsPositions
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0x63706f73), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In, MarshalAs(UnmanagedType.Struct)]
            [DispId(0x63706f73), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }
    }
}
