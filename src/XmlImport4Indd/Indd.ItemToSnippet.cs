/*
 * Exports an item as an InDesign snippet, first creating the target directory if needed. Images
 * are relinked into that directory unless the item's label carries the document tag and
 * deserializes to ArticleType "res".
 */
using System;
using InDesignServer;
using System.IO;
using DAJ_Library;
using NLog;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        #region ItemToSnippet

        public void ItemToSnippet(dynamic item,string fileName )
        {
                        
            var dir = Path.GetDirectoryName(fileName) ;
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            
            EmbededInformation embed;

            // Unlabelled or foreign-labelled items are always relinked. Labels written by
            // ImportTextDatas use ArticleType "art", so those are relinked as well.
            if (!item.Label.StartsWith(MelodyDocumentTag))
            {
                RelinkImage( item, dir);
            }
            else
            {
                embed = JsonHelper.JsonDeserialize<EmbededInformation>(item.Label.Substring(MelodyDocumentTag.Length));
                if (!embed.ArticleType.Equals("res"))
                RelinkImage(item, dir);
            }
            try
            {
                item.Export(InDesignServer.idExportFormat.idInDesignSnippet, fileName, ForceSave: true);
                Log.Info("Snippet " + fileName + " saved");
            }
            catch {
                Log.Error("Unable to export the Snippet");
                // After the failure is logged, the original exception is rethrown to the caller.
                throw;
            }
        }

        #endregion

    }
}
