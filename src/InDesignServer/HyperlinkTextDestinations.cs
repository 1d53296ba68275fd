/*
 * Exposes the COM collection of hyperlink text destinations: fetch one by VARIANT index, count
 * them, enumerate them, or Add one anchored to a Text.
 */
namespace InDesignServer
{
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("016C7F8B-7B5B-496A-A230-41130D0552B4"), ComImport]
  public interface HyperlinkTextDestinations : IEnumerable
  {
    dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get;
    }
    /// <summary>
    /// Destination is marshalled as a COM interface pointer, so it must be a Text object from the
    /// COM object model, not a .NET string.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668441452)]
    [return: MarshalAs(UnmanagedType.Interface)]
    HyperlinkTextDestination Add([In, MarshalAs(UnmanagedType.Interface)] Text Destination);
    int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
  }
}
