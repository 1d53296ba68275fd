/*
 * Exposes the COM collection of documents, whose Add creates a document, optionally from a preset,
 * and returns it as the typed Document interface.
 */
namespace InDesignServer
{
  using System;
  using System.Collections;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [DefaultMember("Item"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("1A5E8DB5-3443-11D1-803C-0060B03C02E4"), ComImport]
  public interface Documents : IEnumerable
  {
    /// <summary>
    /// When DocumentPreset is omitted, C# passes Type.Missing, which reaches the COM object as a
    /// missing-argument VARIANT, not as null.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668441452)]
    [return: MarshalAs(UnmanagedType.Interface)]
    Document Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object DocumentPreset);
  }
}
