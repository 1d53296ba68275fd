/*
 * STAND-IN for InDesign Server (see Server.cs): stories, text frames, insertion points,
 * paragraphs, styles and swatches. Text is laid out by a fixed plain metric: a character is half
 * the point size wide, a line 1.2 times the point size high.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ID = InDesignServer;

namespace InDesignServerStandIn
{
    /// <summary>Character and paragraph attributes of a run of text.</summary>
    internal class Format
    {
        public string ParagraphStyle = "[Basic Paragraph]";
        public string CharacterStyle = "[None]";
        public string FontStyle = "Regular";
        public bool Underline;
        public ID.idPosition Position = ID.idPosition.idNormal;
        public double Skew;
        public double StrokeWeight;
        public bool OverprintStroke;

        public Format Clone() => (Format)MemberwiseClone();
    }

    internal class Run
    {
        public string Text;
        public Format Format;
    }

    public class Story : ID.Story
    {
        internal readonly List<Run> Runs = new List<Run>();
        internal readonly List<TextFrame> Frames = new List<TextFrame>();
        internal List<PageItem> Anchored = new List<PageItem>();
        internal readonly List<InsertionPoint> Points = new List<InsertionPoint>();
        internal Format Current = new Format();
        internal Document Document;

        /// <summary>A story of the document, or the text of a table cell (not registered).</summary>
        public Story(Document document, bool register = true)
        {
            Document = document;
            Id = document.NextId();
            if (register)
                document.StoryList.Add(this);
        }

        internal List<Table> TableList = new List<Table>();
        public Collection<Character> Characters => new Collection<Character>(() => Enumerable.Range(0, ((string)Contents).Length).Select(i => new Character(this, i)).ToList());

        public int Id { get; internal set; }
        public string Label { get; set; } = "";
        public ID.idStoryTypes StoryType { get; internal set; } = ID.idStoryTypes.idRegularStory;
        public dynamic Parent => Document;

        public dynamic Contents
        {
            get => string.Concat(Runs.Select(r => r.Text));
            set
            {
                string text = Convert.ToString(value);
                Shift(0, ((string)Contents).Length, text.Length);
                Runs.Clear();
                Append(text);
            }
        }

        public dynamic TextContainers => new Objects(Frames);
        public ID.InsertionPoints InsertionPoints => new InsertionPoints(this);
        public Collection<Paragraph> Paragraphs => new Collection<Paragraph>(() => ParagraphList());
        public ID.Texts Texts => new Texts(this);

        /// <summary>Appends text with the current attributes; a paragraph return ends a run.</summary>
        internal void Append(string text)
        {
            foreach (var part in System.Text.RegularExpressions.Regex.Split(text, "(?<=\r)"))
                if (part.Length > 0)
                    Runs.Add(new Run { Text = part, Format = Current.Clone() });
        }

        /// <summary>Moves the insertion points handed out, hyperlink sources and destinations of the story that lie
        /// after an edit of the text between two offsets into text of a length. Text inserted at an insertion point
        /// or at a source's start stands before it; text inserted at a destination or a source's end, after it.</summary>
        internal void Shift(int start, int end, int length)
        {
            int Move(int offset, bool before) => offset < start || offset == start && !(before && start == end) ? offset
                : offset >= end ? offset + length - (end - start) : Math.Min(offset, start + length);
            foreach (var point in Points)
                point.Shift(o => Move(o, true));
            foreach (var source in Document.SourceList.Where(s => s.SourceText.Story == this))
                source.SourceText.Shift(Move);
            foreach (var destination in Document.DestinationList.Where(d => d.DestinationText.Story == this))
                destination.DestinationText.Shift(o => Move(o, false));
        }

        /// <summary>Replaces the text between two offsets, in the format of the text it starts in.</summary>
        internal void Replace(int start, int end, string text)
        {
            Shift(start, end, text.Length);
            var before = new List<Run>();
            var after = new List<Run>();
            Format format = null;
            int position = 0;
            foreach (var run in Runs)
            {
                int runEnd = position + run.Text.Length;
                if (position < start)
                    before.Add(new Run { Text = run.Text.Substring(0, Math.Min(run.Text.Length, start - position)), Format = run.Format });
                if (runEnd > end)
                    after.Add(new Run { Text = run.Text.Substring(Math.Max(0, end - position)), Format = run.Format });
                if (format == null && runEnd > start)
                    format = run.Format;
                position = runEnd;
            }
            var current = Current;
            Current = format ?? Runs.LastOrDefault()?.Format ?? Current;
            Runs.Clear();
            Runs.AddRange(before);
            Append(text);
            Current = current;
            Runs.AddRange(after);
        }

        internal List<Paragraph> ParagraphList()
        {
            var paragraphs = new List<Paragraph>();
            Paragraph paragraph = null;
            int start = 0;
            foreach (var run in Runs)
            {
                paragraph ??= new Paragraph(this, paragraphs.Count, run.Format.ParagraphStyle) { Start = start };
                start += run.Text.Length;
                paragraph.Text += run.Text;
                if (run.Text.EndsWith("\r"))
                {
                    paragraphs.Add(paragraph);
                    paragraph = null;
                }
            }
            if (paragraph != null || paragraphs.Count == 0)
                paragraphs.Add(paragraph ?? new Paragraph(this, paragraphs.Count, Current.ParagraphStyle) { Start = start });
            return paragraphs;
        }

        /// <summary>The last paragraph's runs take the style.</summary>
        internal void StyleLastParagraph(string style)
        {
            Current.ParagraphStyle = style;
            for (int i = Runs.Count - 1; i >= 0 && !Runs[i].Text.EndsWith("\r"); i--)
                Runs[i].Format.ParagraphStyle = style;
        }

        internal double PointSize(string paragraphStyle)
        {
            return Style.Find(Document.ParagraphStyleList, Document.ParagraphGroupList, paragraphStyle, new List<string>())?.PointSize ?? 12;
        }

        /// <summary>Lays the paragraphs out in the frames: the frame of each, or null when overset.</summary>
        internal List<TextFrame> Layout()
        {
            var placed = new List<TextFrame>();
            int frame = 0;
            double used = 0;
            foreach (var paragraph in ParagraphList())
            {
                // A paragraph is never split across frames here: if it does not fit in the rest of
                // a frame, all of it moves to the next frame. The one exception is an empty
                // paragraph at the top of a frame. InDesign Server breaks a paragraph between
                // frames line by line.
                while (frame < Frames.Count)
                {
                    double height = Frames[frame].TextHeight(paragraph);
                    if (used + height <= Frames[frame].InnerHeight + 0.001 || (used == 0 && paragraph.Text.Length == 0))
                    {
                        used += height;
                        break;
                    }
                    frame++;
                    used = 0;
                }
                placed.Add(frame < Frames.Count ? Frames[frame] : null);
            }
            return placed;
        }

        internal bool Overset => Contents.Length > 0 && Layout().Contains(null);

        /// <summary>The height that the story's text needs in one frame.</summary>
        internal double NeededHeight(TextFrame frame)
        {
            return ParagraphList().Sum(frame.TextHeight);
        }

        /// <summary>The height that the story's text needs in columns of a width.</summary>
        internal double NeededHeight(double columnWidth, int columns)
        {
            return ParagraphList().Sum(p => ParagraphHeight(p, columnWidth, columns));
        }

        /// <summary>The height of a paragraph: its text by the plain metric, and the rows of the tables that stand in it.</summary>
        internal double ParagraphHeight(Paragraph paragraph, double columnWidth, int columns)
        {
            int count = paragraph.Text.Count(c => c == '\u0016');
            if (count == 0)
                return TextHeight(paragraph.Text, PointSize(paragraph.Style), columnWidth, columns);
            int first = ((string)Contents).Substring(0, paragraph.Start).Count(c => c == '\u0016');
            string text = paragraph.Text.Replace("\u0016", "");
            double tables = TableList.Skip(first).Take(count).Sum(t => (double)t.Height);
            return (text.TrimEnd('\r').Length == 0 ? 0 : TextHeight(text, PointSize(paragraph.Style), columnWidth, columns)) + tables;
        }

        /// <summary>The plain metric: characters half the point size wide, lines 1.2 times as high, columns side by side.</summary>
        internal static double TextHeight(string text, double pointSize, double columnWidth, int columns)
        {
            int perLine = Math.Max(1, (int)Math.Floor(columnWidth / (pointSize / 2)));
            int lines = text.TrimEnd('\r').Split('\u2028', '\n').Sum(l => Math.Max(1, (int)Math.Ceiling(l.Length / (double)perLine)));
            return lines * pointSize * 1.2 / Math.Max(1, columns);
        }
    }

    public class Stories : Collection<Story>, ID.Stories
    {
        public Stories(List<Story> stories) : base(stories)
        {
        }
    }

    public class Paragraph : ID.Paragraph
    {
        private readonly Story _story;
        private readonly int _index;
        internal string Text = "";
        internal string Style;
        internal int Start;

        internal Paragraph(Story story, int index, string style)
        {
            _story = story;
            _index = index;
            Style = style;
        }

        public string Contents => Text.TrimEnd('\r');
        public string AppliedParagraphStyle => Style;

        public dynamic ParentTextFrames
        {
            get
            {
                var frame = _story.Layout()[_index];
                return new Objects(frame == null ? new object[0] : new object[] { frame });
            }
        }
    }

    /// <summary>An insertion point at a fixed offset, or following the story's end: what is written at the end is appended.</summary>
    public class InsertionPoint : ID.InsertionPoint, ID.Text
    {
        internal readonly Story Story;
        private int _offset;

        /// <summary>The insertion point at an offset of the story, or at its end (-1).</summary>
        public InsertionPoint(Story story, int offset = -1)
        {
            Story = story;
            _offset = offset;
        }

        public int Index => _offset < 0 ? Story.Contents.Length : _offset;

        internal void Shift(Func<int, int> move)
        {
            if (_offset >= 0)
                _offset = move(_offset);
        }

        public dynamic Paragraphs => new Collection<Paragraph>(() => Story.ParagraphList().Where(p => p.Start <= Index).TakeLast(1).ToList());
        public ID.Tables Tables => new Tables(this);

        internal Document Document => Story.Document;
        public ID.Story ParentStory => Story;
        /// <summary>
        /// This is the story's first frame, whichever frame actually shows the offset. InDesign
        /// Server gives the frame that holds the insertion point.
        /// </summary>
        public dynamic ParentTextFrames => new Objects(Story.Frames.Take(1));
        /// <summary>
        /// These attributes are the story's current ones, whatever the offset, and a change applies
        /// to text written later anywhere in the story. In InDesign Server they belong to the text
        /// at this insertion point.
        /// </summary>
        public string FontStyle { get => Story.Current.FontStyle; set => Story.Current.FontStyle = value; }
        public ID.idPosition Position { get => Story.Current.Position; set => Story.Current.Position = value; }
        public bool Underline { get => Story.Current.Underline; set => Story.Current.Underline = value; }
        public double Skew { get => Story.Current.Skew; set => Story.Current.Skew = value; }
        public dynamic StrokeWeight { get => Story.Current.StrokeWeight; set => Story.Current.StrokeWeight = Convert.ToDouble(value); }
        public bool OverprintStroke { get => Story.Current.OverprintStroke; set => Story.Current.OverprintStroke = value; }
        /// <summary>
        /// This is the top of the first frame plus the height of the whole story's text, not the
        /// baseline at this offset as in InDesign Server.
        /// </summary>
        public dynamic Baseline => Story.Frames.Count == 0 ? 0d : Story.Frames[0].Bounds[0] + Story.NeededHeight(Story.Frames[0]);
        /// <summary>
        /// This is the left edge of the first frame, not the horizontal position of this insertion
        /// point as in InDesign Server.
        /// </summary>
        public dynamic HorizontalOffset => Story.Frames.Count == 0 ? 0d : Story.Frames[0].Bounds[1];

        /// <summary>Appends text, or a special character given by its enumeration.</summary>
        public dynamic Contents
        {
            get => "";
            set
            {
                string text = value is ID.idSpecialCharacters special ? SpecialCharacter(special) : Convert.ToString(value);
                int length = Story.Contents.Length;
                if (_offset < 0 || _offset >= length)
                {
                    Story.Shift(length, length, text.Length);
                    Story.Append(text);
                }
                else
                    Story.Replace(_offset, _offset, text);
            }
        }

        private static string SpecialCharacter(ID.idSpecialCharacters character)
        {
            switch (character)
            {
                case ID.idSpecialCharacters.idEmDash: return "\u2014";
                case ID.idSpecialCharacters.idEnDash: return "\u2013";
                case ID.idSpecialCharacters.idEnSpace: return "\u2002";
                case ID.idSpecialCharacters.idEmSpace: return "\u2003";
                case ID.idSpecialCharacters.idNonbreakingSpace: return "\u00A0";
                case ID.idSpecialCharacters.idForcedLineBreak: return "\u2028";
                case ID.idSpecialCharacters.idBulletCharacter: return "\u2022";
                case ID.idSpecialCharacters.idCopyrightSymbol: return "\u00A9";
                case ID.idSpecialCharacters.idRegisteredTrademark: return "\u00AE";
                case ID.idSpecialCharacters.idTrademarkSymbol: return "\u2122";
                case ID.idSpecialCharacters.idEllipsisCharacter: return "\u2026";
                case ID.idSpecialCharacters.idDegreeSymbol: return "\u00B0";
                case ID.idSpecialCharacters.idThinSpace: return "\u2009";
                case ID.idSpecialCharacters.idHairSpace: return "\u200A";
                case ID.idSpecialCharacters.idDoubleLeftQuote: return "\u201C";
                case ID.idSpecialCharacters.idDoubleRightQuote: return "\u201D";
                case ID.idSpecialCharacters.idSingleLeftQuote: return "\u2018";
                case ID.idSpecialCharacters.idSingleRightQuote: return "\u2019";
                case ID.idSpecialCharacters.idSectionSymbol: return "\u00A7";
                case ID.idSpecialCharacters.idParagraphSymbol: return "\u00B6";
                // A special character not listed above becomes U+FFFC in this stub. InDesign
                // Server inserts the character itself.
                default: return "\uFFFC";
            }
        }

        public ID.TextColumns TextColumns => new TextColumns(Story.Frames.FirstOrDefault());
        public ID.Rectangles Rectangles => new Rectangles(this);
        public ID.TextFrames TextFrames => new TextFrames(this);

        public void ClearOverrides(ID.idOverrideType OverridesToClear = ID.idOverrideType.idAll)
        {
            // The kind of override asked for is ignored: every attribute except the two styles is
            // reset, and only for text written later. InDesign Server clears only the kind given,
            // on the text at the point.
            Story.Current = new Format { ParagraphStyle = Story.Current.ParagraphStyle, CharacterStyle = Story.Current.CharacterStyle };
        }

        public void ApplyParagraphStyle(ID.ParagraphStyle Using, bool ClearingOverrides = true)
        {
            // The style goes to the story's last paragraph, not the paragraph holding this
            // insertion point, and ClearingOverrides is ignored. InDesign Server styles the
            // paragraph at the point and clears its overrides when asked.
            Story.StyleLastParagraph(Using.Name);
        }

        public void ApplyCharacterStyle(ID.CharacterStyle Using)
        {
            Story.Current.CharacterStyle = Using.Name;
        }
    }

    /// <summary>The insertion points of a story: one before each character, and one at the end (or, for a
    /// frame, at the end of the text it shows). The story keeps each one handed out, which moves with the
    /// edits before it.</summary>
    public class InsertionPoints : ID.InsertionPoints
    {
        private readonly Story _story;
        private readonly Func<int> _end;

        public InsertionPoints(Story story, Func<int> end = null)
        {
            _story = story;
            _end = end;
        }

        public int Count => (_end?.Invoke() ?? ((string)_story.Contents).Length) + 1;

        public dynamic this[object index]
        {
            get
            {
                int number = Convert.ToInt32(index);
                if (number < 1 || number > Count)
                    throw Server.NotFound("InsertionPoint " + number);
                var point = new InsertionPoint(_story, number - 1);
                _story.Points.Add(point);
                return point;
            }
        }

        public dynamic LastItem() => this[Count];

        public System.Collections.IEnumerator GetEnumerator() => Enumerable.Range(1, Count).Select(i => this[i]).GetEnumerator();
    }

    /// <summary>A range of a story's text, or the whole of it.</summary>
    public class Text : ID.Text
    {
        internal readonly Story Story;
        private int _start, _end;

        public Text(Story story, int start = 0, int end = -1)
        {
            Story = story;
            _start = start;
            _end = end;
        }

        private int End => _end < 0 ? Story.Contents.Length : _end;
        internal int Start => _start;
        internal int EndOffset => End;

        internal void Shift(Func<int, bool, int> move)
        {
            _start = move(_start, true);
            if (_end >= 0)
                _end = move(_end, false);
        }

        public dynamic Contents
        {
            get => ((string)Story.Contents).Substring(_start, End - _start);
            set
            {
                string text = Convert.ToString(value);
                int start = _start;
                Story.Replace(start, End, text);
                if (_end >= 0)
                    (_start, _end) = (start, start + text.Length);
            }
        }
    }

    public class Texts : Collection<Text>, ID.Texts
    {
        private readonly Story _story;

        public Texts(Story story) : base(new List<Text> { new Text(story) })
        {
            _story = story;
        }

        /// <summary>The text between two insertion points.</summary>
        public Text ItemByRange(object From, object To)
        {
            return new Text(_story, ((InsertionPoint)From).Index, ((InsertionPoint)To).Index);
        }
    }

    public class TextFrame : PageItem, ID.TextFrame
    {
        internal Story Story;

        public TextFrame(Document document, object parent) : base(document, parent)
        {
            Story = new Story(document);
            Story.Frames.Add(this);
        }

        public override ID.idContentType ContentType => ID.idContentType.idTextType;
        ID.Page ID.TextFrame.ParentPage => ParentPage;
        double ID.TextFrame.FillTint { get => Convert.ToDouble(FillTint); set => FillTint = value; }
        public TextFramePreference TextFramePreferences { get; private set; } = new TextFramePreference();
        ID.TextFramePreference ID.TextFrame.TextFramePreferences => TextFramePreferences;
        public ID.Story ParentStory => Story;
        public dynamic Contents { get => Story.Contents; set => Story.Contents = value; }
        public ID.InsertionPoints InsertionPoints => new InsertionPoints(Story, ShownEnd);
        public dynamic Paragraphs => Story.Paragraphs;
        public ID.Texts Texts => new Texts(Story);
        public ID.TextColumns TextColumns => new TextColumns(this);
        public ID.Objects AllGraphics => new Objects(Story.Anchored.SelectMany(i => i.SelfAndDescendants()).OfType<Image>());
        public ID.PageItems PageItems => new PageItems(Story.Anchored.ToList());

        /// <summary>The offset after the last paragraph that the frame shows.</summary>
        private int ShownEnd()
        {
            var paragraphs = Story.ParagraphList();
            var frames = Story.Layout();
            int end = 0;
            for (int i = 0; i < paragraphs.Count; i++)
                if (frames[i] == this)
                    end = paragraphs[i].Start + paragraphs[i].Text.Length;
            return end;
        }

        /// <summary>The frame overflows when it is the story's last frame and text is left over.</summary>
        public bool Overflows => Story.Frames.LastOrDefault() == this && Story.Overset;

        public dynamic PreviousTextFrame
        {
            get { int i = Story.Frames.IndexOf(this); return i > 0 ? Story.Frames[i - 1] : null; }
            set { ((TextFrame)value).NextTextFrame = this; }
        }

        /// <summary>Threads a frame after this one: its story's text is appended to this story.</summary>
        public dynamic NextTextFrame
        {
            get { int i = Story.Frames.IndexOf(this); return i < Story.Frames.Count - 1 ? Story.Frames[i + 1] : null; }
            set
            {
                var next = (TextFrame)value;
                if (next == null || next.Story == Story)
                    return;
                var old = next.Story;
                Story.Runs.AddRange(old.Runs);
                Story.Frames.Insert(Story.Frames.IndexOf(this) + 1, next);
                old.Frames.Remove(next);
                if (old.Frames.Count == 0)
                    Document.StoryList.Remove(old);
                next.Story = Story;
            }
        }

        internal double Inset(int side)
        {
            var inset = TextFramePreferences.InsetSpacing;
            return inset is System.Collections.IEnumerable values && !(inset is string) ? Geometry.ToDoubles(values)[side] : Convert.ToDouble(inset);
        }

        internal double InnerHeight => Bounds[2] - Bounds[0] - Inset(0) - Inset(2);

        internal double ColumnWidth
        {
            get
            {
                int columns = Math.Max(1, TextFramePreferences.TextColumnCount);
                double gutter = Convert.ToDouble(TextFramePreferences.TextColumnGutter);
                return (Bounds[3] - Bounds[1] - Inset(1) - Inset(3) - gutter * (columns - 1)) / columns;
            }
        }

        /// <summary>The height of a paragraph in this frame, columns side by side.</summary>
        internal double TextHeight(Paragraph paragraph)
        {
            return Story.ParagraphHeight(paragraph, ColumnWidth, TextFramePreferences.TextColumnCount);
        }

        /// <summary>Fits the frame to its text (height), or does nothing for other options.</summary>
        public void Fit(ID.idFitOptions Given)
        {
            if (Given == ID.idFitOptions.idFrameToContent && Story.Frames.Count == 1)
                Bounds = new[] { Bounds[0], Bounds[1], Bounds[0] + Story.NeededHeight(this) + Inset(0) + Inset(2), Bounds[3] };
        }

        public override void Delete()
        {
            base.Delete();
            Story.Frames.Remove(this);
            if (Story.Frames.Count == 0)
                Document.StoryList.Remove(Story);
        }

        internal override IEnumerable<PageItem> Children => Story.Frames.FirstOrDefault() == this ? Story.Anchored : Enumerable.Empty<PageItem>();

        internal override PageItem Clone(Document document, object parent)
        {
            var copy = (TextFrame)base.Clone(document, parent);
            copy.TextFramePreferences = TextFramePreferences.Clone();
            copy.Story = new Story(document) { Label = Story.Label, StoryType = Story.StoryType };
            copy.Story.Frames.Add(copy);
            copy.Story.Runs.AddRange(Story.Runs.Select(r => new Run { Text = r.Text, Format = r.Format.Clone() }));
            copy.Story.Anchored = Story.Anchored.Select(i => i.Clone(document, copy.Story)).ToList();
            return copy;
        }
    }

    public class TextFramePreference : ID.TextFramePreference
    {
        public int TextColumnCount { get; set; } = 1;
        public dynamic TextColumnFixedWidth { get; set; } = 0d;
        public dynamic TextColumnGutter { get; set; } = 12d;
        public dynamic InsetSpacing { get; set; } = new object[] { 0d, 0d, 0d, 0d };

        internal TextFramePreference Clone() => (TextFramePreference)MemberwiseClone();
    }

    public class TextFrames : Collection<PageItem>, ID.TextFrames
    {
        private readonly object _owner;

        /// <summary>The text frames of a page, or those anchored in a story at an insertion point.</summary>
        public TextFrames(object owner) : base(() => Rectangles.Owned(owner).OfType<TextFrame>().Cast<PageItem>().ToList())
        {
            _owner = owner;
        }

        public ID.TextFrame Add(object Layer = null, ID.idLocationOptions At = ID.idLocationOptions.idUnknown, object Reference = null)
        {
            var frame = _owner is Page page ? new TextFrame(page.Document, page) : new TextFrame(((InsertionPoint)_owner).Document, ((InsertionPoint)_owner).Story);
            Rectangles.Add(_owner, frame);
            return frame;
        }
    }

    /// <summary>The columns of a text frame: their left edge.</summary>
    public class TextColumn : ID.TextColumn
    {
        public dynamic HorizontalOffset { get; internal set; }
        public int Index { get; internal set; }
    }

    public class TextColumns : Collection<TextColumn>, ID.TextColumns
    {
        public TextColumns(TextFrame frame) : base(() => frame == null ? new List<TextColumn>() : Enumerable.Range(0, Math.Max(1, frame.TextFramePreferences.TextColumnCount))
            .Select(i => new TextColumn { Index = i, HorizontalOffset = frame.Bounds[1] + frame.Inset(1) + i * (frame.ColumnWidth + Convert.ToDouble(frame.TextFramePreferences.TextColumnGutter)) }).ToList())
        {
        }
    }

    /// <summary>A named style, swatch or stroke style; paragraph styles have a point size.</summary>
    public class Style : ID.ParagraphStyle, ID.CharacterStyle, ID.StrokeStyle, INamed
    {
        public Style(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        internal double PointSize = 12;

        internal static void Merge(List<Style> target, List<Style> source, bool overwrite)
        {
            foreach (var style in source)
            {
                int index = target.FindIndex(s => s.Name == style.Name);
                if (index < 0)
                    target.Add(new Style(style.Name) { PointSize = style.PointSize });
                else if (overwrite)
                    target[index].PointSize = style.PointSize;
            }
        }

        /// <summary>The style of a name in a list or in its groups; the path gets the names of the groups that hold it.</summary>
        internal static Style Find(List<Style> styles, List<StyleGroup> groups, string name, List<string> path)
        {
            var style = styles.FirstOrDefault(s => s.Name == name);
            foreach (var group in groups)
            {
                if (style != null)
                    break;
                path.Add(group.Name);
                style = Find(group.StyleList, group.GroupList, name, path);
                if (style == null)
                    path.RemoveAt(path.Count - 1);
            }
            return style;
        }

        /// <summary>Copies a style that the target lacks from the source, into the groups of the same names.</summary>
        internal static void Bring(string name, List<Style> sourceStyles, List<StyleGroup> sourceGroups, List<Style> styles, List<StyleGroup> groups)
        {
            var path = new List<string>();
            var style = Find(sourceStyles, sourceGroups, name, path);
            if (style == null || Find(styles, groups, name, new List<string>()) != null)
                return;
            foreach (string groupName in path)
            {
                var group = groups.FirstOrDefault(g => g.Name == groupName);
                if (group == null)
                    groups.Add(group = new StyleGroup(groupName));
                (styles, groups) = (group.StyleList, group.GroupList);
            }
            styles.Add(new Style(name) { PointSize = style.PointSize });
        }
    }

    /// <summary>A group of paragraph or character styles, which may hold groups.</summary>
    public class StyleGroup : ID.ParagraphStyleGroup, ID.CharacterStyleGroup, INamed
    {
        internal readonly List<Style> StyleList = new List<Style>();
        internal readonly List<StyleGroup> GroupList = new List<StyleGroup>();

        public StyleGroup(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public Styles ParagraphStyles => new Styles(StyleList);
        public Styles CharacterStyles => new Styles(StyleList);
        public Collection<StyleGroup> ParagraphStyleGroups => new Collection<StyleGroup>(GroupList);
        public Collection<StyleGroup> CharacterStyleGroups => new Collection<StyleGroup>(GroupList);

        /// <summary>Adds the source's groups, their styles and groups to the target's groups of the same names.</summary>
        internal static void Merge(List<StyleGroup> target, List<StyleGroup> source, bool overwrite)
        {
            foreach (var group in source)
            {
                var existing = target.FirstOrDefault(g => g.Name == group.Name);
                if (existing == null)
                    target.Add(existing = new StyleGroup(group.Name));
                Style.Merge(existing.StyleList, group.StyleList, overwrite);
                Merge(existing.GroupList, group.GroupList, overwrite);
            }
        }
    }

    public class Styles : Collection<Style>, ID.ParagraphStyles, ID.CharacterStyles, ID.StrokeStyles, ID.Swatches
    {
        public Styles(List<Style> styles) : base(styles)
        {
        }
    }
}
