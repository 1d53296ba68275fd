/*
 * Exposes the COM collection of document presets: items are fetched by an index passed as a
 * VARIANT, Add creates a preset, and foreach walks the COM enumerator through the inherited
 * IEnumerable.
 */
namespace InDesignServer
{
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("CAC0FDBA-A897-4663-A9D9-43F4EB8C3118")]
  public interface DocumentPresets : IEnumerable
  {
    /// <summary>
    /// The item comes back as IDispatch typed dynamic, so its members bind at runtime, whereas Add
    /// returns the typed DocumentPreset.
    /// </summary>
    dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get;
    }
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668441452)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DocumentPreset Add();
  }
}
