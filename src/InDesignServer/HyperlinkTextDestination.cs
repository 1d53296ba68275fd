/*
 * Declares a COM hyperlink text destination with a name and a label, both strings carried as BSTRs
 * and dispatched by DispId.
 */
namespace InDesignServer
{
  using System;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [DefaultMember("Name"), Guid("1CF1952D-1BEB-41ED-8F24-8A3056383FFE"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface HyperlinkTextDestination
  {
    /// <summary>
    /// DispId 0 makes Name the COM default value, matching DefaultMember, so a late-bound read of
    /// the object itself yields the name.
    /// </summary>
    string Name
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
    }

    /// <summary>
    /// Label has its own DispId, separate from Name's, and is read and written through it.
    /// </summary>
    string Label
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886675303)] [return: MarshalAs(UnmanagedType.BStr)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886675303)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
    }
  }
}
