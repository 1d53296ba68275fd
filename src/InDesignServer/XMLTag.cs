/*
 * Describes a tag object whose single member, Name, is both the COM default value (DispId 0) and
 * the .NET default member.
 */
namespace InDesignServer
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("1DAF831A-ABD6-4DE7-8ADF-A93FC2319046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface XMLTag
    {
        /// <summary>
        /// Name is marshaled as a BSTR both ways, and setting it writes the new name to the server
        /// object.
        /// </summary>
        [DispId(0)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(0)] get; [param: In()] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(0)] set; }
    }
}
