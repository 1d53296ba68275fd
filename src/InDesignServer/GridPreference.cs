/*
 * Declares the COM grid preference object with read-write baseline start and baseline division
 * values, each exchanged as a VARIANT typed dynamic and dispatched by DispId.
 */
namespace InDesignServer
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [Guid("EE96406B-06C6-11D2-AAC9-00C04FA349C7"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface GridPreference
  {
    /// <summary>
    /// The getter returns whatever type the COM object stores, so arithmetic on it binds at
    /// runtime; a number such as 36.0 is sent as a double VARIANT.
    /// </summary>
    dynamic BaselineStart
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651274612)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651274612)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }

    dynamic BaselineDivision
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651270774)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651270774)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
  }
}
