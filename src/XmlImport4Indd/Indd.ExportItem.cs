/*
 * Exports a document, a single page or any other page item to PDF, JPEG or both. Documents and
 * pages are exported in place, with the watermark applied for the duration of the export. Any
 * other item is duplicated into a temporary document whose page is the item's size plus a 10-point
 * border, with a baseline grid shifted to keep the item's grid phase. That document and the preset
 * it was built from are removed afterwards, and the export range setting is restored.
 */
using System;
using System.Reflection;
using NLog;
using InDesignServer;
namespace XmlImport4Indd
{
    /// <summary>
    /// Classe de gestion de l'interfaçage avec InDesign Serveur
    /// </summary>
    public partial class Indd : IDisposable
    {
        /// <summary>
        /// Exporte un objet (InDesignServer.Document, InDesignServer.Page) donnée au format PDF ou JPEG (signature pour rétro compatibilité)
        /// </summary>
        /// <param name="item">Objet à exporter pouvant être un document, une page ou un autre élément de mise en page</param>
        /// <param name="fileName">Emplacement de l'export</param>
        /// <param name="export">Type d'export (PDF, JPEG)</param>
        /// <param name="preset">Nom du preset à utiliser pour l'export PDF (non obligatoire : sera pris dans les paramètres d'export pdf sinon)</param>
        public void ExportItem(dynamic item, string fileName, idExport export = idExport.idBoth, string preset = null)
        {
            try
            {
                // An empty preset name falls back to PdfPresetName, which also names the temporary
                // document preset below.
                if (string.IsNullOrEmpty(preset))
                {
                    preset = PdfPresetName;
                }
                if (item is Document)
                {
                    // The watermark is set on the instance's Document, and the finally removes it
                    // even if an export throws.
                    SetWatermark(Document, _watermark);
                    try
                    {
                        // Each flag is tested separately, so idBoth yields both a PDF and a JPEG.
                        if ((idExport.idPDF & export) == idExport.idPDF)
                            ExportItemToPdf(item, fileName, preset);
                        if ((idExport.idJPEG & export) == idExport.idJPEG)
                            ExportItemToJpg(item, fileName);
                    }
                    finally
                    {
                        UnsetWatermark(Document);
                    }
                    return;
                }
                if (item is Page)
                {
                    SetWatermark(Document, _watermark);
                    try
                    {
                        // A page's parent is its spread, and the spread's parent is the document.
                        // The page name then limits the export to that page.
                        Document parentdoc = item.Parent.Parent;
                        if ((idExport.idPDF & export) == idExport.idPDF)
                            ExportItemToPdf(parentdoc, fileName, preset, item.Name);
                        if ((idExport.idJPEG & export) == idExport.idJPEG)
                            ExportItemToJpg(parentdoc, fileName, item.Name);
                    }
                    finally
                    {
                        UnsetWatermark(Document);
                    }
                    return;
                }
                dynamic bounds = item.GeometricBounds;
                double itemWidth = bounds[3] - bounds[1];
                double itemHeight = bounds[2] - bounds[0];
                // This is the free space, in points, added on each side of the item on the
                // temporary page.
                double pagebleed = 10.0;
                DocumentPreset preset_doc = null;
                try
                {
                    preset_doc = Application.DocumentPresets[preset];
                }
                catch
                {
                    Log.Info(String.Format("Preset {0} not found", preset));
                }
                // Any preset with the export preset's name is deleted and rebuilt with zero
                // margins, bleed and slug, so Documents.Add gets a page sized to the item.
                if (preset_doc != null)
                    preset_doc.Delete();

                preset_doc = Application.DocumentPresets.Add();

                preset_doc.ColumnCount = 1;
                preset_doc.Name = preset;
                preset_doc.ColumnGutter = 0;
                preset_doc.DocumentBleedBottomOffset = 0;
                preset_doc.DocumentBleedInsideOrLeftOffset = 0;
                preset_doc.DocumentBleedOutsideOrRightOffset = 0;
                preset_doc.DocumentBleedTopOffset = 0;
                preset_doc.Left = 0;
                // Orientation follows the item's shape, and a square item gets landscape.
                if (itemHeight > itemWidth)
                    preset_doc.PageOrientation = idPageOrientation.idPortrait;
                else
                    preset_doc.PageOrientation = idPageOrientation.idLandscape;
                preset_doc.Right = 0;
                preset_doc.SlugBottomOffset = 0;
                preset_doc.SlugInsideOrLeftOffset = 0;
                preset_doc.SlugRightOrOutsideOffset = 0;
                preset_doc.SlugTopOffset = 0;
                preset_doc.Top = 0;
                preset_doc.Bottom = 0;

                // Page size is the item plus the border on both sides, so an item of 100 by 50
                // gives a 120 by 70 page.
                preset_doc.PageHeight = itemHeight + pagebleed * 2;
                preset_doc.PageWidth = itemWidth + pagebleed * 2;

                Document document = Application.Documents.Add(preset);
                // The current range is saved because it is forced to all pages below and must be
                // restored in the finally.
                var exportRange = this.ExportParameter.ExportRange;
                try
                {
                    MarginPreference preferencesMargins = document.MarginPreferences;
                    preferencesMargins.Left = 0;
                    preferencesMargins.Right = 0;
                    preferencesMargins.Top = 0;
                    preferencesMargins.Bottom = 0;
                    preferencesMargins.ColumnCount = 1;

                    double baselineDiv = (double)Document.GridPreferences.BaselineDivision;
                    // The new grid is shifted so the item keeps its offset from the nearest
                    // baseline. With a division of 12, a start of 36 and an item top of 100, (100
                    // - 36) % 12 = 4, so the grid starts at 10 - 4 = 6. The moved item top, at 10,
                    // again sits 4 past a line. An item above the original grid start gives a
                    // negative remainder and a grid start beyond the border.
                    double baselineStart = (double)(pagebleed - (bounds[0] - Document.GridPreferences.BaselineStart) % baselineDiv);
                    document.GridPreferences.BaselineDivision = baselineDiv;
                    document.GridPreferences.BaselineStart = baselineStart;

                    // The item is copied onto the temporary page, and its top-left corner is moved
                    // to the border offset.
                    var page = item.Duplicate(document.Pages[1]);
                    page.Move(new double[2] { pagebleed, pagebleed });

                    // Here the watermark goes on the temporary document, not on the source.
                    SetWatermark(document, _watermark);
                    this.ExportParameter.ExportRange = idExportRangeOrAllPages.idExportAll;
                    if ((idExport.idPDF & export) == idExport.idPDF)
                        this.ExportItemToPdf(document, fileName, preset, null);
                    if ((idExport.idJPEG & export) == idExport.idJPEG)
                        this.ExportItemToJpg(document, fileName);
                }
                finally
                {
                    // Cleanup restores the range, closes the temporary document without saving and
                    // deletes the preset, even after a failed export.
                    this.ExportParameter.ExportRange = exportRange;

                    document.Close(idSaveOptions.idNo, Type.Missing, Type.Missing, false);

                    preset_doc.Delete();
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException("Error while exporting the item", ex);
                // Errors are logged and then rethrown, so the caller sees the failure.
                throw;
            }
        }
    }
}
