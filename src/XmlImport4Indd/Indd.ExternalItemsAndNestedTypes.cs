using System;
using System.Collections;
using System.IO;
using System.Linq;
using DAJ_Library;
using InDesignServer;
using NLog;

namespace XmlImport4Indd
{
    /// <summary>
    ///     The Indd class
    /// </summary>
    public partial class Indd : IDisposable
    {
        private class Status
        {
            public Status()
            {
                Used = false;
                Tagged = false;
            }

            public Status(bool tagged, bool used)
            {
                Used = used;
                Tagged = tagged;
            }

            public bool Used { get; set; }
            public bool Tagged { get; set; }
        }

        /// <summary>
        /// The export parameters class
        /// </summary>
        public class Export
        {
            /// <summary>
            /// Gets or sets a value indicating whether export the spread.
            /// </summary>
            /// <value>
            ///   <c>true</c> if export spread; otherwise, <c>false</c>.
            /// </value>
            public bool ExportSpread { get; set; }

            /// <summary>
            /// Gets or sets the type of export of pages
            /// </summary>
            public idExportRangeOrAllPages ExportRange { get; set; }

            /// <summary>
            /// Gets or sets the export resolution.
            /// </summary>
            /// <value>
            /// The export resolution.
            /// </value>
            public double ExportResolution { get; set; }

            /// <summary>
            /// Gets or sets the export quality.
            /// </summary>
            /// <value>
            /// The export quality.
            /// </value>
            public idJPEGOptionsQuality ExportQuality { get; set; }

            /// <summary>
            /// Gets or sets the export colour of the jpeg image
            /// </summary>
            public idJpegColorSpaceEnum ExportColour { get; set; }

            /// <summary>
            /// Gets or sets the format of the export
            /// </summary>
            public idJPEGOptionsFormat ExportFormat { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="Export"/> class.
            /// </summary>
            public Export()
            {
                ExportSpread = false;
                ExportRange = idExportRangeOrAllPages.idExportRange;
                ExportResolution = 96;
                ExportQuality = idJPEGOptionsQuality.idMedium;
                ExportColour = idJpegColorSpaceEnum.idRGB;
                ExportFormat = idJPEGOptionsFormat.idProgressiveEncoding;
            }
        }

        /// <summary>
        /// Import external items from another file to insert in the current one.
        /// If a plugin exists, it will call the method Before_ImportExternalIndd in the Plugin.
        /// If the plugin returns false, the items are not duplicated.
        /// If the source file is relative, then it will adapt it
        /// Duplicate the item in another file on a specified page and reposition it in a certain place
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        public void ImportExternalItems(string fileName, int? pageNumber = null, double? left = null,
            double? top = null)
        {
            // relative path transformation into absolute path
            if (Convert.ToBoolean(Win32.PathIsRelative(fileName)))
            {
                fileName = Path.Combine(RelativePath, fileName);
            }

            var source = LoadDocument(fileName, false);

            try
            {
                Page myPage = source.Pages[1];
                dynamic pageItems = myPage.PageItems;

                dynamic myGroup = null;
                if ( pageItems.Count > 1)
                {
                    myGroup = source.Groups.Add(pageItems);
                }
                else
                {
                    myGroup = pageItems[1];
                }
                bool returnPlugin = true;
                if (PlugIn != null)
                {
                    try
                    {
                        returnPlugin = PlugIn.Before_ImportExternalIndd(source);
                    }
                    catch (NotImplementedException ex)
                    {
                        Log.ErrorException("The method Before_ImportExternalItems is not implemented", ex);
                    }
                    catch (Exception ex)
                    {
                        Log.ErrorException("Error in plugin for the method Before_ImportExternalItems", ex);
                        returnPlugin = false;
                        throw;
                    }
                }
                dynamic myObject = null;

                if (returnPlugin)
                {
                    myObject = myGroup.Duplicate(Document.Pages[pageNumber.HasValue ? Convert.ToInt32(pageNumber) : 1]);

                    if(left != null && top != null)
                    {
                        myObject.Move(new double[2] { Convert.ToDouble(left), Convert.ToDouble(top) });
                    }
                    else if (left != null || top != null)
                    { 
                        dynamic bounds = myObject.GeometricBounds;

                        if (left != null)
                        {
                            myObject.Move(new double[2] { Convert.ToDouble(left), bounds[0] });
                        }
                        else
                        {
                            myObject.Move(new double[2] { bounds[1], Convert.ToDouble(top) });
                        }
                    }
                }
                if (PlugIn != null)
                {
                    try
                    {
                        PlugIn.After_ImportExternalItems(myObject);
                    }
                    catch (NotImplementedException ex)
                    {
                        Log.ErrorException("The method After_ImportExternalItems is not implemented", ex);
                    }
                    catch (Exception ex)
                    {
                        Log.ErrorException("Error in plugin for the method After_ImportExternalItems", ex);
                        throw;
                    }
                }
            }
            finally
            {
                // CLOSE THE SOURCE
                CloseDocument(source, false);
            }
        }

        /// <summary>
        /// Imports the style from referent.
        /// Take all the styles from a document and import them into the current one
        /// </summary>
        /// <param name="referentDocumentName">The referent document.</param>
        /// <param name="importExistingStyles">If true, redefine existing style, else ignore existing styles</param>
        public bool ImportStyleFromReferent(string referentDocumentName, bool importExistingStyles = true)
        {
            try
            {
                if (!File.Exists(referentDocumentName))
                {
                    Log.Error(string.Format("Document {0} does not exists", referentDocumentName));
                    return false;
                }
                if (Document == null)
                {
                    Log.Error("Could not import the styles as the Document is not loaded");
                    return false;
                }
                var importFormats = EnumUtil.GetValues<idImportFormat>();
                foreach (var importFormat in importFormats)
                {
                    if (importExistingStyles)
                    {
                        Document.ImportStyles(importFormat, referentDocumentName,
                            idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);
                    }
                    else
                    {
                        Document.ImportStyles(importFormat, referentDocumentName,
                            idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
                    }
                }

                Document.LoadSwatches(referentDocumentName);
                return true;
            }
            catch (Exception e)
            {
                Log.ErrorException(string.Format("Unable to import the style from the document {0}", referentDocumentName),e);
                return false;
            }
        }

        /// <summary>
        /// The watermark class
        /// </summary>
        public class Watermark
        {
            /// <summary>
            /// Gets or sets the watermark horizontal offset in points
            /// </summary>
            /// <value>
            /// The watermark horizontal offset.
            /// </value>
            public long WatermarkHorizontalOffset { get; set; }

            /// <summary>
            /// Gets or sets the watermark horizontal alignement
            /// </summary>
            /// <value>
            /// The watermark horizontal alignement.
            /// </value>
            public idWatermarkHorizontalPositionEnum WatermarkHorizontalPosition { get; set; }

            /// <summary>
            /// Gets or sets the watermark opacity in percentage.
            /// </summary>
            /// <value>
            /// The watermark opacity.
            /// </value>
            public int WatermarkOpacity { get; set; }

            /// <summary>
            /// Gets or sets the watermark rotation in degree.
            /// </summary>
            /// <value>
            /// The watermark rotation.
            /// </value>
            public int WatermarkRotation { get; set; }

            /// <summary>
            /// Gets or sets the watermark text.
            /// </summary>
            /// <value>
            /// The watermark text.
            /// </value>
            public string WatermarkText { get; set; }

            /// <summary>
            /// Gets or sets the watermark vertical offset in pt.
            /// </summary>
            /// <value>
            /// The watermark vertical offset.
            /// </value>
            public long WatermarkVerticalOffset { get; set; }

            /// <summary>
            /// Gets or sets the watermark vertical alignement
            /// </summary>
            /// <value>
            /// The watermark vertical alignement.
            /// </value>
            public idWatermarkVerticalPositionEnum WatermarkVerticalPosition { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether the watermark is visible.
            /// </summary>
            /// <value>
            ///   <c>true</c> if watermark visibility; otherwise, <c>false</c>.
            /// </value>
            public bool WatermarkVisibility { get; set; }
        }

        /// <summary>
        /// Internal use for processing magnet
        /// </summary>
        private class Magnet
        {
            public Hashtable MagnetPos { get; set; }

            public string Kind { get; set; }

            // Thanks to InDesign Bug, we have to go through a GB to reposition after magnetic move
            public object[] OriginalGB { get; set; }

            public ArrayList ContainingItem { get; set; }

            public Magnet()
            {
                MagnetPos = new Hashtable();
                ContainingItem = new ArrayList();
            }
        }
    }
}
