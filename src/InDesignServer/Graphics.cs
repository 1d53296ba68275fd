/*
 * Exposes a COM collection of graphics that can be enumerated with foreach; Count is read by
 * DispId through IDispatch, without enumerating.
 */
namespace InDesignServer
{
  using System;
  using System.Collections;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  [Guid("C85A4AB3-9492-4C40-8A7B-F8305706C8B8"), DefaultMember("Item"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
  public interface Graphics : IEnumerable
  {
    int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
  }
}
