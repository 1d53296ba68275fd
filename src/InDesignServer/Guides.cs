/*
 * Exposes a COM collection of guides that can be indexed by a VARIANT, counted by DispId and
 * enumerated with foreach.
 */
namespace InDesignServer
{
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [Guid("EE96407A-06C6-11D2-AAC9-00C04FA349C7"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface Guides : IEnumerable
  {
    /// <summary>
    /// The item comes back as IDispatch typed dynamic, so casting it to Guide or calling its
    /// members is resolved at runtime.
    /// </summary>
    dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get;
    }
    int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
  }
}
