/*
 * Exposes the COM collection of hyperlink text sources: fetch one by VARIANT index, count them,
 * enumerate them, or Add one over a Text.
 */
namespace InDesignServer
{
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport, Guid("683407C3-81E1-41D4-8157-8DE8E85F0DB5")]
  public interface HyperlinkTextSources : IEnumerable
  {
    dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get;
    }
    /// <summary>
    /// Source is marshalled as a COM interface pointer, so it must be a Text object from the COM
    /// object model, not a .NET string.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668441452)]
    [return: MarshalAs(UnmanagedType.Interface)]
    HyperlinkTextSource Add([MarshalAs(UnmanagedType.Interface), In] Text Source);
    int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
  }
}
