/*
 * A COM view of an oval reached through IDispatch. It offers a read-write Locked flag, a typed
 * Graphics collection and a Delete call.
 */
namespace InDesignServer
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [DefaultMember("Name"), Guid("77617578-D3DE-11D1-AAA6-00C04FA349C7"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Oval
    {
        /// <summary>
        /// Delete takes no arguments and returns nothing, so any failure can only come from the
        /// server call itself.
        /// </summary>
        [DispId(0x64656c6f), MethodImpl(MethodImplOptions.PreserveSig)]
        void Delete();

        /// <summary>
        /// A bool whose getter and setter share one DispId.
        /// </summary>
        bool Locked
        {
            [DispId(0x706c636b), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In]
            [DispId(0x706c636b), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }

        Graphics Graphics
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x47726673)]
            get;
        }
    }
}
