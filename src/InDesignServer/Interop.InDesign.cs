/*
 * Declares late-bound COM dispatch interfaces for a layout scripting object model: tables, text
 * frames, text-frame preferences, text columns, and several indexed collections such as stroke
 * styles, swatches, table-of-contents styles and texts. Each interface is ComImport with
 * InterfaceIsIDispatch, so every member call goes through IDispatch::Invoke using the member's
 * DispId rather than a vtable slot, and the order of members inside an interface does not matter.
 * Members typed dynamic or object cross the boundary as VARIANTs, while int, double, bool and BStr
 * members carry fixed types. Callers move from collection to item: TextFrames.Add yields a
 * TextFrame, whose TextFramePreferences, TextColumns and Texts lead on to the other interfaces
 * declared here.
 */
namespace InDesignServer
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Indexed collection with a Count and a default indexer. Deriving from IEnumerable lets
    /// callers use foreach on it, with the runtime obtaining the enumerator through the dispatch
    /// new-enum member.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("C7389C0F-88CA-4F14-9F2B-DE5D00EE1AD8")]
    public interface StrokeStyles : System.Collections.IEnumerable
    {
        /// <summary>
        /// Count uses the same DispId in every collection in this file. The server resolves the
        /// call by this number alone, so it has to match what the server exposes; with a wrong
        /// value the call fails at run time, not at compile time.
        /// </summary>
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
            get;
        }
        /// <summary>
        /// DispId 0 is the dispatch default value, so this indexer is the collection's default
        /// member. The index is passed as a VARIANT, so the caller may supply any value that
        /// converts to one. The item comes back as IDispatch and is used through dynamic binding.
        /// </summary>
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    /// <summary>
    /// Same collection shape as StrokeStyles: Count, a default indexer on DispId 0, and foreach
    /// through IEnumerable.
    /// </summary>
    [ComImport, Guid("A3736550-4F5C-11D2-AB07-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Swatches : System.Collections.IEnumerable
    {
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
            get;
        }
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    /// <summary>
    /// Same collection shape again, with its own interface GUID; only the Guid attribute tells
    /// these collections apart to COM.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("228D58D8-A479-11D4-80C5-00C04F603A14")]
    public interface TOCStyles : System.Collections.IEnumerable
    {
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
            get;
        }
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    /// <summary>
    /// Table object with writable size, border stroke weights and row and column counts, plus
    /// access to its Rows and Columns collections.
    /// </summary>
    [ComImport, Guid("9CDC7984-8607-455F-818E-8BE6F828DEEC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Name")]
    public interface Table
    {
        /// <summary>
        /// Delete shares its DispId with TextFrame.Delete, so both objects answer to the same
        /// dispatch number for removal.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1684368495)]
        void Delete();
        /// <summary>
        /// The getter and setter share one DispId; IDispatch::Invoke tells a read from a write by
        /// its property-get or property-put flag. The value is a VARIANT, so numbers and other
        /// value kinds can both be passed.
        /// </summary>
        dynamic Height
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1751607412)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1751607412)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        dynamic Width
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(2003072872)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(2003072872)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Each of the four border weights has its own DispId but the same VARIANT get/set shape.
        /// Changing one weight does not touch the other three unless the server itself links them.
        /// </summary>
        dynamic TopBorderStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1413641079)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1413641079)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        dynamic LeftBorderStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1279423351)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1279423351)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        dynamic BottomBorderStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1111651191)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1111651191)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        dynamic RightBorderStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1380086647)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1380086647)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Unlike the size and weight properties, the row and column counts are plain ints with no
        /// VARIANT wrapping, so only integer values can be passed.
        /// </summary>
        int BodyRowCount
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1383547764)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1383547764)]
            [param: In]
            set;
        }
        int ColumnCount
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668246627)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668246627)]
            [param: In]
            set;
        }
        /// <summary>
        /// Returned through MarshalAs Interface, so the result is typed as Rows rather than as a
        /// late-bound dynamic object.
        /// </summary>
        Rows Rows
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1416787827)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        Columns Columns
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1415801971)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Table collection that exposes only Add; it has no Count or indexer here, but foreach still
    /// works through IEnumerable.
    /// </summary>
    [ComImport, DefaultMember("Item"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("FF49C1CA-AF19-458E-AF21-0C3A797E8F89")]
    public interface Tables : System.Collections.IEnumerable
    {
        /// <summary>
        /// When To is omitted, idLocationOptions.idUnknown is sent. When Reference is omitted, C#
        /// passes Type.Missing, which reaches the server as a missing-argument VARIANT, so the
        /// server applies its own default placement.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668441452)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Table Add([In, Optional, DefaultParameterValue(idLocationOptions.idUnknown)] idLocationOptions To, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Reference);
    }

    /// <summary>
    /// Single column of a text frame. HorizontalOffset is read-only here and is returned as a
    /// VARIANT.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE964072-06C6-11D2-AAC9-00C04FA349C7")]
    public interface TextColumn
    {
        dynamic HorizontalOffset
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1883787110)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }

    /// <summary>
    /// Text-frame column collection. Besides Count and the default indexer, it offers FirstItem and
    /// LastItem as methods rather than properties.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("77617588-D3DE-11D1-AAA6-00C04FA349C7")]
    public interface TextColumns : System.Collections.IEnumerable
    {
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
            get;
        }
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// FirstItem and LastItem are invoked as methods with no arguments. On an empty collection
        /// the result depends on the server, so checking Count first avoids relying on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1718186611)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        dynamic FirstItem();
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1818325876)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        dynamic LastItem();
    }

    /// <summary>
    /// Text frame: geometry, threading to neighbouring frames, fill and stroke, locking, a
    /// free-text Label, and access to its story, page, graphics, texts and columns.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Name"), Guid("77617580-D3DE-11D1-AAA6-00C04FA349C7")]
    public interface TextFrame
    {
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1684368495)]
        void Delete();
        /// <summary>
        /// Fit takes an idFitOptions value and asks the server to resize or reposition according to
        /// it. The effect is visible afterwards through GeometricBounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1718187107)]
        void Fit([In] idFitOptions Given);
        TextFramePreference TextFramePreferences
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1884571216)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Bounds travel as a VARIANT in both directions, so whatever array or value the server
        /// returns can be written back unchanged through the setter.
        /// </summary>
        dynamic GeometricBounds
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1734504036)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1734504036)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        Story ParentStory
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1937011312)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Overflows is read-only. Callers can pair it with Fit, or with threading through
        /// NextTextFrame, to handle text that does not fit the frame.
        /// </summary>
        bool Overflows
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1331057222)]
            get;
        }
        /// <summary>
        /// PreviousTextFrame and NextTextFrame are both settable VARIANTs, so a frame's thread can
        /// be read or relinked through these two properties.
        /// </summary>
        dynamic PreviousTextFrame
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886681190)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886681190)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        dynamic NextTextFrame
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1853126758)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1853126758)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Contents is a settable VARIANT, so reading it may yield something other than a string
        /// and callers should check before casting.
        /// </summary>
        dynamic Contents
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1885564532)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1885564532)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        dynamic FillColor
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1718379372)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1718379372)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// FillTint is a plain double, unlike FillColor, which is a VARIANT and can therefore take
        /// a swatch object or another value.
        /// </summary>
        double FillTint
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1718185076)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1718185076)]
            [param: In]
            set;
        }
        dynamic StrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1819178868)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1819178868)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        dynamic StrokeType
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1937011833)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1937011833)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Locked is a plain bool; when it is set, the server decides which later edits it refuses.
        /// </summary>
        bool Locked
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886151531)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886151531)]
            [param: In]
            set;
        }
        Objects AllGraphics
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1632072294)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        Page ParentPage
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1348554849)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Label is marshalled as a BStr in both directions, so it always crosses the boundary as a
        /// COM string.
        /// </summary>
        string Label
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886675303)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886675303)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        Texts Texts
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1954051187)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        TextColumns TextColumns
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668246643)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Frame-level text settings reached through TextFrame.TextFramePreferences. Writes go to the
    /// frame that supplied this object.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE96406E-06C6-11D2-AAC9-00C04FA349C7")]
    public interface TextFramePreference
    {
        /// <summary>
        /// Column count is an int and is set separately from TextColumnFixedWidth. The two are
        /// independent properties, so setting one does not set the other.
        /// </summary>
        int TextColumnCount
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1667460724)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1667460724)]
            [param: In]
            set;
        }
        dynamic TextColumnFixedWidth
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668052836)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668052836)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// InsetSpacing is a VARIANT, so it can hold either a single value or several values,
        /// whichever the server accepts.
        /// </summary>
        dynamic InsetSpacing
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1768846196)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1768846196)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// Text-frame collection that exposes only Add, with no Count or indexer here.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("77617581-D3DE-11D1-AAA6-00C04FA349C7"), DefaultMember("Item")]
    public interface TextFrames : System.Collections.IEnumerable
    {
        /// <summary>
        /// Layer and Reference are optional VARIANTs sent as missing when omitted, and At defaults
        /// to idLocationOptions.idUnknown. The new frame comes back typed as TextFrame, so its
        /// members bind to the DispIds declared above.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668441452)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TextFrame Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Layer, [In, Optional, DefaultParameterValue(idLocationOptions.idUnknown)] idLocationOptions At, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Reference);
    }

    /// <summary>
    /// Text collection reached through TextFrame.Texts, with the same Count, default-indexer and
    /// foreach shape as the other collections.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE96407E-06C6-11D2-AAC9-00C04FA349C7")]
    public interface Texts : System.Collections.IEnumerable
    {
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
            get;
        }
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}
