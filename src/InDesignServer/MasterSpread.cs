/*
 * Exposes a master spread over IDispatch. Name is the read-only default member at DispId 0, and
 * BaseName is a read-write BSTR. AppliedMaster can be read or assigned as a VARIANT, and Duplicate
 * asks the server for a copy and returns it late-bound.
 */
namespace InDesignServer
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("C66E87FA-079A-11D2-AA63-00C04F99131A"), DefaultMember("Name"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MasterSpread
    {
        /// <summary>
        /// To defaults to idAtEnd through DefaultParameterValue, which C# treats like an ordinary
        /// default. Reference is Optional with no default value and is sent as a VARIANT.
        /// </summary>
        [DispId(0x64757065), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        dynamic Duplicate([Optional, DefaultParameterValue(idLocationOptions.idAtEnd), In] idLocationOptions To, [MarshalAs(UnmanagedType.Struct), In, Optional] object Reference);

        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        string BaseName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x6e6d6273), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x6e6d6273)]
            set;
        }

        /// <summary>
        /// Typed dynamic in both directions: an assigned value is wrapped in a VARIANT before the
        /// put call, and the value read back keeps whatever type the server put in it.
        /// </summary>
        dynamic AppliedMaster
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x706d6173)]
            get;
            [param: MarshalAs(UnmanagedType.Struct), In]
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x706d6173)]
            set;
        }
    }
}
