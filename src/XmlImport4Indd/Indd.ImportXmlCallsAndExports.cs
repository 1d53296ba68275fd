using System;
using InDesignServer;
using Microsoft.Win32;
using NLog;
using System.IO;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        /// <summary>
        /// Compute the distance between the rectangle ("our" rect) and another rectangle ("other" rect).
        /// If both rectangles overlap, the negative overlapping area is returned.
        /// </summary>
        /// <param name="cx">The X position of our rect</param>
        /// <param name="cy">The Y position of our rect</param>
        /// <param name="cw">The width of our rect</param>
        /// <param name="ch">The height of our rect</param>
        /// <param name="ox">The X position of the other rect</param>
        /// <param name="oy">The Y position of the other rect</param>
        /// <param name="ow">The width of the other rect</param>
        /// <param name="oh">The height of the other rect</param>
        /// <returns></returns>
        /// <remarks>
        /// <a href="http://stackoverflow.com/questions/4978323/how-to-calculate-distance-between-two-rectangles-context-a-game-in-c" />
        /// </remarks>
        private double ComputeRectDistance(double cx, double cy, double cw, double ch, double ox, double oy, double ow, double oh)
        {
            int position;

            if (cx + cw <= ox) // 'our' rect is left of 'other'
            {
                if (cy + ch <= oy) // ..is above)
                    position = 0;
                else if (cy >= oy + oh) // ..is below)
                    position = 6;
                else // .. is behind
                    position = 7;
            }
            else if (cx >= ox + ow) // 'our' rect is right of 'other'
            {
                if (cy + ch <= oy) // .. is above
                    position = 2;
                else if (cy >= oy + oh) // .. is below
                    position = 4;
                else // .. is behind
                    position = 3;
            }
            else // 'our' rect is inbetween 'others' x - coordinates
            {
                if (cy + ch <= oy) // .. is above
                    position = 1;
                else if (cy >= oy + oh) // .. is below
                    position = 5;
                else // .. is behind
                    position = 8;
            }

            double distance;

            switch (position)
            {
                case 0:
                    cx = ox - (cx + cw);
                    cy = oy - (cy + ch);
                    distance = cx + cy;
                    break;

                case 1:
                    distance = oy - (cy + ch);
                    break;

                case 2:
                    cx -= ox + ow;
                    cy = oy - (cy + ch);
                    distance = cx + cy;
                    break;

                case 3:
                    distance = cx - (ox + ow);
                    break;

                case 4:
                    cx -= ox + ow;
                    cy -= oy + oh;
                    distance = cx + cy;
                    break;

                case 5:
                    distance = cy - (oy + oh);
                    break;

                case 6:
                    cx = ox - (cx + cw);
                    cy -= oy + oh;
                    distance = cx + cy;
                    break;

                case 7:
                    distance = ox - (cx + cw);
                    break;

                default:
                    var xLeftMax = cx > ox ? cx : ox;
                    var yTopMax = cy > oy ? cy : oy;
                    var xRightMin = cx + cw < ox + ow ? cx + cw : ox + ow;
                    var yBottomMin = cy + ch < oy + oh ? cy + ch : oy + oh;
                    distance = -(xRightMin - xLeftMax) * (yBottomMin - yTopMax);
                    break;
            }

            return distance;
        }

        /// <summary>
        /// Import the XML file given in <see cref="XmlFileName"/>.
        /// </summary>
        public void ImportXml()
        {
            ImportXml(XmlFileName);
        }

        /// <summary>
        /// Import the XML file given in <see cref="XmlFileName"/> and store the first spread
        /// as asset <paramref name="assetLabel"/> in library <paramref name="libraryFileName"/>.
        /// </summary>
        public void ImportXmlToLibrary(string libraryFileName = null, string assetLabel = null, string assetName = null)
        {
            ImportXml(XmlFileName);
            StoreFirstSpreadToLibrary(libraryFileName, assetName, assetLabel);
        }

        /// <summary>
        /// Import the XML file given in <see cref="XmlFileName"/> and store the first spread to snippet
        /// </summary>
        public void ImportXmlToSnippet(string snippetFileName = null)
        {
            ImportXml(XmlFileName);
            StoreFirstSpreadToSnippet(snippetFileName);
        }

        /// <summary>
        /// Get the content type of the given item
        /// </summary>
        /// <param name="item">The item to consider</param>
        /// <returns>The content type of the item</returns>
        public idContentType GetContentType(dynamic item)
        {
            try
            {
                return (idContentType)item.ContentType;
            }
            catch (Exception)
            {
                Log.Info("Content type not found : return the default");
                return default(idContentType);
            }
        }

        /// <summary>
        /// Retrieve the first TextFrame dynamically searching inside in <paramref name="parentStory"/>
        /// </summary>
        /// <param name="parentStory">The parent story</param>
        /// <returns>The first TextFrame found</returns>
        public TextFrame GetFirstTextFrame(Story parentStory)
        {
            dynamic textContainers;
            TextFrame textFrame;

            try
            {
                textContainers = parentStory.TextContainers;
                if (textContainers.Count > 0)
                {
                    textFrame = textContainers[1];
                }
                else
                {
                    Log.Info("First TextFrame not found: return null");
                    textFrame = null;
                }
            }
            catch
            {
                Log.Info("First TextFrame not found: return null");
                textFrame = null;
            }

            return textFrame;
        }

        /// <summary>
        /// Export the given page to JPG
        /// </summary>
        /// <param name="pageItem">The page to export</param>
        /// <param name="fileName">The target file name</param>
        /// <param name="pageName">The name of the page to export (optional, default: whole spread)</param>
        /// <remarks>
        /// Use parameters in <see cref="XmlImport4Indd.Indd.ExportParameter"/>
        /// </remarks>
        private void ExportItemToJpg(dynamic pageItem, string fileName, string pageName = null)
        {
            var jpegPref = Application.JPEGExportPreferences;

            // Save default settings for reset
            var dfExportingSpread = jpegPref.ExportingSpread;
            var dfJPEGExportRange = jpegPref.JPEGExportRange;
            var dfExportResolution = jpegPref.ExportResolution;
            var dfJPEGQuality = jpegPref.JPEGQuality;
            var dfJpegColorSpace = jpegPref.JpegColorSpace;
            var dfJPEGRenderingStyle = jpegPref.JPEGRenderingStyle;
            var dfPageString = jpegPref.PageString;
            
            jpegPref.ExportingSpread = ExportParameter.ExportSpread;
            jpegPref.JPEGExportRange = ExportParameter.ExportRange;
            jpegPref.ExportResolution = ExportParameter.ExportResolution;
            jpegPref.JPEGQuality = ExportParameter.ExportQuality;
            jpegPref.JpegColorSpace = ExportParameter.ExportColour;
            jpegPref.JPEGRenderingStyle = ExportParameter.ExportFormat;

            if (!String.IsNullOrEmpty(pageName))
                jpegPref.PageString = pageName;

            var fileInfo = new FileInfo(fileName);
            if (String.IsNullOrEmpty(fileInfo.Extension))
                fileName = fileName + ".jpg";

            try
            {
                pageItem.Export(idExportFormat.idJPG, fileName, ForceSave: true);
            }
            catch (Exception ex)
            {
                Log.ErrorException("Unable to export as JPG", ex);
                throw;
            }
            finally
            {
                jpegPref.ExportingSpread = dfExportingSpread;
                jpegPref.JPEGExportRange = dfJPEGExportRange;
                jpegPref.ExportResolution = dfExportResolution;
                jpegPref.JPEGQuality = dfJPEGQuality;
                jpegPref.JpegColorSpace = dfJpegColorSpace;
                jpegPref.JPEGRenderingStyle = dfJPEGRenderingStyle;
                jpegPref.PageString = dfPageString;
            }
        }

        /// <summary>
        /// Export the given item dynamically to PDF
        /// </summary>
        /// <param name="item">The item to export</param>
        /// <param name="fileName">The target file name</param>
        /// <param name="preset">The name of the preset to use (optional)</param>
        /// <param name="pageName">The name of the page to export (optional)</param>
        /// <remarks>
        /// If preset is not given, the PdfPresetName (look at <see cref="XmlImport4Indd.Indd.PdfPresetName"/>) is used
        /// If preset is not found, the first preset is used and if no preset is found at all, do nothing
        /// </remarks>
        private void ExportItemToPdf(dynamic item, string fileName, string preset = null, string pageName = null)
        {
            if (String.IsNullOrEmpty(preset))
                preset = PdfPresetName;

            var presets = Application.PDFExportPresets;
            PDFExportPreset pdfPreset = null;

            if (presets.Count > 0)
            {
                try
                {
                    pdfPreset = presets[preset];
                }
                catch
                {
                    Log.Info(String.Format("Preset {0} not found", preset));
                }
            }

            if (pdfPreset == null)
            {
                try
                {
                    pdfPreset = presets.FirstItem();
                }
                catch (Exception ex)
                {
                    Log.ErrorException("No preset found", ex);
                    return;
                }
            }

            Log.Info(String.Format("Using preset : {0}", pdfPreset.Name));

            var fileInfo = new FileInfo(fileName);
            if (String.IsNullOrEmpty(fileInfo.Extension))
                fileName = fileName + ".pdf";

            var pageRange = Application.PDFExportPreferences.PageRange;
            try
            {
                if (!String.IsNullOrEmpty(pageName))
                    Application.PDFExportPreferences.PageRange = pageName;

                item.Export(idExportFormat.idPDFType, fileName, Using: pdfPreset, ForceSave: true);
            }
            catch (Exception ex)
            {
                Log.ErrorException("Unable to export as PDF", ex);
                throw;
            }
            finally
            {
                Application.PDFExportPreferences.PageRange = pageRange;
            }
        }
    }
}
