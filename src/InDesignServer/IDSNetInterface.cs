namespace InDesignServer {
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Reflection;

	/// <summary>
	/// CLSID  {2AEDEE08-3B9C-43A1-8D17-E51098755F02}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("2AEDEE08-3B9C-43A1-8D17-E51098755F02")]
	[DefaultMember("Name")]
	public interface Cell {
		/// <summary>
		/// Display name  Cell
		/// Display name (French)  Cell
		/// Help string  Merge Cell
		/// IntelliSense  Merge Cell
		/// IntelliSense (French)  Cell
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1835364967)]
		Cell Merge ([In, Optional, MarshalAs(UnmanagedType.Struct)] object With);

		/// <summary>
		/// Display name  Id
		/// Display name (French)  Id
		/// </summary>
		int Id {[MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1229201440)] get;}

		/// <summary>
		/// Display name  VerticalJustification
		/// Display name (French)  VerticalJustification
		/// </summary>
		idVerticalJustification VerticalJustification {[MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1447715180)] get;[MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1447715180)] [param:In] set;}

		/// <summary>
		/// Display name  InsertionPoints
		/// Display name (French)  InsertionPoints
		/// IntelliSense  Returns a collection containing every insertion point in the specified row, column, cell, story, document, or text frame
		/// IntelliSense (French)  InsertionPoints
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1768845427)]
		InsertionPoints InsertionPoints {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1768845427)] get;}

		/// <summary>
		/// Display name  Columns
		/// Display name (French)  Columns
		/// IntelliSense  Returns a collection containing every column in the specified cell, row, table, story, document, or text frame
		/// IntelliSense (French)  Columns
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1415801971)]
		Columns Columns {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1415801971)] get;}
	}

	/// <summary>
	/// CLSID  {32123964-F287-47F8-A447-F291E6C4E2C8}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid ( "32123964-F287-47F8-A447-F291E6C4E2C8" ) ]
	public interface Cells : System.Collections.IEnumerable {

		/// <summary>
		/// Default Property .
		/// Display name  Item
		/// Display name (French)  Item
		/// IntelliSense  Cells
		/// IntelliSense (French)  Cells
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0)]
		dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index] {[MethodImpl(MethodImplOptions.PreserveSig)] [DispId(0)][return: MarshalAs ( UnmanagedType.IDispatch )]  get;}
	}

	/// <summary>
	/// CLSID  {EE964064-06C6-11D2-AAC9-00C04FA349C7}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid ( "EE964064-06C6-11D2-AAC9-00C04FA349C7" ) ]
	public interface Character {

		/// <summary>
		/// DISPID 1685418085 .
		/// Display name  Duplicate
		/// Display name (French)  Duplicate
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1685418085)]
		Text Duplicate ([In] idLocationOptions To, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Reference);
	}

	/// <summary>
	/// CLSID  {496F0BE5-7834-11D2-AAF0-00C04FA37726}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid ( "496F0BE5-7834-11D2-AAF0-00C04FA37726" ) ]
	[DefaultMember("Name")]
	public interface CharacterStyle {

		/// <summary>
		/// DISPID 0 .
		/// Display name  Name
		/// Display name (French)  Name
		/// Help string  the name of the character style
		/// IntelliSense  Name of the character style object
		/// IntelliSense (French)  Name of the character style object
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(0)]
		string Name {[MethodImpl(MethodImplOptions.PreserveSig)][DispId(0)][return: MarshalAs(UnmanagedType.BStr)] get;[DispId(0)][MethodImpl(MethodImplOptions.PreserveSig)] [param:In, MarshalAs(UnmanagedType.BStr)] set;}
	}

	/// <summary>
	/// CLSID  {496F0BE6-7834-11D2-AAF0-00C04FA37726}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid ( "496F0BE6-7834-11D2-AAF0-00C04FA37726" ) ]
	public interface CharacterStyles : System.Collections.IEnumerable {

		/// <summary>
		/// Default Property .
		/// Display name  Item
		/// Display name (French)  Item
		/// IntelliSense  CharacterStyles
		/// IntelliSense (French)  CharacterStyleObjects
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0)]
		dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index] {[MethodImpl(MethodImplOptions.PreserveSig)] [DispId(0)][return: MarshalAs ( UnmanagedType.IDispatch )]  get;}
	}

	/// <summary>
	/// CLSID  {9806F57B-EF22-4BC6-8FF8-8F167156A0AB}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid ( "9806F57B-EF22-4BC6-8FF8-8F167156A0AB" ) ]
	[DefaultMember("Name")]
	public interface Column {

		/// <summary>
		/// Display name  Cells
		/// Display name (French)  Cells
		/// IntelliSense  Returns a collection containing every cell in the specified column, table, story, document, or text frame
		/// IntelliSense (French)  Cells
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1130720371)]
		Cells Cells {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1130720371)] get;}
	}

	/// <summary>
	/// CLSID  {5ECDD72C-719B-49A7-9F08-D581A33A9EB6}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid ( "5ECDD72C-719B-49A7-9F08-D581A33A9EB6" ) ]
	public interface Columns : System.Collections.IEnumerable {

		/// <summary>
		/// Default Property .
		/// Display name  Item
		/// Display name (French)  Item
		/// IntelliSense  Columns
		/// IntelliSense (French)  Columns
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0)]
		dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index] {[MethodImpl(MethodImplOptions.PreserveSig)] [DispId(0)][return: MarshalAs ( UnmanagedType.IDispatch )]  get;}
	}


	
	/// <summary>
	/// CLSID  {1A5E8DB4-3443-11D1-803C-0060B03C02E4}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid ( "1A5E8DB4-3443-11D1-803C-0060B03C02E4" ) ]
	[DefaultMember("Name")]
	public interface Document {

		/// <summary>
		/// DISPID 1700024131 .
		/// Display name  CreateTOC
		/// Display name (French)  CreateTOC
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1700024131)]
		Objects CreateTOC ([In, MarshalAs ( UnmanagedType.Interface )] TOCStyle Using, [In, Optional, DefaultParameterValue(false)] bool Replacing, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FromBook, [In, Optional, MarshalAs(UnmanagedType.Struct)] object PlacePoint, [In, Optional, DefaultParameterValue(false)] bool IncludeOverset, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DestinationLayer);

		/// <summary>
		/// DISPID 1768772436 .
		/// Display name  ImportStyles
		/// Display name (French)  ImportStyles
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[DispId(1768772436)]
		void ImportStyles ([In]idImportFormat Format, [In, MarshalAs(UnmanagedType.BStr)]string From, [In]idGlobalClashResolutionStrategy GlobalStrategy = idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);

		/// <summary>
		/// DISPID 1668050803 .
		/// Display name  Close
		/// Display name (French)  Close
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[DispId(1668050803)]
		void Close ([In, Optional, DefaultParameterValue(idSaveOptions.idNo)] idSaveOptions Saving, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SavingIn, [In, Optional, MarshalAs(UnmanagedType.Struct)] object VersionComments, [In]bool ForceSave = false);

		/// <summary>
		/// DISPID 1935767141 .
		/// Display name  Save
		/// Display name (French)  Save
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1935767141)]
		Document Save ([In, Optional, MarshalAs(UnmanagedType.Struct)] object To, [In, Optional, DefaultParameterValue(false)] bool Stationery, [In, Optional, MarshalAs(UnmanagedType.Struct)] object VersionComments, [In]bool ForceSave = false);

		/// <summary>
		/// DISPID 1281643383 .
		/// Display name  LoadSwatches
		/// Display name (French)  LoadSwatches
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[DispId(1281643383)]
		void LoadSwatches([In, MarshalAs(UnmanagedType.BStr)]string From);

		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1684238448)]
		DocumentPreference DocumentPreferences {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1684238448)] get;}

		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1735553136)]
		GridPreference GridPreferences {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1735553136)] get;}

		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1768779888)]
		MarginPreference MarginPreferences {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1768779888)] get;}

		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1987539056)]
		ViewPreference ViewPreferences {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1987539056)] get;}

		/// <summary>
		/// DISPID 1632659305 .
		/// Display name  AllPageItems
		/// Display name (French)  AllPageItems
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1632659305)]
		Objects AllPageItems {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1632659305)] get;}

		/// <summary>
		/// DISPID 1718509933 .
		/// Display name  FullName
		/// Display name (French)  FullName
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(1718509933)]
		string FullName {[MethodImpl(MethodImplOptions.PreserveSig)][DispId(1718509933)][return: MarshalAs(UnmanagedType.BStr)] get;}

		/// <summary>
		/// DISPID 0 .
		/// Display name  Name
		/// Display name (French)  Name
		/// IntelliSense  The name of the document
		/// IntelliSense (French)  Name of the document
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(0)]
		string Name {[MethodImpl(MethodImplOptions.PreserveSig)][DispId(0)][return: MarshalAs(UnmanagedType.BStr)] get;}

		/// <summary>
		/// DISPID 1769174628 .
		/// Display name  Saved
		/// Display name (French)  Saved
		/// </summary>
		[DispId(1769174628)]
		bool Saved {[MethodImpl(MethodImplOptions.PreserveSig)][DispId(1769174628)] get;}
		
		/// <summary>
		/// DISPID 2053468783 .
		/// Display name  ZeroPoint
		/// Display name (French)  ZeroPoint
		/// Help string  the ruler origin of the document
		/// IntelliSense  Ruler origin of the document
		/// IntelliSense (French)  Ruler origin of the document
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(2053468783)]
		dynamic ZeroPoint {[MethodImpl(MethodImplOptions.PreserveSig)][DispId(2053468783)][return: MarshalAs(UnmanagedType.Struct)] get;[DispId(2053468783)][MethodImpl(MethodImplOptions.PreserveSig)] [param:In, MarshalAs(UnmanagedType.Struct)] set;}

		/// <summary>
		/// DISPID 1886675303 .
		/// Display name  Label
		/// Display name (French)  Label
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(1886675303)]
		string Label {[MethodImpl(MethodImplOptions.PreserveSig)][DispId(1886675303)][return: MarshalAs(UnmanagedType.BStr)] get;[DispId(1886675303)][MethodImpl(MethodImplOptions.PreserveSig)] [param:In, MarshalAs(UnmanagedType.BStr)] set;}

		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1884320358)]
		WatermarkPreference WatermarkPreferences {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1884320358)] get;}

		/// <summary>
		/// DISPID 1935166796 .
		/// Display name  XMLElements
		/// Display name (French)  XMLElements
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1935166796)]
		XMLElements XMLElements {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1935166796)] get;}

		/// <summary>
		/// DISPID 1718382451 .
		/// Display name  Stories
		/// Display name (French)  Stories
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1718382451)]
		Stories Stories {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1718382451)] get;}

		/// <summary>
		/// DISPID 1414480755 .
		/// Display name  TOCStyles
		/// Display name (French)  TOCStyles
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1414480755)]
		TOCStyles TOCStyles {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1414480755)] get;}

		/// <summary>
		/// DISPID 1668510835 .
		/// Display name  CharacterStyles
		/// Display name (French)  CharacterStyleObjects
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1668510835)]
		CharacterStyles CharacterStyles {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1668510835)] get;}

		/// <summary>
		/// DISPID 1886614643 .
		/// Display name  ParagraphStyles
		/// Display name (French)  ParagraphStyleObjects
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1886614643)]
		ParagraphStyles ParagraphStyles {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1886614643)] get;}

		/// <summary>
		/// DISPID 1400132467 .
		/// Display name  StrokeStyles
		/// Display name (French)  StrokeStyles
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1400132467)]
		StrokeStyles StrokeStyles {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1400132467)] get;}

		/// <summary>
		/// DISPID 1885431667 .
		/// Display name  Pages
		/// Display name (French)  Pages
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1885431667)]
		Pages Pages {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1885431667)] get;}

		/// <summary>
		/// DISPID 1886545011 .
		/// Display name  Spreads
		/// Display name (French)  Spreads
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1886545011)]
		Spreads Spreads {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1886545011)] get;}

		/// <summary>
		/// DISPID 1919247219 .
		/// Display name  Rectangles
		/// Display name (French)  Rectangles
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1919247219)]
		Rectangles Rectangles {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1919247219)] get;}

		/// <summary>
		/// DISPID 1954047603 .
		/// Display name  TextFrames
		/// Display name (French)  TextFrames
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1954047603)]
		TextFrames TextFrames {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1954047603)] get;}

		/// <summary>
		/// DISPID 1836281971 .
		/// Display name  MasterSpreads
		/// Display name (French)  MasterSpreads
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1836281971)]
		MasterSpreads MasterSpreads {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1836281971)] get;}

		/// <summary>
		/// DISPID 1212961875 .
		/// Display name  HyperlinkTextSources
		/// Display name (French)  HyperlinkTextSources
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1212961875)]
		HyperlinkTextSources HyperlinkTextSources {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1212961875)] get;}

		/// <summary>
		/// DISPID 1212961860 .
		/// Display name  HyperlinkTextDestinations
		/// Display name (French)  HyperlinkTextDestinations
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1212961860)]
		HyperlinkTextDestinations HyperlinkTextDestinations {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1212961860)] get;}

		/// <summary>
		/// DISPID 1735553139 .
		/// Display name  Groups
		/// Display name (French)  Groups
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1735553139)]
		Groups Groups {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1735553139)] get;}

		/// <summary>
		/// DISPID 1937204083 .
		/// Display name  Swatches
		/// Display name (French)  Swatches
		/// </summary>
		[return: MarshalAs ( UnmanagedType.Interface )]
		[DispId(1937204083)]
		Swatches Swatches {[MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs ( UnmanagedType.Interface )] [DispId(1937204083)] get;}
	}

	/// <summary>
	/// CLSID  {EE964063-06C6-11D2-AAC9-00C04FA349C7}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid ( "EE964063-06C6-11D2-AAC9-00C04FA349C7" ) ]
	public interface DocumentPreference {

		/// <summary>
		/// DISPID 1885890420 .
		/// Display name  PageHeight
		/// Display name (French)  PageHeight
		/// Help string  DocumentPreference:PageHeight the height of the page of the document
		/// IntelliSense (French)  DocumentPreference:PageHeight the height of the document's page
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(1885890420)]
		dynamic PageHeight {[MethodImpl(MethodImplOptions.PreserveSig)][DispId(1885890420)][return: MarshalAs(UnmanagedType.Struct)] get;[DispId(1885890420)][MethodImpl(MethodImplOptions.PreserveSig)] [param:In, MarshalAs(UnmanagedType.Struct)] set;}

		/// <summary>
		/// DISPID 1886872692 .
		/// Display name  PageWidth
		/// Display name (French)  PageWidth
		/// Help string  DocumentPreference:PageWidth the width of the page of the document
		/// IntelliSense (French)  DocumentPreference:PageWidth the width of the document's page
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(1886872692)]
		dynamic PageWidth {[MethodImpl(MethodImplOptions.PreserveSig)][DispId(1886872692)][return: MarshalAs(UnmanagedType.Struct)] get;[DispId(1886872692)][MethodImpl(MethodImplOptions.PreserveSig)] [param:In, MarshalAs(UnmanagedType.Struct)] set;}

		/// <summary>
		/// DISPID 1936748143 .
		/// Display name  StartPageNumber
		/// Display name (French)  StartPageNumber
		/// </summary>
		[DispId(1936748143)]
		int StartPageNumber {[MethodImpl(MethodImplOptions.PreserveSig)][DispId(1936748143)] get;[DispId(1936748143)][MethodImpl(MethodImplOptions.PreserveSig)] [param:In] set;}
	}

	/// <summary>
	/// CLSID  {2EB70FA1-4D1D-11D4-A6A4-00C04F78AAC5}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid ( "2EB70FA1-4D1D-11D4-A6A4-00C04F78AAC5" ) ]
	public interface Books : System.Collections.IEnumerable {

		/// <summary>
		/// DISPID 1668441452 .
		/// Display name  Add
		/// Display name (French)  Add
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1668441452)]
		Book Add ([In, MarshalAs(UnmanagedType.BStr)]string FullName);

		/// <summary>
		/// DISPID 1668183141 .
		/// Display name  Count
		/// Display name (French)  Count
		/// </summary>
		int Count {[MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1668183141)] get;}

		/// <summary>
		/// Default Property .
		/// Display name  Item
		/// Display name (French)  Item
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0)]
		dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index] {[MethodImpl(MethodImplOptions.PreserveSig)] [DispId(0)][return: MarshalAs ( UnmanagedType.IDispatch )]  get;}
	}

	/// <summary>
	/// CLSID  {2EB70FA3-4D1D-11D4-A6A4-00C04F78AAC5}
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid ( "2EB70FA3-4D1D-11D4-A6A4-00C04F78AAC5" ) ]
	public interface BookContents : System.Collections.IEnumerable {

		/// <summary>
		/// DISPID 1668441452 .
		/// Display name  Add
		/// Display name (French)  Add
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1668441452)]
		BookContent Add ([In, MarshalAs(UnmanagedType.BStr)]string FullName, [In]int At = -1);

		/// <summary>
		/// DISPID 1668183141 .
		/// Display name  Count
		/// Display name (French)  Count
		/// </summary>
		int Count {[MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1668183141)] get;}

		/// <summary>
		/// Default Property .
		/// Display name  Item
		/// Display name (French)  Item
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0)]
		dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index] {[MethodImpl(MethodImplOptions.PreserveSig)] [DispId(0)][return: MarshalAs ( UnmanagedType.IDispatch )]  get;}
	}
}
