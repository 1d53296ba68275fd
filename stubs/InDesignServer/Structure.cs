/*
 * STAND-IN for InDesign Server (see Server.cs): tagged XML elements and hyperlink anchors.
 */
using System.Collections.Generic;
using System.Linq;
using ID = InDesignServer;

namespace InDesignServerStandIn
{
    public class XMLTag : ID.XMLTag, INamed
    {
        public string Name { get; set; }
    }

    /// <summary>A tagged element: its content is a story, or a page item (a picture's frame).</summary>
    public class XMLElement : ID.XMLElement
    {
        internal readonly Document Document;
        internal readonly List<XMLElement> Children = new List<XMLElement>();
        internal object Content;

        public XMLElement(Document document, string tag)
        {
            Document = document;
            Tag = new XMLTag { Name = tag };
            Id = document.NextId();
        }

        internal XMLTag Tag;
        public int Id { get; }
        public dynamic MarkupTag { get => Tag; set => Tag = value as XMLTag ?? new XMLTag { Name = value.ToString() }; }

        /// <summary>The story, or the picture of a frame (the frame when it holds none).</summary>
        public dynamic XMLContent => Content is GraphicFrame frame && frame.Graphic != null ? frame.Graphic : Content;

        public ID.Story ParentStory => Content as Story;

        internal XMLElement Find(object content) =>
            Content == content ? this : Children.Select(c => c.Find(content)).FirstOrDefault(e => e != null);
        public ID.XMLElements XMLElements => new XMLElements(Children);
        public ID.PageItems PageItems => new PageItems(Content is PageItem item ? new List<PageItem> { item } : new List<PageItem>());
    }

    public class XMLElements : Collection<XMLElement>, ID.XMLElements
    {
        public XMLElements(List<XMLElement> elements) : base(elements)
        {
        }
    }

    public class HyperlinkTextSource : ID.HyperlinkTextSource, INamed
    {
        public HyperlinkTextSource(Text text)
        {
            SourceText = text;
        }

        public string Name { get; set; } = "";
        public string Label { get; set; } = "";
        public Text SourceText { get; }
    }

    public class HyperlinkTextSources : Collection<HyperlinkTextSource>, ID.HyperlinkTextSources
    {
        private readonly List<HyperlinkTextSource> _sources;

        public HyperlinkTextSources(List<HyperlinkTextSource> sources) : base(sources)
        {
            _sources = sources;
        }

        public ID.HyperlinkTextSource Add(ID.Text Source)
        {
            var source = new HyperlinkTextSource((Text)Source) { Name = "Hyperlink " + (_sources.Count + 1) };
            _sources.Add(source);
            return source;
        }
    }

    public class HyperlinkTextDestination : ID.HyperlinkTextDestination, INamed
    {
        public HyperlinkTextDestination(InsertionPoint point)
        {
            DestinationText = point;
        }

        public string Name { get; set; } = "";
        public string Label { get; set; } = "";
        public InsertionPoint DestinationText { get; }
    }

    public class HyperlinkTextDestinations : Collection<HyperlinkTextDestination>, ID.HyperlinkTextDestinations
    {
        private readonly List<HyperlinkTextDestination> _destinations;

        public HyperlinkTextDestinations(List<HyperlinkTextDestination> destinations) : base(destinations)
        {
            _destinations = destinations;
        }

        public ID.HyperlinkTextDestination Add(ID.Text Destination)
        {
            // Only an insertion point is accepted here, and any other text fails the cast.
            // InDesign Server also takes a range of text as a hyperlink destination.
            var point = (InsertionPoint)Destination;
            var destination = new HyperlinkTextDestination(new InsertionPoint(point.Story, point.Index)) { Name = "Anchor " + (_destinations.Count + 1) };
            _destinations.Add(destination);
            return destination;
        }
    }
}
