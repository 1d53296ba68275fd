/*
 * Describes one library object reached through IDispatch. Name is its default member, matching
 * DispId 0, while Assets returns a typed collection, Store sends an object to the server and gets
 * an Asset back, and Close takes no arguments.
 */
namespace InDesignServer
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [DefaultMember("Name"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("225075A4-3679-4E79-AE8B-2A211BE0C054")]
    public interface Library
    {
        [DispId(0x636c6f73), MethodImpl(MethodImplOptions.PreserveSig)]
        void Close();
        /// <summary>
        /// Using is marshalled as a VARIANT, so any .NET object compiles here, and the server
        /// decides what it accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x73746f72)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Asset Store([In, MarshalAs(UnmanagedType.Struct)] object Using);

        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        Assets Assets
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x4c417373)]
            get;
        }
    }
}
