/*
 * Declares the COM guide object: an orientation and a location, both readable and writable by
 * DispId through IDispatch.
 */
namespace InDesignServer
{
  using System;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [Guid("EE964079-06C6-11D2-AAC9-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Name"), ComImport]
  public interface Guide
  {
    /// <summary>
    /// The orientation crosses as the enum's underlying integer, so the .NET side does not check
    /// whether a value is one of the declared members.
    /// </summary>
    idHorizontalOrVertical Orientation
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1735357044)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1735357044)] [param: In] set;
    }

    /// <summary>
    /// Location is a VARIANT typed dynamic, so either a number or a string can be assigned, and the
    /// COM object decides what it accepts.
    /// </summary>
    dynamic Location
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1819239265)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1819239265)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
  }
}
