/*
 * A read-only COM view of a link, with Name as its default member at DispId 0. FilePath comes back
 * as a VARIANT typed dynamic, so its .NET type follows whatever the server returns.
 */
namespace InDesignServer
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("77617589-D3DE-11D1-AAA6-00C04FA349C7"), ComImport, DefaultMember("Name")]
    public interface Link
    {
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            get;
        }

        dynamic FilePath
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x70617468)]
            get;
        }
    }
}
