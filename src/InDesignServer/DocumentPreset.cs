/*
 * Declares a late-bound .NET view of a COM document preset: a named record of page size,
 * orientation, columns, margins, bleed and slug offsets that can be read, written or deleted. Each
 * call goes through the COM object's IDispatch interface by the DispId on its accessor, so no
 * vtable layout is assumed. Sizes and offsets cross as VARIANTs typed dynamic, while the column
 * count and orientation use fixed types. The preset collection's Add returns instances of this
 * interface.
 */
namespace InDesignServer
{
  using System;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;

  /// <summary>
  /// ComImport with InterfaceIsIDispatch makes the runtime route each member through
  /// IDispatch::Invoke by DispId. A DispId that doesn't match the COM object's therefore breaks
  /// that member at call time, not at compile time. DefaultMember names Name as the default member,
  /// in step with its DispId 0.
  /// </summary>
  [DefaultMember("Name"), Guid("50A1B8D7-8481-4982-9C26-2CAC271A8C39"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface DocumentPreset
  {
    /// <summary>
    /// DispId 0 is the COM default value, so a late-bound caller that reads the object itself gets
    /// this name; the string crosses as a BSTR both ways.
    /// </summary>
    string Name
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
    }
    [DispId(1684368495), MethodImpl(MethodImplOptions.PreserveSig)]
    void Delete();
    /// <summary>
    /// Marshalled as a VARIANT and typed dynamic, so the getter yields whatever type the COM object
    /// stores, and members used on it bind at runtime. Assigning 792.0 sends a double VARIANT and
    /// assigning a string sends a BSTR; the COM side decides whether it accepts either. The dynamic
    /// size, margin, bleed and slug properties below all work the same way.
    /// </summary>
    dynamic PageHeight
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1885890420)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1885890420)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic PageWidth
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886872692)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886872692)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    /// <summary>
    /// The enum crosses as its underlying integer, so a value outside the declared members passes
    /// through with no .NET check.
    /// </summary>
    idPageOrientation PageOrientation
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886351977)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886351977)] [param: In] set;
    }
    /// <summary>
    /// Typed int rather than dynamic, so only whole numbers fit; the caller must convert a
    /// fractional value before assigning it.
    /// </summary>
    int ColumnCount
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668246627)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668246627)] [param: In] set;
    }
    dynamic ColumnGutter
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668246631)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668246631)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic Top
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1835102836)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1835102836)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic Bottom
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1835102818)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1835102818)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic Left
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1835102828)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1835102828)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic Right
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1835102834)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1835102834)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    /// <summary>
    /// There is one bleed offset per page edge, each with its own DispId, so changing the whole
    /// bleed takes four separate assignments.
    /// </summary>
    dynamic DocumentBleedInsideOrLeftOffset
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651270761)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651270761)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic DocumentBleedTopOffset
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651270772)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651270772)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic DocumentBleedOutsideOrRightOffset
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651270767)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651270767)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic DocumentBleedBottomOffset
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651270754)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1651270754)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic SlugInsideOrLeftOffset
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1936484201)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1936484201)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic SlugTopOffset
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1936484212)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1936484212)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    /// <summary>
    /// The name puts Right before Outside, unlike the bleed property, so a search for
    /// OutsideOrRight will not find this member.
    /// </summary>
    dynamic SlugRightOrOutsideOffset
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1936484207)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1936484207)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
    dynamic SlugBottomOffset
    {
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1936484194)] [return: MarshalAs(UnmanagedType.Struct)] get;
      [MethodImpl(MethodImplOptions.PreserveSig), DispId(1936484194)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
    }
  }
}
