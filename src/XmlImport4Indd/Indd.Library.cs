/*
 * Stores the document's first spread either as a named asset in an InDesign library or as a
 * snippet file. Missing arguments fall back to the configured properties. The library is opened or
 * created, any asset with the same name is removed, the page items are stored, and the library is
 * closed in a finally block. The snippet path groups the spread's items first so a single item is
 * exported.
 */
using System;
using InDesignServer;
using NLog;
using System.IO;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        public Library OpenLibrary(string fileName)
        {
            var libraries = Application.Libraries;
            Library library = null;
            // A path with no file creates a new library. For an existing file, an already open
            // library whose FullName matches exactly is reused; otherwise the file is opened.
            if (!File.Exists(fileName))
            {
                library = libraries.Add(fileName);
            }
            else
            {
                for (int i = 1; i <= libraries.Count; i++)
                {
                    if (libraries[i].FullName.Equals(fileName))
                    {
                        library = libraries[i];
                    }
                }
                if (library == null)
                {
                    library = Application.Open(fileName, idOpenOptions.idDefault);
                }
            }
            return library;
        }

        public void CloseLibrary(Library library)
        {
            library.Close();
            Log.Info("Library " + library.Name + " closed");
        }

        public void StoreFirstSpreadToLibrary(string libraryFileName = null, string assetName = null, string assetLabel = null)
        {
            // When neither the argument nor LibraryFileName is set, nothing is stored and no
            // message is logged.
            if (string.IsNullOrEmpty(libraryFileName)) { libraryFileName = LibraryFileName; if (string.IsNullOrEmpty(libraryFileName)) { return; } }
            if (string.IsNullOrEmpty(assetName)) { assetName = AssetName; }
            if (string.IsNullOrEmpty(assetLabel)) { assetLabel = AssetLabel; }
            var library = OpenLibrary(libraryFileName);

            try
            {
                ItemToLibrary(
                    library,
                    Document.Spreads[1].PageItems,
                    assetName,
                    assetLabel);
            }
            finally
            {
                // The library is closed even when storing throws.
                CloseLibrary(library);
            }
        }

        public Asset ItemToLibrary(Library library, object item, string assetName, string assetLabel)
        {
            var assets = library.Assets;
            Asset asset = null;
            // Iterating backwards keeps indices valid while deleting, so every asset with that
            // name is removed and the new store replaces them.
            for (int i = assets.Count; i >= 1; i--)
            {
                if (assets[i].Name.Equals(assetName)) { assets[i].Delete(); }
            }
            asset = library.Store(item);
            asset.Name = assetName;
            asset.Label = assetLabel;

            return asset;
        }

        public void StoreFirstSpreadToSnippet(string snippetFileName = null)
        {
            if (string.IsNullOrEmpty(snippetFileName)) { snippetFileName = SnippetFileName; if (string.IsNullOrEmpty(snippetFileName)) { Log.Info("There is no snippet file name"); return; } }
            dynamic items = Document.Spreads[1].PageItems;
            if (items.Count == 0) { Log.Info("There is no item on the first spread"); return; }
            // Several items are grouped so the snippet holds one item. The group is named after
            // the file without its extension, so "out/article.idms" gives "article".
            dynamic group = (items.Count > 1)
                ? Document.Groups.Add(items)
                : items[1];
            var fileName = Path.GetFileNameWithoutExtension(snippetFileName);
            group.Name = fileName;

            ItemToSnippet(group, snippetFileName);
        }
    }
}
