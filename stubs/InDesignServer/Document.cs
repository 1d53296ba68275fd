/*
 * STAND-IN for InDesign Server (see Server.cs): documents, spreads, master spreads, pages,
 * preferences and guides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ID = InDesignServer;

namespace InDesignServerStandIn
{
    public class Document : ID.Document, INamed
    {
        internal readonly Application Application;
        internal readonly List<Spread> SpreadList = new List<Spread>();
        internal readonly List<MasterSpread> MasterList = new List<MasterSpread>();
        internal readonly List<Story> StoryList = new List<Story>();
        internal readonly List<Style> ParagraphStyleList = new List<Style> { new Style("[Basic Paragraph]") };
        internal readonly List<Style> CharacterStyleList = new List<Style> { new Style("[None]") };
        /// <summary>
        /// Only three swatches exist. A new InDesign document also has Registration and default
        /// process colours, so swatch positions differ.
        /// </summary>
        internal readonly List<Style> SwatchList = new List<Style> { new Style("None"), new Style("Paper"), new Style("Black") };
        /// <summary>
        /// Only two stroke styles exist, while InDesign documents carry more defaults.
        /// </summary>
        internal readonly List<Style> StrokeStyleList = new List<Style> { new Style("Solid"), new Style("Dashed") };
        internal readonly List<StyleGroup> ParagraphGroupList = new List<StyleGroup>();
        internal readonly List<StyleGroup> CharacterGroupList = new List<StyleGroup>();
        internal readonly List<TOCStyle> TOCStyleList = new List<TOCStyle>();
        internal readonly List<HyperlinkTextSource> SourceList = new List<HyperlinkTextSource>();
        internal readonly List<HyperlinkTextDestination> DestinationList = new List<HyperlinkTextDestination>();
        internal int LastId = 200;

        public Document(Application application)
        {
            Application = application;
            XMLRoot = new XMLElement(this, "Root");
        }

        public string FullName { get; internal set; } = "";
        /// <summary>
        /// An unsaved document is named "Untitled" here. InDesign numbers it, as in "Untitled-1".
        /// </summary>
        public string Name => FullName.Length > 0 ? Path.GetFileName(FullName) : "Untitled";
        public bool Saved { get; internal set; }
        public string Label { get; set; } = "";
        public dynamic ZeroPoint { get; set; } = new object[] { 0d, 0d };
        internal XMLElement XMLRoot;

        public DocumentPreference DocumentPreferences { get; } = new DocumentPreference();
        ID.DocumentPreference ID.Document.DocumentPreferences => DocumentPreferences;
        public GridPreference GridPreferences { get; } = new GridPreference();
        ID.GridPreference ID.Document.GridPreferences => GridPreferences;
        public MarginPreference MarginPreferences { get; } = new MarginPreference();
        ID.MarginPreference ID.Document.MarginPreferences => MarginPreferences;
        public ViewPreference ViewPreferences { get; } = new ViewPreference();
        ID.ViewPreference ID.Document.ViewPreferences => ViewPreferences;
        public WatermarkPreference WatermarkPreferences { get; } = new WatermarkPreference();
        ID.WatermarkPreference ID.Document.WatermarkPreferences => WatermarkPreferences;

        internal IEnumerable<Page> PageList => SpreadList.SelectMany(s => s.PageList);

        public ID.Objects AllPageItems => new Objects(PageList.SelectMany(p => p.AllItems()));
        public ID.XMLElements XMLElements => new XMLElements(new List<XMLElement> { XMLRoot });
        public ID.Stories Stories => new Stories(StoryList);
        public ID.TOCStyles TOCStyles => new TOCStyles(TOCStyleList);
        public ID.CharacterStyles CharacterStyles => new Styles(CharacterStyleList);
        public ID.ParagraphStyles ParagraphStyles => new Styles(ParagraphStyleList);
        public ID.StrokeStyles StrokeStyles => new Styles(StrokeStyleList);
        public ID.Swatches Swatches => new Styles(SwatchList);
        public Collection<StyleGroup> ParagraphStyleGroups => new Collection<StyleGroup>(ParagraphGroupList);
        public Collection<StyleGroup> CharacterStyleGroups => new Collection<StyleGroup>(CharacterGroupList);
        public ID.Pages Pages => new Pages(this, () => PageList.ToList());
        public ID.Spreads Spreads => new Spreads(SpreadList);
        public ID.MasterSpreads MasterSpreads => new MasterSpreads(MasterList);
        public ID.Rectangles Rectangles => new Rectangles(PageList.First());
        public ID.TextFrames TextFrames => new TextFrames(PageList.First());
        public ID.Groups Groups => new Groups(this);
        public ID.HyperlinkTextSources HyperlinkTextSources => new HyperlinkTextSources(SourceList);
        public ID.HyperlinkTextDestinations HyperlinkTextDestinations => new HyperlinkTextDestinations(DestinationList);

        internal int NextId() => ++LastId;

        /// <summary>Adds a page at the end, in a spread of its own, with the last page's master.</summary>
        internal Page AddPage(Page model = null)
        {
            var spread = new Spread(this);
            SpreadList.Add(spread);
            var last = PageList.LastOrDefault(p => p != null && p.Parent != spread);
            var page = new Page(spread) { AppliedMaster = (model ?? last)?.AppliedMaster ?? MasterList.FirstOrDefault() };
            spread.PageList.Add(page);
            return page;
        }

        /// <summary>
        /// IncludeOverset and DestinationLayer are ignored, whereas InDesign honours them.
        /// </summary>
        public ID.Objects CreateTOC(ID.TOCStyle Using, bool Replacing = false, object FromBook = null, object PlacePoint = null, bool IncludeOverset = false, object DestinationLayer = null)
        {
            return Toc.Create(this, (TOCStyle)Using, Replacing, FromBook as Book, PlacePoint);
        }

        /// <summary>Copies the styles of the kind, with their groups, from another document; existing ones are kept or replaced.</summary>
        public void ImportStyles(ID.idImportFormat Format, string From, ID.idGlobalClashResolutionStrategy GlobalStrategy = ID.idGlobalClashResolutionStrategy.idLoadAllWithOverwrite)
        {
            var source = Files.ReadDocument(Application, System.Xml.Linq.XElement.Load(From));
            // Every strategy except idDoNotLoadTheStyle overwrites here. InDesign's
            // idLoadAllWithRename keeps the existing style and renames the incoming one instead.
            bool overwrite = GlobalStrategy != ID.idGlobalClashResolutionStrategy.idDoNotLoadTheStyle;
            switch (Format)
            {
                case ID.idImportFormat.idParagraphStylesFormat:
                    Style.Merge(ParagraphStyleList, source.ParagraphStyleList, overwrite);
                    StyleGroup.Merge(ParagraphGroupList, source.ParagraphGroupList, overwrite);
                    break;
                case ID.idImportFormat.idCharacterStylesFormat:
                    Style.Merge(CharacterStyleList, source.CharacterStyleList, overwrite);
                    StyleGroup.Merge(CharacterGroupList, source.CharacterGroupList, overwrite);
                    break;
                case ID.idImportFormat.idTextStylesFormat:
                    Style.Merge(ParagraphStyleList, source.ParagraphStyleList, overwrite);
                    StyleGroup.Merge(ParagraphGroupList, source.ParagraphGroupList, overwrite);
                    Style.Merge(CharacterStyleList, source.CharacterStyleList, overwrite);
                    StyleGroup.Merge(CharacterGroupList, source.CharacterGroupList, overwrite);
                    break;
                case ID.idImportFormat.idStrokeStylesFormat:
                    Style.Merge(StrokeStyleList, source.StrokeStyleList, overwrite);
                    break;
                case ID.idImportFormat.idTOCStylesFormat:
                    foreach (var style in source.TOCStyleList)
                    {
                        int index = TOCStyleList.FindIndex(s => s.Name == style.Name);
                        if (index < 0)
                            TOCStyleList.Add(style);
                        else if (overwrite)
                            TOCStyleList[index] = style;
                    }
                    break;
            }
        }

        /// <summary>Brings the paragraph and character styles that an item's text uses from its document, where this one lacks them.</summary>
        internal void BringStyles(PageItem item)
        {
            var source = item.Document;
            foreach (var story in item.SelfAndDescendants().OfType<TextFrame>().Select(f => f.Story).Distinct().ToList())
                foreach (var run in story.Runs.Concat(story.TableList.SelectMany(t => t.CellList).SelectMany(c => c.Text.Runs)))
                {
                    Style.Bring(run.Format.ParagraphStyle, source.ParagraphStyleList, source.ParagraphGroupList, ParagraphStyleList, ParagraphGroupList);
                    Style.Bring(run.Format.CharacterStyle, source.CharacterStyleList, source.CharacterGroupList, CharacterStyleList, CharacterGroupList);
                }
        }

        public dynamic Export(ID.idExportFormat Format, object To, bool ShowingOptions = false, object Using = null, string VersionComments = "", bool ForceSave = false)
        {
            Render.Export(this, Format, (string)To, Using);
            return null;
        }

        public void LoadSwatches(string From)
        {
            var source = Files.ReadDocument(Application, System.Xml.Linq.XElement.Load(From));
            Style.Merge(SwatchList, source.SwatchList, true);
        }

        public void Close(ID.idSaveOptions Saving = ID.idSaveOptions.idNo, object SavingIn = null, object VersionComments = null, bool ForceSave = false)
        {
            if (Saving == ID.idSaveOptions.idYes)
                Save(SavingIn is string name ? name : FullName);
            Application.OpenDocuments.Remove(this);
        }

        public ID.Document Save(object To = null, bool Stationery = false, object VersionComments = null, bool ForceSave = false)
        {
            string fileName = To is string name && name.Length > 0 ? Path.GetFullPath(name) : FullName;
            Files.WriteDocument(this).Save(fileName);
            FullName = fileName;
            Saved = true;
            return this;
        }
    }

    public class DocumentPreference : ID.DocumentPreference
    {
        public dynamic PageHeight { get; set; } = 792d;
        public dynamic PageWidth { get; set; } = 612d;
        public int StartPageNumber { get; set; } = 1;
    }

    public class GridPreference : ID.GridPreference
    {
        public dynamic BaselineStart { get; set; } = 36d;
        public dynamic BaselineDivision { get; set; } = 12d;
    }

    public class WatermarkPreference : ID.WatermarkPreference
    {
        public bool WatermarkVisibility { get; set; }
        public bool WatermarkDoPrint { get; set; }
        public bool WatermarkDrawInBack { get; set; }
        public string WatermarkText { get; set; } = "";
        public int WatermarkOpacity { get; set; } = 50;
        public int WatermarkRotation { get; set; }
        public ID.idWatermarkHorizontalPositionEnum WatermarkHorizontalPosition { get; set; }
        public ID.idWatermarkVerticalPositionEnum WatermarkVerticalPosition { get; set; }
    }

    /// <summary>Margins and columns; column positions are counted from the left margin.</summary>
    public class MarginPreference : ID.MarginPreference
    {
        internal Func<double> PageWidth = () => 612;
        private object[] _columnsPositions;

        public int ColumnCount { get; set; } = 1;
        public dynamic ColumnGutter { get; set; } = 12d;
        public dynamic Top { get; set; } = 36d;
        public dynamic Bottom { get; set; } = 36d;
        public dynamic Left { get; set; } = 36d;
        public dynamic Right { get; set; } = 36d;

        /// <summary>Start and end of each column; computed from the columns unless set.</summary>
        public dynamic ColumnsPositions
        {
            get
            {
                if (_columnsPositions != null)
                    return _columnsPositions;
                double gutter = Convert.ToDouble(ColumnGutter);
                double width = (PageWidth() - Convert.ToDouble(Left) - Convert.ToDouble(Right) - gutter * (ColumnCount - 1)) / ColumnCount;
                var positions = new object[ColumnCount * 2];
                for (int i = 0; i < ColumnCount; i++)
                {
                    positions[i * 2] = i * (width + gutter);
                    positions[i * 2 + 1] = i * (width + gutter) + width;
                }
                return positions;
            }
            set
            {
                _columnsPositions = ((System.Collections.IEnumerable)value).Cast<object>().Select(v => (object)Convert.ToDouble(v)).ToArray();
                ColumnCount = _columnsPositions.Length / 2;
            }
        }

        internal void CopyFrom(MarginPreference other)
        {
            (ColumnCount, ColumnGutter, Top, Bottom, Left, Right, _columnsPositions) =
                (other.ColumnCount, other.ColumnGutter, other.Top, other.Bottom, other.Left, other.Right, other._columnsPositions);
        }
    }

    public class Spread : ID.Spread
    {
        internal readonly List<Page> PageList = new List<Page>();

        public Spread(Document document)
        {
            Parent = document;
        }

        public Document Parent { get; internal set; }
        public virtual string IDMLComponentName => "Spread";
        public ID.Objects AllPageItems => new Objects(PageList.SelectMany(p => p.AllItems()));
        public ID.Pages Pages => new Pages(Parent, () => PageList);
        public ID.PageItems PageItems => new PageItems(() => PageList.SelectMany(p => p.Items).ToList());
    }

    public class Spreads : Collection<Spread>, ID.Spreads
    {
        public Spreads(List<Spread> spreads) : base(spreads)
        {
        }
    }

    /// <summary>A master spread: its name is the prefix, a dash and the base name.</summary>
    public class MasterSpread : Spread, ID.MasterSpread, INamed
    {
        public MasterSpread(Document document, string prefix, string baseName) : base(document)
        {
            NamePrefix = prefix;
            BaseName = baseName;
        }

        public override string IDMLComponentName => "MasterSpread";
        internal string NamePrefix;
        public string BaseName { get; set; }
        public string Name => NamePrefix + "-" + BaseName;
        public dynamic AppliedMaster { get; set; }

        /// <summary>Copies the master spread, with its pages and items, into a document.</summary>
        public dynamic Duplicate(ID.idLocationOptions To = ID.idLocationOptions.idAtEnd, object Reference = null)
        {
            var document = Reference as Document ?? Parent;
            string prefix = NamePrefix;
            for (char letter = 'A'; document.MasterList.Any(m => m.NamePrefix == prefix && m.BaseName == BaseName); letter++)
                prefix = letter.ToString();
            var copy = new MasterSpread(document, prefix, BaseName);
            copy.AppliedMaster = AppliedMaster == null ? null : document.MasterList.FirstOrDefault(m => m.Name == ((MasterSpread)AppliedMaster).Name);
            foreach (var page in PageList)
            {
                var pageCopy = new Page(copy);
                pageCopy.MarginPreferences.CopyFrom(page.MarginPreferences);
                copy.PageList.Add(pageCopy);
                foreach (var item in page.Items)
                    item.CopyTo(pageCopy);
            }
            document.MasterList.Add(copy);
            return copy;
        }
    }

    public class MasterSpreads : Collection<MasterSpread>, ID.MasterSpreads
    {
        public MasterSpreads(List<MasterSpread> masters) : base(masters)
        {
        }
    }

    public class Page : ID.Page, INamed
    {
        internal readonly List<PageItem> Items = new List<PageItem>();
        internal readonly List<Guide> GuideList = new List<Guide>();
        private Spread _parent;

        public Page(Spread spread)
        {
            _parent = spread;
            MarginPreferences.PageWidth = () => Convert.ToDouble(Document.DocumentPreferences.PageWidth);
            MarginPreferences.CopyFrom(spread.Parent.MarginPreferences);
        }

        internal Document Document => _parent.Parent;
        public dynamic Parent => _parent;
        public string IDMLComponentName => "Page";
        public MarginPreference MarginPreferences { get; } = new MarginPreference();
        ID.MarginPreference ID.Page.MarginPreferences => MarginPreferences;
        public string Label { get; set; } = "";
        private object _appliedMaster;

        /// <summary>The master of the page; a master page's is its master spread's.</summary>
        public dynamic AppliedMaster
        {
            get => _parent is MasterSpread master ? master.AppliedMaster : _appliedMaster;
            set
            {
                if (_parent is MasterSpread master)
                    master.AppliedMaster = value;
                else
                    _appliedMaster = value;
            }
        }

        /// <summary>The index of the page in its spread (0-based).</summary>
        public int Index => _parent.PageList.IndexOf(this);

        /// <summary>The index of the page in the document (0-based).</summary>
        public int DocumentOffset => Document.PageList.ToList().IndexOf(this);

        /// <summary>
        /// The name is StartPageNumber plus the page's document index; with StartPageNumber 1, the
        /// third page is "3". Sections and numbering styles, which InDesign applies, are ignored.
        /// </summary>
        public string Name => _parent is MasterSpread ? (Index + 1).ToString() : (Document.DocumentPreferences.StartPageNumber + DocumentOffset).ToString();
        /// <summary>
        /// A new Section is returned on each call, always starting at the document's
        /// StartPageNumber, as if the document had one section.
        /// </summary>
        public Section AppliedSection => new Section { PageNumberStart = Document.DocumentPreferences.StartPageNumber };
        public ID.PageItems PageItems => new PageItems(Items);
        public ID.Objects AllPageItems => new Objects(AllItems());
        public ID.Guides Guides => new Guides(GuideList);
        public ID.TextFrames TextFrames => new TextFrames(this);

        /// <summary>The items of the applied master's page that stands for this page, and of its masters.</summary>
        public dynamic MasterPageItems => new Objects(MasterItems());

        private IEnumerable<PageItem> MasterItems()
        {
            if (!(AppliedMaster is MasterSpread master) || master.PageList.Count == 0)
                return Enumerable.Empty<PageItem>();
            var masterPage = master.PageList[Math.Min(Index, master.PageList.Count - 1)];
            return masterPage.Items.Concat(masterPage.MasterItems());
        }

        internal IEnumerable<PageItem> AllItems()
        {
            foreach (var item in Items)
                foreach (var inner in item.SelfAndDescendants())
                    yield return inner;
            foreach (var story in Document.StoryList.Where(s => s.Frames.FirstOrDefault()?.ParentPage == this))
                foreach (var anchored in story.Anchored)
                    foreach (var inner in anchored.SelfAndDescendants())
                        yield return inner;
        }

        /// <summary>Places a picture, a PDF or a document's items with its top-left at the point.</summary>
        public ID.Objects Place(object FileName, object PlacePoint = null, object DestinationLayer = null, bool ShowingOptions = false, bool Autoflowing = false, object WithProperties = null)
        {
            // DestinationLayer, ShowingOptions, Autoflowing and WithProperties are ignored, unlike
            // in InDesign.
            double[] point = PlacePoint == null ? new double[] { 0, 0 } : Geometry.ToDoubles(PlacePoint);
            return Files.Place(this, (string)FileName, point[0], point[1]);
        }

        public void Delete()
        {
            foreach (var item in Items.ToList())
                item.Delete();
            _parent.PageList.Remove(this);
            if (_parent.PageList.Count == 0 && !(_parent is MasterSpread))
                Document.SpreadList.Remove(_parent);
        }

        /// <summary>Copies the page with its items at the end of the document.</summary>
        public ID.Page Duplicate(ID.idLocationOptions To = ID.idLocationOptions.idAtEnd, object Reference = null)
        {
            // To and Reference are ignored, so the copy always goes at the end in a spread of its
            // own. InDesign places it at the requested location.
            var page = Document.AddPage(this);
            page.Label = Label;
            page.MarginPreferences.CopyFrom(MarginPreferences);
            page.GuideList.AddRange(GuideList.Select(g => new Guide { Orientation = g.Orientation, Location = g.Location }));
            foreach (var item in Items)
                item.CopyTo(page);
            return page;
        }
    }

    public class Section
    {
        public int PageNumberStart { get; set; }
    }

    public class Pages : Collection<Page>, ID.Pages
    {
        private readonly Document _document;

        public Pages(Document document, Func<IList<Page>> pages) : base(pages)
        {
            _document = document;
        }

        public ID.Page Add(ID.idLocationOptions At = ID.idLocationOptions.idUnknown, object Reference = null)
        {
            // At and Reference are ignored, so the page is always appended in a new spread.
            // InDesign inserts it where asked.
            return _document.AddPage();
        }
    }

    public class Guide : ID.Guide
    {
        public ID.idHorizontalOrVertical Orientation { get; set; }
        public dynamic Location { get; set; } = 0d;
    }

    public class Guides : Collection<Guide>, ID.Guides
    {
        public Guides(List<Guide> guides) : base(guides)
        {
        }
    }
}
