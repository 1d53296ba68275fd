/*
 * STAND-IN for InDesign Server (see Server.cs): its files. Every document-like file (.indd, .indt,
 * .idml, .idms snippet) is this plain XML, whatever the extension; a snippet is a document whose
 * first page holds the exported items. Books (.indb) and libraries (.indl) are in Book.cs.
 *
 * <document width="612" height="792" startPage="1" label="">        size in points
 *   <margins top="36" left="36" bottom="36" right="36" columns="1" gutter="12"/>
 *   <paragraphStyle name="Body" pointSize="12"/>  <characterStyle name="Bold"/>
 *   <paragraphStyleGroup name="Group"> styles and groups </paragraphStyleGroup>   (also character)
 *   <swatch name="Red"/>  <strokeStyle name="Dotted"/>  <tocStyle name="TOC" styles="Title;Subtitle"/>
 *   <story id="10" type="regular|toc" label="">
 *     <run paragraphStyle="Body" characterStyle="[None]" fontStyle="Regular" underline="false"
 *          position="idNormal" end="true">text<tableCharacter/>text</run>   end: the run ends its paragraph;
 *                                              tableCharacter: the place of a table (U+0016, which XML can't hold)
 *     <anchored> items anchored in the text </anchored>
 *     <table widths="72 72" heights="20 auto" minimums="0 0" justifications="idTopAlign idTopAlign" property.Name="value">
 *       <cell column="1" row="1" columns="1" rows="1" justification="idTopAlign" property.Name="value">text</cell> </table>   (tables in order)
 *   </story>
 *   <master prefix="A" baseName="Master" appliedMaster=""> pages </master>
 *   <spread> <page label="" appliedMaster="A-Master"> margins, guides, items </page> </spread>
 *   <guide orientation="horizontal|vertical" location="100"/>
 *   items: <textframe id="" bounds="top left bottom right" story="10" label="" name="" locked=""
 *            columns="1" inset="0 0 0 0" fill="" stroke="" strokeWeight="" corner="idNone" shape="" wrap="idNone"/>
 *          <rectangle|oval|polygon ...><image file="" bounds="" ppi="72"/></rectangle>
 *          <group id="" ...> items </group>
 *   <xml tag="Root"> <element tag="Title" story="10" item="11"> elements </element> </xml>
 *   <hyperlinkSource name="" label="" story="10" start="0" end="4"/>
 *   <hyperlinkDestination name="" label="" story="10" offset="4"/>
 * </document>
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ID = InDesignServer;

namespace InDesignServerStandIn
{
    internal static class Files
    {
        private static string Number(double value) => value.ToString(CultureInfo.InvariantCulture);

        private static double Number(XElement element, string name, double value)
        {
            var attribute = element.Attribute(name);
            return attribute == null ? value : double.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }

        private static string Text(XElement element, string name, string value = "") => (string)element.Attribute(name) ?? value;

        private static string Name(object swatch) => swatch is INamed named ? named.Name : Convert.ToString(swatch);

        #region Writing

        public static XElement WriteDocument(Document document)
        {
            var root = new XElement("document",
                new XAttribute("width", Number(Convert.ToDouble(document.DocumentPreferences.PageWidth))),
                new XAttribute("height", Number(Convert.ToDouble(document.DocumentPreferences.PageHeight))),
                new XAttribute("startPage", document.DocumentPreferences.StartPageNumber),
                new XAttribute("label", document.Label),
                WriteMargins(document.MarginPreferences));
            root.Add(document.ParagraphStyleList.Select(s => WriteStyle("paragraphStyle", s)));
            root.Add(document.ParagraphGroupList.Select(g => WriteGroup("paragraph", g)));
            root.Add(document.CharacterStyleList.Select(s => WriteStyle("characterStyle", s)));
            root.Add(document.CharacterGroupList.Select(g => WriteGroup("character", g)));
            root.Add(document.SwatchList.Select(s => WriteStyle("swatch", s)));
            root.Add(document.StrokeStyleList.Select(s => WriteStyle("strokeStyle", s)));
            root.Add(document.TOCStyleList.Select(t => new XElement("tocStyle", new XAttribute("name", t.Name), new XAttribute("styles", string.Join(";", t.Styles)))));
            root.Add(document.StoryList.Select(WriteStory));
            root.Add(document.MasterList.Select(m => new XElement("master",
                new XAttribute("prefix", m.NamePrefix), new XAttribute("baseName", m.BaseName),
                new XAttribute("appliedMaster", (m.AppliedMaster as MasterSpread)?.Name ?? ""),
                m.PageList.Select(WritePage))));
            root.Add(document.SpreadList.Select(s => new XElement("spread", s.PageList.Select(WritePage))));
            root.Add(WriteElement(document.XMLRoot));
            root.Add(document.SourceList.Select(s => new XElement("hyperlinkSource", new XAttribute("name", s.Name), new XAttribute("label", s.Label),
                new XAttribute("story", s.SourceText.Story.Id), new XAttribute("start", s.SourceText.Start), new XAttribute("end", s.SourceText.EndOffset))));
            root.Add(document.DestinationList.Select(d => new XElement("hyperlinkDestination", new XAttribute("name", d.Name), new XAttribute("label", d.Label),
                new XAttribute("story", d.DestinationText.Story.Id), new XAttribute("offset", d.DestinationText.Index))));
            return root;
        }

        private static XElement WriteStyle(string kind, Style style) =>
            new XElement(kind, new XAttribute("name", style.Name), new XAttribute("pointSize", Number(style.PointSize)));

        private static XElement WriteGroup(string kind, StyleGroup group) =>
            new XElement(kind + "StyleGroup", new XAttribute("name", group.Name),
                group.StyleList.Select(s => WriteStyle(kind + "Style", s)), group.GroupList.Select(g => WriteGroup(kind, g)));

        private static XElement WriteMargins(MarginPreference margins) =>
            new XElement("margins",
                new XAttribute("top", Number(Convert.ToDouble(margins.Top))), new XAttribute("left", Number(Convert.ToDouble(margins.Left))),
                new XAttribute("bottom", Number(Convert.ToDouble(margins.Bottom))), new XAttribute("right", Number(Convert.ToDouble(margins.Right))),
                new XAttribute("columns", margins.ColumnCount), new XAttribute("gutter", Number(Convert.ToDouble(margins.ColumnGutter))));

        private static XElement WriteStory(Story story) =>
            new XElement("story", new XAttribute("id", story.Id), new XAttribute("label", story.Label),
                new XAttribute("type", story.StoryType == ID.idStoryTypes.idTocStory ? "toc" : "regular"),
                story.Runs.Select(r => new XElement("run",
                    new XAttribute("paragraphStyle", r.Format.ParagraphStyle), new XAttribute("characterStyle", r.Format.CharacterStyle),
                    new XAttribute("fontStyle", r.Format.FontStyle), new XAttribute("underline", r.Format.Underline),
                    new XAttribute("position", r.Format.Position), new XAttribute("end", r.Text.EndsWith("\r")),
                    r.Text.TrimEnd('\r').Split('\u0016').SelectMany((part, i) => i == 0 ? new object[] { part } : new object[] { new XElement("tableCharacter"), part }))),
                new XElement("anchored", story.Anchored.Select(WriteItem)),
                story.TableList.Select(t => new XElement("table",
                    new XAttribute("widths", string.Join(" ", t.Widths.Select(Number))),
                    new XAttribute("heights", string.Join(" ", t.Heights.Select(h => h.HasValue ? Number(h.Value) : "auto"))),
                    new XAttribute("minimums", string.Join(" ", t.MinimumHeights.Select(Number))),
                    new XAttribute("justifications", string.Join(" ", t.Justifications)),
                    WriteProperties(t),
                    t.CellList.Select(c => new XElement("cell", new XAttribute("column", c.Column), new XAttribute("row", c.Row),
                        new XAttribute("columns", c.ColumnSpan), new XAttribute("rows", c.RowSpan), new XAttribute("justification", c.VerticalJustification), WriteProperties(c), (string)c.Text.Contents)))));

        private static IEnumerable<XAttribute> WriteProperties(Formatted formatted) =>
            formatted.Properties.Select(p => new XAttribute("property." + p.Key, Convert.ToString(p.Value, CultureInfo.InvariantCulture)));

        private static XElement WritePage(Page page) =>
            new XElement("page", new XAttribute("label", page.Label),
                new XAttribute("appliedMaster", (page.AppliedMaster as MasterSpread)?.Name ?? ""),
                WriteMargins(page.MarginPreferences),
                page.GuideList.Select(g => new XElement("guide",
                    new XAttribute("orientation", g.Orientation == ID.idHorizontalOrVertical.idHorizontal ? "horizontal" : "vertical"),
                    new XAttribute("location", Number(Convert.ToDouble(g.Location))))),
                page.Items.Select(WriteItem));

        internal static XElement WriteItem(PageItem item)
        {
            var element = new XElement(item.GetType().Name.ToLowerInvariant(),
                new XAttribute("id", item.Id), new XAttribute("bounds", string.Join(" ", item.Bounds.Select(Number))),
                new XAttribute("label", item.Label), new XAttribute("name", item.Name), new XAttribute("locked", item.Locked),
                new XAttribute("fill", Name(item.FillColor)), new XAttribute("fillTint", Number(Convert.ToDouble(item.FillTint))),
                new XAttribute("stroke", Name(item.StrokeColor)), new XAttribute("strokeType", Name(item.StrokeType)),
                new XAttribute("strokeWeight", Number(Convert.ToDouble(item.StrokeWeight))),
                new XAttribute("corner", item.TopLeftCornerOption), new XAttribute("shape", item.Shape?.ToString() ?? ""),
                new XAttribute("wrap", item.TextWrapPreferences.TextWrapMode));
            switch (item)
            {
                case TextFrame frame:
                    element.Add(new XAttribute("story", frame.Story.Id), new XAttribute("columns", frame.TextFramePreferences.TextColumnCount),
                        new XAttribute("inset", string.Join(" ", Enumerable.Range(0, 4).Select(i => Number(frame.Inset(i))))));
                    break;
                case GraphicFrame frame when frame.Graphic != null:
                    element.Add(new XElement("image", new XAttribute("file", frame.Graphic.FilePath),
                        new XAttribute("bounds", string.Join(" ", frame.Graphic.Bounds.Select(Number))),
                        new XAttribute("ppi", Number(frame.Graphic.Resolution))));
                    break;
                case Group group:
                    element.Add(group.Items.Select(WriteItem));
                    break;
            }
            return element;
        }

        private static XElement WriteElement(XMLElement element)
        {
            var written = new XElement(element == element.Document.XMLRoot ? "xml" : "element", new XAttribute("tag", element.Tag.Name));
            if (element.Content is Story story)
                written.Add(new XAttribute("story", story.Id));
            else if (element.Content is PageItem item)
                written.Add(new XAttribute("item", item.Id));
            written.Add(element.Children.Select(WriteElement));
            return written;
        }

        #endregion

        #region Reading

        public static Document ReadDocument(Application application, XElement root)
        {
            var document = new Document(application);
            document.DocumentPreferences.PageWidth = Number(root, "width", 612);
            document.DocumentPreferences.PageHeight = Number(root, "height", 792);
            document.DocumentPreferences.StartPageNumber = (int)Number(root, "startPage", 1);
            document.Label = Text(root, "label");
            ReadMargins(root.Element("margins"), document.MarginPreferences);
            ReadStyles(root, "paragraph", document.ParagraphStyleList, document.ParagraphGroupList);
            ReadStyles(root, "character", document.CharacterStyleList, document.CharacterGroupList);
            Style.Merge(document.SwatchList, root.Elements("swatch").Select(ReadStyle).ToList(), true);
            Style.Merge(document.StrokeStyleList, root.Elements("strokeStyle").Select(ReadStyle).ToList(), true);
            document.TOCStyleList.AddRange(root.Elements("tocStyle").Select(t => new TOCStyle(Text(t, "name"), Text(t, "styles").Split(';', StringSplitOptions.RemoveEmptyEntries))));
            var stories = new Dictionary<string, Story>();
            foreach (var element in root.Elements("story"))
            {
                var story = new Story(document) { Id = (int)Number(element, "id", 0), Label = Text(element, "label") };
                story.StoryType = Text(element, "type") == "toc" ? ID.idStoryTypes.idTocStory : ID.idStoryTypes.idRegularStory;
                foreach (var run in element.Elements("run"))
                {
                    story.Runs.Add(new Run
                    {
                        Text = string.Concat(run.Nodes().Select(n => n is XText text ? text.Value : "\u0016")) + (Text(run, "end") == "true" ? "\r" : ""),
                        Format = new Format
                        {
                            ParagraphStyle = Text(run, "paragraphStyle", "[Basic Paragraph]"), CharacterStyle = Text(run, "characterStyle", "[None]"),
                            FontStyle = Text(run, "fontStyle", "Regular"), Underline = Text(run, "underline") == "true",
                            Position = Enum.TryParse(Text(run, "position"), out ID.idPosition position) ? position : ID.idPosition.idNormal
                        }
                    });
                }
                if (story.Runs.Count > 0)
                    story.Current = story.Runs.Last().Format.Clone();
                stories[story.Id.ToString()] = story;
                document.LastId = Math.Max(document.LastId, story.Id);
            }
            foreach (var element in root.Elements("story"))
            {
                var story = stories[Text(element, "id")];
                story.Anchored.AddRange(element.Elements("anchored").Elements().Select(i => ReadItem(document, i, story, stories)));
                story.TableList.AddRange(element.Elements("table").Select(t => ReadTable(story, t)));
            }
            foreach (var element in root.Elements("master"))
            {
                var master = new MasterSpread(document, Text(element, "prefix", "A"), Text(element, "baseName", "Master"));
                document.MasterList.Add(master);
                master.PageList.AddRange(element.Elements("page").Select(p => ReadPage(document, master, p, stories)));
            }
            foreach (var element in root.Elements("master"))
                document.MasterList.First(m => m.NamePrefix == Text(element, "prefix", "A") && m.BaseName == Text(element, "baseName", "Master")).AppliedMaster =
                    document.MasterList.FirstOrDefault(m => m.Name == Text(element, "appliedMaster"));
            foreach (var element in root.Elements("spread"))
            {
                var spread = new Spread(document);
                document.SpreadList.Add(spread);
                spread.PageList.AddRange(element.Elements("page").Select(p => ReadPage(document, spread, p, stories)));
            }
            if (document.SpreadList.Count == 0)
                document.AddPage();
            var xml = root.Element("xml");
            if (xml != null)
                ReadElement(document, document.XMLRoot, xml, stories);
            foreach (var element in root.Elements("hyperlinkSource"))
                document.SourceList.Add(new HyperlinkTextSource(new Text(stories[Text(element, "story")], (int)Number(element, "start", 0), (int)Number(element, "end", 0)))
                    { Name = Text(element, "name"), Label = Text(element, "label") });
            foreach (var element in root.Elements("hyperlinkDestination"))
                document.DestinationList.Add(new HyperlinkTextDestination(new InsertionPoint(stories[Text(element, "story")], (int)Number(element, "offset", 0)))
                    { Name = Text(element, "name"), Label = Text(element, "label") });
            return document;
        }

        private static Table ReadTable(Story story, XElement element)
        {
            var table = new Table(story)
            {
                Widths = Text(element, "widths").Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToList(),
                Heights = Text(element, "heights").Split(' ').Select(v => v == "auto" ? (double?)null : double.Parse(v, CultureInfo.InvariantCulture)).ToList(),
                MinimumHeights = Text(element, "minimums").Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToList(),
                Justifications = Text(element, "justifications").Split(' ').Select(Enum.Parse<ID.idVerticalJustification>).ToList()
            };
            ReadProperties(table, element);
            table.CellList = element.Elements("cell").Select(c =>
            {
                var cell = new Cell(table, (int)Number(c, "column", 1), (int)Number(c, "row", 1)) { ColumnSpan = (int)Number(c, "columns", 1), RowSpan = (int)Number(c, "rows", 1),
                    VerticalJustification = Enum.TryParse(Text(c, "justification"), out ID.idVerticalJustification justification) ? justification : ID.idVerticalJustification.idTopAlign };
                cell.Text.Contents = c.Value;
                ReadProperties(cell, c);
                return cell;
            }).ToList();
            return table;
        }

        private static void ReadProperties(Formatted formatted, XElement element)
        {
            foreach (var attribute in element.Attributes().Where(a => a.Name.LocalName.StartsWith("property.")))
                formatted.Properties[attribute.Name.LocalName.Substring(9)] = double.TryParse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : attribute.Value;
        }

        private static Style ReadStyle(XElement element) => new Style(Text(element, "name")) { PointSize = Number(element, "pointSize", 12) };

        private static void ReadStyles(XElement parent, string kind, List<Style> styles, List<StyleGroup> groups)
        {
            Style.Merge(styles, parent.Elements(kind + "Style").Select(ReadStyle).ToList(), true);
            foreach (var element in parent.Elements(kind + "StyleGroup"))
            {
                var group = new StyleGroup(Text(element, "name"));
                ReadStyles(element, kind, group.StyleList, group.GroupList);
                groups.Add(group);
            }
        }

        private static void ReadMargins(XElement element, MarginPreference margins)
        {
            if (element == null)
                return;
            margins.Top = Number(element, "top", 36);
            margins.Left = Number(element, "left", 36);
            margins.Bottom = Number(element, "bottom", 36);
            margins.Right = Number(element, "right", 36);
            margins.ColumnCount = (int)Number(element, "columns", 1);
            margins.ColumnGutter = Number(element, "gutter", 12);
        }

        private static Page ReadPage(Document document, Spread spread, XElement element, Dictionary<string, Story> stories)
        {
            var page = new Page(spread) { Label = Text(element, "label") };
            page.AppliedMaster = document.MasterList.FirstOrDefault(m => m.Name == Text(element, "appliedMaster"));
            ReadMargins(element.Element("margins"), page.MarginPreferences);
            page.GuideList.AddRange(element.Elements("guide").Select(g => new Guide
            {
                Orientation = Text(g, "orientation") == "horizontal" ? ID.idHorizontalOrVertical.idHorizontal : ID.idHorizontalOrVertical.idVertical,
                Location = Number(g, "location", 0)
            }));
            page.Items.AddRange(element.Elements().Where(e => e.Name != "margins" && e.Name != "guide").Select(i => ReadItem(document, i, page, stories)));
            return page;
        }

        private static PageItem ReadItem(Document document, XElement element, object parent, Dictionary<string, Story> stories)
        {
            PageItem item;
            switch (element.Name.LocalName)
            {
                case "textframe":
                    var frame = new TextFrame(document, parent);
                    document.StoryList.Remove(frame.Story);
                    if (element.Attribute("story") != null && stories.TryGetValue(Text(element, "story"), out var story))
                        frame.Story = story;
                    else
                        frame.Story = new Story(document);
                    frame.Story.Frames.Add(frame);
                    frame.TextFramePreferences.TextColumnCount = (int)Number(element, "columns", 1);
                    frame.TextFramePreferences.InsetSpacing = Text(element, "inset", "0 0 0 0").Split(' ').Select(v => (object)double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                    item = frame;
                    break;
                case "group":
                    var group = new Group(document, parent);
                    group.Items.AddRange(element.Elements().Select(e => ReadItem(document, e, group, stories)));
                    item = group;
                    break;
                default:
                    var graphicFrame = element.Name == "oval" ? new Oval(document, parent) : element.Name == "polygon" ? new Polygon(document, parent) : (GraphicFrame)new Rectangle(document, parent);
                    var image = element.Element("image");
                    if (image != null)
                        graphicFrame.Graphic = new Image(document, graphicFrame) { FilePath = Text(image, "file"), Resolution = Number(image, "ppi", 72), Bounds = ReadBounds(image) };
                    item = graphicFrame;
                    break;
            }
            item.Id = (int)Number(element, "id", item.Id);
            document.LastId = Math.Max(document.LastId, item.Id);
            item.Bounds = ReadBounds(element);
            item.Label = Text(element, "label");
            item.Name = Text(element, "name");
            item.Locked = Text(element, "locked") == "true";
            item.FillColor = Text(element, "fill", "None");
            item.FillTint = Number(element, "fillTint", -1);
            item.StrokeColor = Text(element, "stroke", "None");
            item.StrokeType = Text(element, "strokeType", "Solid");
            item.StrokeWeight = Number(element, "strokeWeight", 0);
            item.TopLeftCornerOption = item.TopRightCornerOption = item.BottomLeftCornerOption = item.BottomRightCornerOption =
                Enum.TryParse(Text(element, "corner"), out ID.idCornerOptions corner) ? corner : ID.idCornerOptions.idNone;
            item.Shape = Enum.TryParse(Text(element, "shape"), out ID.idConvertShapeOptions shape) ? shape : null;
            item.TextWrapPreferences.TextWrapMode = Enum.TryParse(Text(element, "wrap"), out ID.idTextWrapModes wrap) ? wrap : ID.idTextWrapModes.idNone;
            return item;
        }

        private static double[] ReadBounds(XElement element) =>
            Text(element, "bounds", "0 0 0 0").Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

        private static void ReadElement(Document document, XMLElement parent, XElement element, Dictionary<string, Story> stories)
        {
            foreach (var child in element.Elements("element"))
            {
                var xmlElement = new XMLElement(document, Text(child, "tag"));
                if (child.Attribute("story") != null)
                    xmlElement.Content = stories[Text(child, "story")];
                else if (child.Attribute("item") != null)
                    xmlElement.Content = document.PageList.SelectMany(p => p.AllItems()).Concat(document.MasterList.SelectMany(m => m.PageList).SelectMany(p => p.AllItems()))
                        .First(i => i.Id.ToString() == Text(child, "item"));
                parent.Children.Add(xmlElement);
                ReadElement(document, xmlElement, child, stories);
            }
        }

        #endregion

        /// <summary>Places a file on a page with its top-left at a point: a picture or a PDF in a new
        /// rectangle (the picture is returned), or a document's first-page items (they are returned).</summary>
        public static ID.Objects Place(Page page, string fileName, double left, double top)
        {
            XElement root = null;
            if (!Render.IsPdf(fileName))
            {
                try
                {
                    root = XElement.Load(fileName);
                }
                catch (System.Xml.XmlException)
                {
                }
            }
            if (root == null)
            {
                var frame = new Rectangle(page.Document, page) { Bounds = new[] { top, left, top, left } };
                page.Items.Add(frame);
                frame.Place(fileName);
                frame.Fit(ID.idFitOptions.idFrameToContent);
                return new Objects(new[] { frame.Graphic });
            }
            var source = ReadDocument(page.Document.Application, root);
            var items = source.PageList.First().Items.Select(i => i.CopyTo(page)).ToList();
            if (items.Count > 0)
            {
                double dx = left - items.Min(i => i.Bounds[1]), dy = top - items.Min(i => i.Bounds[0]);
                foreach (var item in items)
                    item.Translate(dx, dy);
            }
            return new Objects(items);
        }
    }
}
