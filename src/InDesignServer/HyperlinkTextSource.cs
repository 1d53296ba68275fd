/*
 * Declares a COM hyperlink text source with a name and a label, both strings carried as BSTRs and
 * dispatched by DispId.
 */
namespace InDesignServer
{
  using System;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [Guid("F6691161-E334-4BD8-991B-91F924372AAD"), DefaultMember("Name"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface HyperlinkTextSource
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
