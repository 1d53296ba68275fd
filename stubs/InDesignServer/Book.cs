/*
 * STAND-IN for InDesign Server (see Server.cs): books, tables of contents and libraries.
 * A book file is <book><content file="full path"/>...</book>; a library file is
 * <library><asset name="" label=""> a document (Files.cs) holding the stored items </asset></library>.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ID = InDesignServer;

namespace InDesignServerStandIn
{
    public class BookContent : ID.BookContent
    {
        public string FullName { get; internal set; }
    }

    public class BookContents : Collection<BookContent>, ID.BookContents
    {
        private readonly List<BookContent> _contents;

        public BookContents(List<BookContent> contents) : base(contents)
        {
            _contents = contents;
        }

        /// <summary>Adds a document at a position (-1: at the end).</summary>
        public ID.BookContent Add(string FullName, int At = -1)
        {
            var content = new BookContent { FullName = Path.GetFullPath(FullName) };
            _contents.Insert(At < 0 || At > _contents.Count ? _contents.Count : At, content);
            return content;
        }
    }

    public class Book : ID.Book
    {
        private readonly Application _application;
        internal readonly List<BookContent> Contents;

        public Book(Application application, string fullName, XElement root = null)
        {
            _application = application;
            FullName = fullName;
            Contents = root?.Elements("content").Select(c => new BookContent { FullName = (string)c.Attribute("file") }).ToList() ?? new List<BookContent>();
        }

        public string FullName { get; private set; }
        public ID.BookContents BookContents => new BookContents(Contents);

        /// <summary>Closes the book, saving its list of documents when asked.</summary>
        public void Close(ID.idSaveOptions Saving, object SavingIn = null, object Version = null, bool ForceSave = false)
        {
            if (Saving == ID.idSaveOptions.idYes)
            {
                if (SavingIn is string name && name.Length > 0)
                    FullName = Path.GetFullPath(name);
                new XElement("book", Contents.Select(c => new XElement("content", new XAttribute("file", c.FullName)))).Save(FullName);
            }
            _application.OpenBooks.Remove(this);
        }
    }

    public class Books : Collection<Book>, ID.Books
    {
        private readonly Application _application;

        public Books(Application application) : base(application.OpenBooks)
        {
            _application = application;
        }

        public ID.Book Add(string FullName)
        {
            var book = new Book(_application, Path.GetFullPath(FullName));
            _application.OpenBooks.Add(book);
            return book;
        }
    }

    /// <summary>A table-of-contents style: the paragraph styles whose paragraphs it lists.</summary>
    public class TOCStyle : ID.TOCStyle, INamed
    {
        public TOCStyle(string name, IEnumerable<string> styles)
        {
            Name = name;
            Styles = styles.ToList();
        }

        public string Name { get; set; }
        internal List<string> Styles;
    }

    public class TOCStyles : Collection<TOCStyle>, ID.TOCStyles
    {
        public TOCStyles(List<TOCStyle> styles) : base(styles)
        {
        }
    }

    internal static class Toc
    {
        /// <summary>Lists, in book order (or the document's alone), the paragraphs whose style the TOC
        /// style names, with their page numbers, in the TOC story (replaced) or a new frame at the point.</summary>
        public static ID.Objects Create(Document document, TOCStyle style, bool replacing, Book book, object placePoint)
        {
            var lines = new List<string>();
            var documents = book == null ? new List<string> { document.FullName } : book.Contents.Select(c => c.FullName).ToList();
            foreach (var fileName in documents)
            {
                var source = fileName == document.FullName ? document : Files.ReadDocument(document.Application, XElement.Load(fileName));
                foreach (var story in source.StoryList.Where(s => s.StoryType != ID.idStoryTypes.idTocStory))
                {
                    var frames = story.Layout();
                    var paragraphs = story.ParagraphList();
                    for (int i = 0; i < paragraphs.Count; i++)
                        if (style.Styles.Contains(paragraphs[i].Style) && paragraphs[i].Contents.Length > 0)
                            lines.Add(paragraphs[i].Contents + "\t" + (frames[i] ?? story.Frames.LastOrDefault())?.ParentPage?.Name);
                }
            }
            var toc = replacing ? document.StoryList.FirstOrDefault(s => s.StoryType == ID.idStoryTypes.idTocStory) : null;
            if (toc == null)
            {
                var point = placePoint is System.Collections.IEnumerable ? Geometry.ToDoubles(placePoint) : new double[] { 0, 0 };
                var page = document.PageList.First();
                var frame = new TextFrame(document, page);
                double width = Convert.ToDouble(document.DocumentPreferences.PageWidth) - Convert.ToDouble(page.MarginPreferences.Right) - point[0];
                double height = Convert.ToDouble(document.DocumentPreferences.PageHeight) - Convert.ToDouble(page.MarginPreferences.Bottom) - point[1];
                frame.Bounds = new[] { point[1], point[0], point[1] + height, point[0] + width };
                page.Items.Add(frame);
                toc = frame.Story;
                toc.StoryType = ID.idStoryTypes.idTocStory;
            }
            // Entries here are only the paragraph text, a tab and the page name, joined by
            // returns. InDesign also adds the TOC style's title and formats entries with its entry
            // styles.
            toc.Contents = string.Join("\r", lines);
            return new Objects(new[] { toc });
        }
    }

    public class Asset : ID.Asset, INamed
    {
        internal Library Library;
        internal XElement Content;

        public string Name { get; set; } = "";
        public string Label { get; set; } = "";

        public void Delete() => Library.AssetList.Remove(this);
    }

    public class Assets : Collection<Asset>, ID.Assets
    {
        public Assets(List<Asset> assets) : base(assets)
        {
        }
    }

    public class Library : ID.Library, INamed
    {
        private readonly Application _application;
        internal readonly List<Asset> AssetList = new List<Asset>();

        public Library(Application application, string fullName, XElement root = null)
        {
            _application = application;
            FullName = fullName;
            foreach (var asset in root?.Elements("asset") ?? Enumerable.Empty<XElement>())
                AssetList.Add(new Asset { Library = this, Name = (string)asset.Attribute("name"), Label = (string)asset.Attribute("label"), Content = asset.Elements().First() });
        }

        public string FullName { get; }
        public string Name => Path.GetFileName(FullName);
        public ID.Assets Assets => new Assets(AssetList);

        /// <summary>Stores items (one, or a collection) as a new asset: a document holding their copies.</summary>
        public ID.Asset Store(object Using)
        {
            var items = Using is PageItem single ? new List<PageItem> { single } : ((System.Collections.IEnumerable)Using).Cast<object>().OfType<PageItem>().ToList();
            var holder = new Document(_application);
            var page = holder.AddPage();
            foreach (var item in items)
                item.CopyTo(page);
            var asset = new Asset { Library = this, Content = Files.WriteDocument(holder) };
            AssetList.Add(asset);
            return asset;
        }

        /// <summary>Closes the library, saving its assets.</summary>
        public void Close()
        {
            new XElement("library", AssetList.Select(a => new XElement("asset", new XAttribute("name", a.Name), new XAttribute("label", a.Label ?? ""), a.Content))).Save(FullName);
            _application.OpenLibraries.Remove(this);
        }
    }

    public class Libraries : Collection<Library>, ID.Libraries
    {
        private readonly Application _application;

        public Libraries(Application application) : base(application.OpenLibraries)
        {
            _application = application;
        }

        public ID.Library Add(string FullName)
        {
            var library = new Library(_application, Path.GetFullPath(FullName));
            _application.OpenLibraries.Add(library);
            return library;
        }
    }
}
