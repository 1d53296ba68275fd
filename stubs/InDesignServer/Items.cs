/*
 * STAND-IN for InDesign Server (see Server.cs): page items (text frames, rectangles, ovals,
 * polygons, groups) and the pictures placed in them. Bounds are {top, left, bottom, right} in points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ID = InDesignServer;

namespace InDesignServerStandIn
{
    internal static class Geometry
    {
        public static double[] ToDoubles(object value)
        {
            return ((IEnumerable)value).Cast<object>().Select(Convert.ToDouble).ToArray();
        }
    }

    public abstract class PageItem : INamed
    {
        internal virtual double[] Bounds { get; set; } = { 0, 0, 0, 0 };
        /// <summary>The master item that this item overrides on its page.</summary>
        internal PageItem Master;
        internal Document Document;

        protected PageItem(Document document, object parent)
        {
            Document = document;
            Parent = parent;
            Id = document.NextId();
        }

        public int Id { get; internal set; }
        public string Name { get; set; } = "";
        public string Label { get; set; } = "";
        public bool Locked { get; set; }
        public dynamic Parent { get; internal set; }
        public dynamic FillColor { get; set; } = "None";
        public dynamic FillTint { get; set; } = -1d;
        public dynamic StrokeColor { get; set; } = "None";
        public dynamic StrokeTint { get; set; } = -1d;
        public dynamic StrokeWeight { get; set; } = 0d;
        public dynamic StrokeType { get; set; } = "Solid";
        public ID.idCornerOptions TopLeftCornerOption { get; set; } = ID.idCornerOptions.idNone;
        public ID.idCornerOptions TopRightCornerOption { get; set; } = ID.idCornerOptions.idNone;
        public ID.idCornerOptions BottomLeftCornerOption { get; set; } = ID.idCornerOptions.idNone;
        public ID.idCornerOptions BottomRightCornerOption { get; set; } = ID.idCornerOptions.idNone;
        public TextWrapPreference TextWrapPreferences { get; private set; } = new TextWrapPreference();
        public AnchoredObjectSetting AnchoredObjectSettings { get; private set; } = new AnchoredObjectSetting();

        /// <summary>The shape the item's path was converted to (none: its own).</summary>
        internal ID.idConvertShapeOptions? Shape;

        public void ConvertShape(ID.idConvertShapeOptions Given)
        {
            Shape = Given;
        }

        public dynamic GeometricBounds
        {
            get => Bounds.Cast<object>().ToArray();
            set => Resize(Geometry.ToDoubles(value));
        }

        /// <summary>The page the item stands on, through its parents.</summary>
        public Page ParentPage
        {
            get
            {
                object parent = Parent;
                while (parent != null && !(parent is Page))
                    parent = parent is Story story ? story.Frames.FirstOrDefault() : ((dynamic)parent).Parent;
                return (Page)parent;
            }
        }

        public virtual ID.idContentType ContentType => ID.idContentType.idUnassigned;
        public string IDMLComponentName => GetType().Name;

        /// <summary>The tagged element whose content is the item (or a text frame's story).</summary>
        public XMLElement AssociatedXMLElement => Document.XMLRoot.Find(this is TextFrame frame ? frame.Story : this);

        internal virtual IEnumerable<PageItem> Children => Enumerable.Empty<PageItem>();

        internal IEnumerable<PageItem> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in Children)
                foreach (var inner in child.SelfAndDescendants())
                    yield return inner;
        }

        public ID.Objects AllPageItems => new Objects(Children.SelectMany(c => c.SelfAndDescendants()));

        protected virtual void Resize(double[] bounds)
        {
            Bounds = bounds;
        }

        /// <summary>Moves the item to a point {left, top}, or by a distance {x, y}.</summary>
        public void Move(object To = null, object By = null)
        {
            double dx, dy;
            if (To is Page page)
            {
                Detach();
                page.Items.Add(this);
                Parent = page;
                return;
            }
            if (To != null)
            {
                var point = Geometry.ToDoubles(To);
                (dx, dy) = (point[0] - Bounds[1], point[1] - Bounds[0]);
            }
            else
            {
                var distance = Geometry.ToDoubles(By);
                (dx, dy) = (distance[0], distance[1]);
            }
            Translate(dx, dy);
        }

        internal virtual void Translate(double dx, double dy)
        {
            Bounds = new[] { Bounds[0] + dy, Bounds[1] + dx, Bounds[2] + dy, Bounds[3] + dx };
        }

        /// <summary>Copies the item onto a page (of this or another document), at the same place.</summary>
        public dynamic Duplicate(object To = null, object By = null)
        {
            var page = To as Page ?? ParentPage;
            var copy = CopyTo(page);
            if (By != null)
                copy.Move(By: By);
            else if (To != null && !(To is Page))
                copy.Move(To);
            return copy;
        }

        /// <summary>Copies the item onto a page; from another document, the styles its text uses come along.</summary>
        internal PageItem CopyTo(Page page)
        {
            if (page.Document != Document)
                page.Document.BringStyles(this);
            var copy = Clone(page.Document, page);
            page.Items.Add(copy);
            return copy;
        }

        /// <summary>A copy of the item, with new ids, in a document.</summary>
        internal virtual PageItem Clone(Document document, object parent)
        {
            var copy = (PageItem)MemberwiseClone();
            copy.Document = document;
            copy.Parent = parent;
            copy.Id = document.NextId();
            copy.Bounds = (double[])Bounds.Clone();
            copy.TextWrapPreferences = (TextWrapPreference)TextWrapPreferences.Clone();
            copy.AnchoredObjectSettings = (AnchoredObjectSetting)AnchoredObjectSettings.Clone();
            return copy;
        }

        internal void Detach()
        {
            if (Parent is Page page)
                page.Items.Remove(this);
            else if (Parent is Group group)
                group.Items.Remove(this);
            else if (Parent is Story story)
                story.Anchored.Remove(this);
            else if (Parent is GraphicFrame frame && frame.Graphic == this)
                frame.Graphic = null;
        }

        public virtual void Delete()
        {
            Detach();
        }

        /// <summary>Overrides a master item onto a page: a copy of it stands on the page. An item
        /// already overridden there is refused.</summary>
        public dynamic Override(object DestinationPage)
        {
            var page = (Page)DestinationPage;
            if (page.Items.Any(i => i.Master == this))
                throw new System.Runtime.InteropServices.COMException("The master item is already overridden on the page", unchecked((int)0x80004005));
            var copy = CopyTo(page);
            copy.Master = this;
            return copy;
        }

        public dynamic Export(ID.idExportFormat Format, object To, bool ShowingOptions = false, object Using = null, string VersionComments = "", bool ForceSave = false)
        {
            Render.Export(this, Format, (string)To, Using);
            return null;
        }
    }

    public class TextWrapPreference : ICloneable
    {
        public bool Inverse { get; set; }
        public ID.idTextWrapModes TextWrapMode { get; set; } = ID.idTextWrapModes.idNone;
        public dynamic TextWrapOffset { get; set; } = new object[] { 0d, 0d, 0d, 0d };
        public ID.idTextWrapSideOptions TextWrapSide { get; set; } = ID.idTextWrapSideOptions.idBothSides;

        public object Clone() => MemberwiseClone();
    }

    public class AnchoredObjectSetting : ICloneable
    {
        public ID.idAnchorPosition AnchoredPosition { get; set; } = ID.idAnchorPosition.idInlinePosition;
        public ID.idAnchorPoint AnchorPoint { get; set; } = ID.idAnchorPoint.idTopLeftAnchor;
        public ID.idAnchoredRelativeTo HorizontalReferencePoint { get; set; } = ID.idAnchoredRelativeTo.idTextFrame;
        public ID.idVerticallyRelativeTo VerticalReferencePoint { get; set; } = ID.idVerticallyRelativeTo.idLineBaseline;
        public double AnchorXoffset { get; set; }
        public double AnchorYoffset { get; set; }

        public object Clone() => MemberwiseClone();
    }

    /// <summary>A frame that may hold a picture (rectangle, oval, polygon).</summary>
    public abstract class GraphicFrame : PageItem
    {
        internal Image Graphic;

        protected GraphicFrame(Document document, object parent) : base(document, parent)
        {
        }

        public override ID.idContentType ContentType => Graphic != null ? ID.idContentType.idGraphicType : ID.idContentType.idUnassigned;
        public ID.Graphics Graphics => new Graphics(Graphic);
        public ID.Objects AllGraphics => new Objects(Graphic == null ? new object[0] : new object[] { Graphic });

        /// <summary>Places a picture or a PDF in the frame.</summary>
        public ID.Objects Place(object FileName, bool ShowingOptions = false, object WithProperties = null)
        {
            Graphic = Image.Read(this, (string)FileName);
            return new Objects(new[] { Graphic });
        }

        /// <summary>The stand-in keeps no frame fitting options: there are none to clear.</summary>
        public void ClearFrameFittingOptions()
        {
        }

        /// <summary>Fits the picture to the frame, or the frame to the picture.</summary>
        public void Fit(ID.idFitOptions Given)
        {
            if (Graphic == null)
                return;
            var frame = Bounds;
            var picture = Graphic.Bounds;
            double frameWidth = frame[3] - frame[1], frameHeight = frame[2] - frame[0];
            double width = picture[3] - picture[1], height = picture[2] - picture[0];
            switch (Given)
            {
                case ID.idFitOptions.idFrameToContent:
                    Bounds = new[] { frame[0], frame[1], frame[0] + height, frame[1] + width };
                    Graphic.Bounds = (double[])Bounds.Clone();
                    break;
                case ID.idFitOptions.idContentToFrame:
                    Graphic.Bounds = (double[])frame.Clone();
                    break;
                case ID.idFitOptions.idProportionally:
                case ID.idFitOptions.idFillProportionally:
                    double scale = Given == ID.idFitOptions.idProportionally
                        ? Math.Min(frameWidth / width, frameHeight / height)
                        : Math.Max(frameWidth / width, frameHeight / height);
                    Graphic.Bounds = new[] { frame[0], frame[1], frame[0] + height * scale, frame[1] + width * scale };
                    break;
                case ID.idFitOptions.idCenterContent:
                    double top = frame[0] + (frameHeight - height) / 2, left = frame[1] + (frameWidth - width) / 2;
                    Graphic.Bounds = new[] { top, left, top + height, left + width };
                    break;
            }
        }

        internal override void Translate(double dx, double dy)
        {
            base.Translate(dx, dy);
            Graphic?.Translate(dx, dy);
        }

        internal override PageItem Clone(Document document, object parent)
        {
            var copy = (GraphicFrame)base.Clone(document, parent);
            copy.Graphic = (Image)Graphic?.Clone(document, copy);
            return copy;
        }
    }

    public class Rectangle : GraphicFrame, ID.Rectangle
    {
        public Rectangle(Document document, object parent) : base(document, parent)
        {
        }
    }

    public class Oval : GraphicFrame, ID.Oval
    {
        public Oval(Document document, object parent) : base(document, parent)
        {
        }
    }

    public class Polygon : GraphicFrame, ID.Polygon
    {
        public Polygon(Document document, object parent) : base(document, parent)
        {
        }
    }

    /// <summary>A placed picture or PDF page: its file, its size in points and its resolution.</summary>
    public class Image : PageItem, ID.Image
    {
        internal string FilePath;
        internal double Resolution = 72;

        public Image(Document document, object parent) : base(document, parent)
        {
        }

        public override ID.idContentType ContentType => ID.idContentType.idGraphicType;
        public Link ItemLink => new Link(this);

        /// <summary>Fits the picture and its frame to each other.</summary>
        public void Fit(ID.idFitOptions Given) => ((GraphicFrame)Parent).Fit(Given);

        /// <summary>The resolution of the picture at its current scale.</summary>
        public dynamic ActualPpi => new object[] { Resolution, Resolution };

        /// <summary>Reads a picture (size and resolution) or a PDF (first page size), at the frame's top-left.</summary>
        internal static Image Read(PageItem frame, string fileName)
        {
            var image = new Image(frame.Document, frame);
            image.FilePath = System.IO.Path.GetFullPath(fileName);
            double width, height;
            if (fileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                (width, height) = Render.PdfPageSize(fileName);
            else
            {
                using var picture = System.Drawing.Image.FromFile(fileName);
                image.Resolution = picture.HorizontalResolution > 0 ? picture.HorizontalResolution : 72;
                width = picture.Width * 72 / image.Resolution;
                height = picture.Height * 72 / (picture.VerticalResolution > 0 ? picture.VerticalResolution : 72);
            }
            image.Bounds = new[] { frame.Bounds[0], frame.Bounds[1], frame.Bounds[0] + height, frame.Bounds[1] + width };
            return image;
        }
    }

    public class Link : ID.Link
    {
        private readonly Image _image;

        public Link(Image image)
        {
            _image = image;
        }

        public string Name => System.IO.Path.GetFileName(_image.FilePath);
        public dynamic FilePath => _image.FilePath;
    }

    public class Graphics : Collection<Image>, ID.Graphics
    {
        public Graphics(Image image) : base(image == null ? new List<Image>() : new List<Image> { image })
        {
        }
    }

    public class Group : PageItem, ID.Group
    {
        internal List<PageItem> Items = new List<PageItem>();

        public Group(Document document, object parent) : base(document, parent)
        {
        }

        internal override IEnumerable<PageItem> Children => Items;
        public ID.PageItems PageItems => new PageItems(Items);

        protected override void Resize(double[] bounds)
        {
            Translate(bounds[1] - Bounds[1], bounds[0] - Bounds[0]);
        }

        /// <summary>The bounds of the group's items, whenever they move or change.</summary>
        internal override double[] Bounds
        {
            get => Items.Count == 0 ? base.Bounds : new[]
            {
                Items.Min(i => i.Bounds[0]), Items.Min(i => i.Bounds[1]), Items.Max(i => i.Bounds[2]), Items.Max(i => i.Bounds[3])
            };
            set => base.Bounds = value;
        }

        internal override void Translate(double dx, double dy)
        {
            foreach (var item in Items)
                item.Translate(dx, dy);
        }

        internal override PageItem Clone(Document document, object parent)
        {
            var copy = (Group)base.Clone(document, parent);
            copy.Items = new List<PageItem>();
            copy.Items.AddRange(Items.Select(i => i.Clone(document, copy)));
            return copy;
        }

        /// <summary>Puts the group's items back on its parent.</summary>
        public void Ungroup()
        {
            var page = (Page)Parent;
            int index = page.Items.IndexOf(this);
            page.Items.InsertRange(index, Items);
            foreach (var item in Items)
                item.Parent = page;
            page.Items.Remove(this);
        }
    }

    public class Groups : ID.Groups
    {
        private readonly Document _document;

        public Groups(Document document)
        {
            _document = document;
        }

        /// <summary>Groups the items (a collection or an array) where the first one stands. Like the server, it refuses
        /// fewer than two items, or anything in their place that is not a page item.</summary>
        public ID.Group Add(object GroupItems, object Layer = null, ID.idLocationOptions At = ID.idLocationOptions.idUnknown, object Reference = null)
        {
            var items = ((IEnumerable)GroupItems).Cast<object>().Select(i => i as PageItem).ToList();
            if (items.Count < 2 || items.Contains(null))
                throw new System.Runtime.InteropServices.COMException("Invalid value for parameter 'GroupItems'", unchecked((int)0x80070057));
            var parent = items[0].Parent;
            var group = new Group(_document, parent);
            if (parent is Page page)
                page.Items.Insert(page.Items.IndexOf(items[0]), group);
            foreach (var item in items)
            {
                item.Detach();
                item.Parent = group;
                group.Items.Add(item);
            }
            return group;
        }

        public IEnumerator GetEnumerator() => _document.AllPageItems.Cast<object>().OfType<Group>().GetEnumerator();
    }

    public class PageItems : Collection<PageItem>, ID.PageItems
    {
        public PageItems(List<PageItem> items) : base(items)
        {
        }

        public PageItems(Func<IList<PageItem>> items) : base(items)
        {
        }
    }

    public class Rectangles : Collection<PageItem>, ID.Rectangles
    {
        private readonly object _owner;

        /// <summary>The rectangles of a page, or those anchored in a story at an insertion point.</summary>
        public Rectangles(object owner) : base(() => Owned(owner).OfType<Rectangle>().Cast<PageItem>().ToList())
        {
            _owner = owner;
        }

        internal static List<PageItem> Owned(object owner)
        {
            return owner is Page page ? page.Items : ((InsertionPoint)owner).Story.Anchored;
        }

        /// <summary>Adds an item to a page, or anchors it in the text, where it stands as a character.</summary>
        internal static void Add(object owner, PageItem item)
        {
            Owned(owner).Add(item);
            if (owner is InsertionPoint point)
                point.Contents = "\uFFFC";
        }

        public ID.Rectangle Add(object Layer = null, ID.idLocationOptions At = ID.idLocationOptions.idUnknown, object Reference = null)
        {
            var rectangle = _owner is Page page ? new Rectangle(page.Document, page) : new Rectangle(((InsertionPoint)_owner).Story.Document, ((InsertionPoint)_owner).Story);
            Add(_owner, rectangle);
            return rectangle;
        }
    }
}
