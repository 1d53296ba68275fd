/*
 * Declares late-bound COM interfaces for InDesign Server pages, spreads, page items, stories,
 * styles and table rows. Each interface is ComImport with a fixed Guid and InterfaceIsIDispatch,
 * so every member is invoked through IDispatch by its DispId. Collection interfaces extend
 * IEnumerable, and all but Rectangles expose a default indexer at DispId 0 returning an IDispatch
 * object as dynamic; some add Count, FirstItem or Add. Members typed dynamic or object carry
 * VARIANTs, so mismatched values surface only at run time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace InDesignServer
{
	#region TLI Imported Interfaces

    /// <summary>
    /// Name sits at DispId 0, the COM default-value slot, matching the DefaultMember attribute. A
    /// late-bound read of the preset's value therefore returns its name.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("A3736549-4F5C-11D2-AB07-00C04FA349C7")]
    [DefaultMember("Name")]
    public interface PDFExportPreset
	{
		string Name
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			// The setter shares DispId 0 with the getter. IDispatch tells them apart by the
			// property-get versus property-put invoke flag, and the value is marshaled in as a
			// BSTR.
			[DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}

	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("A373654A-4F5C-11D2-AB07-00C04FA349C7")]
	public interface PDFExportPresets : IEnumerable
	{
		/// <summary>
		/// Count uses the same DispId in PDFExportPresets, PageItems, Pages and Stories. The id is
		/// resolved against whichever object receives the call.
		/// </summary>
		int Count
		{
			[DispId(1668183141)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		/// <summary>
		/// The index is passed as a VARIANT, so the C# signature accepts any object, and which keys
		/// are valid is decided by the server at run time. The item comes back as IDispatch wrapped
		/// in dynamic, so its members are bound late.
		/// </summary>
		dynamic this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		/// <summary>
		/// FirstItem is an ordinary method call with its own DispId rather than the default
		/// indexer. Its result is also a late-bound IDispatch object.
		/// </summary>
		[DispId(1718186611)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		dynamic FirstItem();
	}

	/// <summary>
	/// One page. Parent, AppliedMaster and MasterPageItems are VARIANTs typed dynamic, while
	/// PageItems, AllPageItems, Guides and MarginPreferences return typed interfaces checked at
	/// compile time.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("49173ED6-8B86-11D1-8065-0060B03C02E4")]
	[DefaultMember("Name")]
	public interface Page
	{
		[DispId(1684368495)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void Delete();

		/// <summary>
		/// Both parameters are optional. An omitted To is sent as idAtEnd, and an omitted Reference
		/// is sent as a missing VARIANT, the same Missing.Value that AddParagraph passes explicitly
		/// to Rectangles.Add.
		/// </summary>
		[DispId(1685418085)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		Page Duplicate([In][Optional][DefaultParameterValue(idLocationOptions.idAtEnd)] idLocationOptions To, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Reference);

		MarginPreference MarginPreferences
		{
			[DispId(1768779888)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		int Index
		{
			[DispId(1885955192)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		dynamic MasterPageItems
		{
			[DispId(1836083059)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		/// <summary>
		/// Get and set share one DispId and both use VARIANT. Any object can be assigned from C#,
		/// and a value the server rejects fails only at run time.
		/// </summary>
		dynamic AppliedMaster
		{
			[DispId(1886216563)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(1886216563)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		Objects AllPageItems
		{
			[DispId(1632659305)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		/// <summary>
		/// A free-form string, marshaled as a BSTR in both directions. Story.Label uses the same
		/// DispId.
		/// </summary>
		string Label
		{
			[DispId(1886675303)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(1886675303)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		dynamic Parent
		{
			[DispId(1885434469)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		PageItems PageItems
		{
			[DispId(1885959283)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		Guides Guides
		{
			[DispId(1734960243)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	/// <summary>
	/// Page and Spread both return this collection through PageItems. They also return a separate
	/// Objects collection through AllPageItems under a different DispId.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("D7D2C131-D321-11D1-AAA2-00C04FA349C7")]
	public interface PageItems : IEnumerable
	{
		int Count
		{
			[DispId(1668183141)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		dynamic this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		[DispId(1718186611)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		dynamic FirstItem();
	}

	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("49173ED7-8B86-11D1-8065-0060B03C02E4")]
	public interface Pages : IEnumerable
	{
		int Count
		{
			[DispId(1668183141)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		/// <summary>
		/// An omitted At defaults to idUnknown, unlike Page.Duplicate, whose To defaults to
		/// idAtEnd. The new page comes back typed as Page, not dynamic.
		/// </summary>
		[DispId(1668441452)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		Page Add([In][Optional][DefaultParameterValue(idLocationOptions.idUnknown)] idLocationOptions At, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Reference);

		dynamic this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	/// <summary>
	/// Like PDFExportPreset and StrokeStyle, only Name is declared, at default-member DispId 0.
	/// AddParagraph applies one of these, obtained from GetParagraphStyle, to an insertion point.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("496F0BE1-7834-11D2-AAF0-00C04FA37726")]
	[DefaultMember("Name")]
	public interface ParagraphStyle
	{
		string Name
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}

	/// <summary>
	/// Only the default indexer is declared, with no Count, so this interface offers no way to size
	/// the collection.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("496F0BE2-7834-11D2-AAF0-00C04FA37726")]
	public interface ParagraphStyles : IEnumerable
	{
		dynamic this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	/// <summary>
	/// Polygon and Rectangle declare identical members with identical DispIds. Their Delete also
	/// shares its DispId with Page.Delete.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("7761757E-D3DE-11D1-AAA6-00C04FA349C7")]
	[DefaultMember("Name")]
	public interface Polygon
	{
		[DispId(1684368495)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void Delete();

		bool Locked
		{
			[DispId(1886151531)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(1886151531)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			set;
		}

		Graphics Graphics
		{
			[DispId(1198679667)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("7761757A-D3DE-11D1-AAA6-00C04FA349C7")]
	[DefaultMember("Name")]
	public interface Rectangle
	{
		[DispId(1684368495)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void Delete();

		bool Locked
		{
			[DispId(1886151531)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(1886151531)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			set;
		}

		Graphics Graphics
		{
			[DispId(1198679667)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	/// <summary>
	/// Only Add is declared, so through this interface the collection can grow but cannot be
	/// indexed or counted.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("7761757B-D3DE-11D1-AAA6-00C04FA349C7")]
	[DefaultMember("Item")]
	public interface Rectangles : IEnumerable
	{
		/// <summary>
		/// Layer and Reference are optional VARIANTs. AddParagraph passes Missing.Value for both
		/// and idUnknown for At, and the new Rectangle is returned typed.
		/// </summary>
		[DispId(1668441452)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		Rectangle Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Layer, [In][Optional][DefaultParameterValue(idLocationOptions.idUnknown)] idLocationOptions At, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Reference);
	}

	/// <summary>
	/// Height and MinimumHeight are VARIANT get/set pairs that accept any value from C#.
	/// VerticalJustification is bound to its enum, and Cells is returned as a typed collection.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("9FE13A74-A89B-4EF7-B6E1-1DCB6489D026")]
	[DefaultMember("Name")]
	public interface Row
	{
		dynamic Height
		{
			[DispId(1751607412)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(1751607412)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		idVerticalJustification VerticalJustification
		{
			[DispId(1447715180)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(1447715180)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			set;
		}

		dynamic MinimumHeight
		{
			[DispId(1299081332)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(1299081332)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		Cells Cells
		{
			[DispId(1130720371)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("C4B2153C-014C-4AA7-AED0-510F6C770F19")]
	public interface Rows : IEnumerable
	{
		dynamic this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	/// <summary>
	/// MeasurementUnit is read and written as a VARIANT, so an assigned value is not checked until
	/// the server receives it.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("3C5D982B-F5F2-40D7-AC27-991D1A532E04")]
	public interface ScriptPreference
	{
		dynamic MeasurementUnit
		{
			[DispId(1299469684)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(1299469684)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}

	/// <summary>
	/// Alongside its Pages, a spread exposes AllPageItems and PageItems with the same DispIds as
	/// Page.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("2407F2DA-4E36-11D1-8047-0060B03C02E4")]
	[DefaultMember("Name")]
	public interface Spread
	{
		Objects AllPageItems
		{
			[DispId(1632659305)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		Pages Pages
		{
			[DispId(1885431667)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		PageItems PageItems
		{
			[DispId(1885959283)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("2407F2DB-4E36-11D1-8047-0060B03C02E4")]
	public interface Spreads : IEnumerable
	{
		dynamic this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	/// <summary>
	/// Counted and indexed like PDFExportPresets, but without FirstItem.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("A3736540-4F5C-11D2-AB07-00C04FA349C7")]
	public interface Stories : IEnumerable
	{
		int Count
		{
			[DispId(1668183141)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		dynamic this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	/// <summary>
	/// Contents and Label are get/set pairs, with Contents as a VARIANT. Id, StoryType,
	/// TextContainers and InsertionPoints are read-only, and only InsertionPoints is returned as a
	/// typed collection.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("EE96407F-06C6-11D2-AAC9-00C04FA349C7")]
	[DefaultMember("Name")]
	public interface Story
	{
		dynamic Contents
		{
			[DispId(1885564532)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(1885564532)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		idStoryTypes StoryType
		{
			[DispId(1953657977)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		dynamic TextContainers
		{
			[DispId(1937007475)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		int Id
		{
			[DispId(1229201440)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}

		string Label
		{
			[DispId(1886675303)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(1886675303)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		InsertionPoints InsertionPoints
		{
			[DispId(1768845427)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
		}
	}

	/// <summary>
	/// Like ParagraphStyle, only Name is declared, at DispId 0, the member DefaultMember points to.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("B36EB9CA-8E4B-4A1C-B81A-E8FAE5C6AE65")]
	[DefaultMember("Name")]
	public interface StrokeStyle
	{
		string Name
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			get;
			[DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
    #endregion
}
