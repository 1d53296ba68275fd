/*
 * STAND-IN for Adobe InDesign Server, which cannot run here. It is not the server: it is a plain
 * in-process object model that implements the library's interop interfaces (src/InDesignServer) and
 * the members the library reaches through `dynamic`, so that the library's own code runs unchanged.
 * Documents, books, libraries and snippets are its own plain XML (see Files.cs); exports are drawn
 * by a minimal renderer (see Render.cs). Server.Start registers the application under a
 * configuration name, as the real server registers its COM moniker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ID = InDesignServer;

namespace InDesignServerStandIn
{
    /// <summary>
    /// Stands in for the server's application object model. Start creates an Application and stores
    /// it as AppDomain data under the configuration name, and Stop clears that slot. Each
    /// collection is a view over one of the Application's lists, indexed from 1 by number or by a
    /// named item's Name; a missing item throws the COMException built by NotFound. Open parses the
    /// file as XML and picks a book, a library or a document by the root element's name.
    /// </summary>
    public static class Server
    {
        /// <summary>Starts the stand-in server and registers it under the configuration name.</summary>
        public static Application Start(string configuration)
        {
            var application = new Application();
            AppDomain.CurrentDomain.SetData(configuration, application);
            return application;
        }

        /// <summary>Unregisters the configuration: binding to it fails again.</summary>
        public static void Stop(string configuration)
        {
            AppDomain.CurrentDomain.SetData(configuration, null);
        }

        /// <summary>The error the server answers when an object or a name is not found.</summary>
        internal static COMException NotFound(string what)
        {
            return new COMException("Object not found: " + what, unchecked((int)0x80020006));
        }
    }

    /// <summary>A name that collections can be indexed by.</summary>
    public interface INamed
    {
        string Name { get; }
    }

    /// <summary>COM's collections: 1-based, indexed by number or name, a live view on the owner's list.</summary>
    public class Collection<T> : IEnumerable where T : class
    {
        protected readonly Func<IList<T>> Items;

        public Collection(Func<IList<T>> items)
        {
            Items = items;
        }

        public Collection(IList<T> items) : this(() => items)
        {
        }

        public int Count => Items().Count;

        public dynamic this[object index]
        {
            get
            {
                var items = Items();
                if (index is string name)
                    return items.FirstOrDefault(i => i is INamed n && n.Name == name) ?? throw Server.NotFound(name);
                int number = Convert.ToInt32(index);
                if (number < 1 || number > items.Count)
                    throw Server.NotFound(typeof(T).Name + " " + number);
                return items[number - 1];
            }
        }

        public dynamic FirstItem() => this[1];

        public dynamic LastItem() => this[Count];

        public IEnumerator GetEnumerator() => Items().ToList().GetEnumerator();
    }

    public class Objects : Collection<object>, ID.Objects
    {
        public Objects(IEnumerable items) : base(items.Cast<object>().ToList())
        {
        }
    }

    public class Application : ID.Application
    {
        public List<Document> OpenDocuments { get; } = new List<Document>();
        internal List<Book> OpenBooks { get; } = new List<Book>();
        internal List<Library> OpenLibraries { get; } = new List<Library>();
        public List<DocumentPreset> Presets { get; } = new List<DocumentPreset>();
        /// <summary>
        /// This stub has a single PDF export preset, named [High Quality Print]. The real server
        /// ships several built-in presets, so asking here for any other built-in name throws
        /// NotFound.
        /// </summary>
        public List<PDFExportPreset> PdfPresets { get; } = new List<PDFExportPreset> { new PDFExportPreset { Name = "[High Quality Print]" } };

        public JPEGExportPreference JPEGExportPreferences { get; } = new JPEGExportPreference();
        ID.JPEGExportPreference ID._Application.JPEGExportPreferences => JPEGExportPreferences;
        public ViewPreference ViewPreferences { get; } = new ViewPreference();
        ID.ViewPreference ID._Application.ViewPreferences => ViewPreferences;
        public ScriptPreference ScriptPreferences { get; } = new ScriptPreference();
        ID.ScriptPreference ID._Application.ScriptPreferences => ScriptPreferences;
        public PDFExportPreference PDFExportPreferences { get; } = new PDFExportPreference();
        ID.PDFExportPreference ID._Application.PDFExportPreferences => PDFExportPreferences;
        public ID.Libraries Libraries => new Libraries(this);
        public ID.DocumentPresets DocumentPresets => new DocumentPresets(this);
        public ID.PDFExportPresets PDFExportPresets => new PDFExportPresets(PdfPresets);
        public ID.Documents Documents => new Documents(this);
        public ID.Books Books => new Books(this);

        /// <summary>Opens a document, book or library file (the stand-in's XML, whatever the extension).</summary>
        public dynamic Open(object From, ID.idOpenOptions OpenOption = ID.idOpenOptions.idDefault)
        {
            string fileName = System.IO.Path.GetFullPath((string)From);
            var root = System.Xml.Linq.XElement.Load(fileName);
            switch (root.Name.LocalName)
            {
                case "book":
                    var book = new Book(this, fileName, root);
                    OpenBooks.Add(book);
                    return book;
                case "library":
                    var library = new Library(this, fileName, root);
                    OpenLibraries.Add(library);
                    return library;
                default:
                    var document = Files.ReadDocument(this, root);
                    if (OpenOption != ID.idOpenOptions.idOpenCopy)
                    {
                        document.FullName = fileName;
                        document.Saved = true;
                    }
                    OpenDocuments.Add(document);
                    return document;
            }
        }

        public void Quit(ID.idSaveOptions Saving = ID.idSaveOptions.idNo)
        {
            foreach (var document in OpenDocuments.ToList())
                document.Close(Saving);
        }
    }

    public class Documents : Collection<Document>, ID.Documents
    {
        private readonly Application _application;

        public Documents(Application application) : base(application.OpenDocuments)
        {
            _application = application;
        }

        /// <summary>A new document of one page, sized by the preset (a preset or its name).</summary>
        public ID.Document Add(object DocumentPreset = null)
        {
            var preset = DocumentPreset as DocumentPreset
                ?? _application.Presets.FirstOrDefault(p => DocumentPreset is string name && p.Name == name);
            var document = new Document(_application);
            if (preset != null)
            {
                document.DocumentPreferences.PageWidth = preset.PageWidth;
                document.DocumentPreferences.PageHeight = preset.PageHeight;
                document.MarginPreferences.Top = preset.Top;
                document.MarginPreferences.Left = preset.Left;
                document.MarginPreferences.Bottom = preset.Bottom;
                document.MarginPreferences.Right = preset.Right;
                document.MarginPreferences.ColumnCount = preset.ColumnCount;
            }
            document.AddPage();
            _application.OpenDocuments.Add(document);
            return document;
        }
    }

    public class DocumentPreset : ID.DocumentPreset, INamed
    {
        internal Application Application;
        public string Name { get; set; }
        public dynamic PageHeight { get; set; } = 792d;
        public dynamic PageWidth { get; set; } = 612d;
        public ID.idPageOrientation PageOrientation { get; set; }
        public int ColumnCount { get; set; } = 1;
        public dynamic ColumnGutter { get; set; } = 12d;
        public dynamic Top { get; set; } = 36d;
        public dynamic Bottom { get; set; } = 36d;
        public dynamic Left { get; set; } = 36d;
        public dynamic Right { get; set; } = 36d;
        public dynamic DocumentBleedInsideOrLeftOffset { get; set; } = 0d;
        public dynamic DocumentBleedTopOffset { get; set; } = 0d;
        public dynamic DocumentBleedOutsideOrRightOffset { get; set; } = 0d;
        public dynamic DocumentBleedBottomOffset { get; set; } = 0d;
        public dynamic SlugInsideOrLeftOffset { get; set; } = 0d;
        public dynamic SlugTopOffset { get; set; } = 0d;
        public dynamic SlugRightOrOutsideOffset { get; set; } = 0d;
        public dynamic SlugBottomOffset { get; set; } = 0d;

        public void Delete() => Application.Presets.Remove(this);
    }

    public class DocumentPresets : Collection<DocumentPreset>, ID.DocumentPresets
    {
        private readonly Application _application;

        public DocumentPresets(Application application) : base(application.Presets)
        {
            _application = application;
        }

        public ID.DocumentPreset Add()
        {
            var preset = new DocumentPreset { Application = _application, Name = "Preset " + (_application.Presets.Count + 1) };
            _application.Presets.Add(preset);
            return preset;
        }
    }

    public class PDFExportPreset : ID.PDFExportPreset, INamed
    {
        public string Name { get; set; }
    }

    public class PDFExportPresets : Collection<PDFExportPreset>, ID.PDFExportPresets
    {
        public PDFExportPresets(List<PDFExportPreset> presets) : base(presets)
        {
        }
    }

    public class JPEGExportPreference : ID.JPEGExportPreference
    {
        public bool ExportingSpread { get; set; }
        public ID.idJPEGOptionsQuality JPEGQuality { get; set; } = ID.idJPEGOptionsQuality.idHigh;
        public string PageString { get; set; } = "";
        public ID.idJPEGOptionsFormat JPEGRenderingStyle { get; set; } = ID.idJPEGOptionsFormat.idBaselineEncoding;
        public ID.idExportRangeOrAllPages JPEGExportRange { get; set; } = ID.idExportRangeOrAllPages.idExportAll;
        public ID.idJpegColorSpaceEnum JpegColorSpace { get; set; } = ID.idJpegColorSpaceEnum.idRGB;
        public double ExportResolution { get; set; } = 72;
    }

    public class PDFExportPreference : ID.PDFExportPreference
    {
        public dynamic PageRange { get; set; } = "";
    }

    public class ViewPreference : ID.ViewPreference
    {
        public ID.idMeasurementUnits HorizontalMeasurementUnits { get; set; } = ID.idMeasurementUnits.idPoints;
        public ID.idMeasurementUnits VerticalMeasurementUnits { get; set; } = ID.idMeasurementUnits.idPoints;
        public ID.idRulerOrigin RulerOrigin { get; set; } = ID.idRulerOrigin.idSpreadOrigin;
    }

    public class ScriptPreference : ID.ScriptPreference
    {
        public dynamic MeasurementUnit { get; set; } = ID.idMeasurementUnits.idPoints;
    }
}
