/*
 * Exposes the COM collection of groups, whose Add bundles the given items into a new Group,
 * optionally on a layer and at a position relative to a reference object.
 */
namespace InDesignServer
{
  using System;
  using System.Collections;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [Guid("EE964062-06C6-11D2-AAC9-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Item"), ComImport]
  public interface Groups : IEnumerable
  {
    /// <summary>
    /// Only GroupItems is required. Omitted Layer and Reference reach the COM object as
    /// missing-argument VARIANTs, and an omitted At sends idLocationOptions.idUnknown through
    /// DefaultParameterValue.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668441452)]
    [return: MarshalAs(UnmanagedType.Interface)]
    Group Add([MarshalAs(UnmanagedType.Struct), In] object GroupItems, [In, MarshalAs(UnmanagedType.Struct), Optional] object Layer, [In, DefaultParameterValue(idLocationOptions.idUnknown), Optional] idLocationOptions At, [MarshalAs(UnmanagedType.Struct), Optional, In] object Reference);
  }
}
