/*
 * Runs a whole import from an XML file into the InDesign document. The plugin may replace the file
 * name or veto the load. Otherwise the file is loaded, header values are read, and the document is
 * prepared with a template, styles, watermark and master. The definition section is then imported
 * into the document's first XML element and the article size is recalculated. The plugin's
 * after-hook runs next, followed by PDF and JPEG exports when their file names are set.
 */
using System;
using System.Linq;
using System.Xml;
using InDesignServer;

namespace XmlImport4Indd
{
    public partial class Indd
    {
        private void ImportXml(string fileName)
        {
            bool result = true;

            if (PlugIn != null)
            {
                //execute some code from an external dll (c# only, must implement the interface from XMLImport4Indd)
                try
                {
                    // fileName is passed by ref so the plugin can substitute another file. A false
                    // return skips loading and import, but After_ImportXML still runs with xd
                    // still null, and the export step still runs if a Document exists.
                    result = PlugIn.Before_ImportXML(ref fileName);
                }
                catch (NotImplementedException ex)
                {
                    Log.ErrorException(@"The method Before_ImportXML is not implemented", ex);
                }
                catch (Exception ex)
                {
                    Log.ErrorException(@"Error in plugin for the method Before_ImportXML", ex);
                    result = false;

                    throw ex;
                }
            }

            XmlDocument xd = null;

            if (result)
            {
                //Open xml file
                xd = new XmlDocument {PreserveWhitespace = false};
                try
                {
                    xd.Load(fileName);
                    CheckFilesName(xd);

                    // An empty articleid gives 0, but non-numeric text makes Convert.ToInt32
                    // throw. That exception is caught below and rethrown as a load failure.
                    // ImportTextDatas writes frame labels only when ArticleId is non-zero.
                    XmlNode el = xd.DocumentElement.SelectSingleNode("//header/articleid");
                    if (el != null)
                    {
                        ArticleId = !string.IsNullOrEmpty(el.InnerText)
                                        ? Convert.ToInt32(el.InnerText)
                                        : 0;
                    }
                    else
                    {
                        ArticleId = 0;
                    }
                }
                catch (Exception ex)
                {
                    string msg = "Could not load the xml file";
                    Log.ErrorException(msg, ex);

                    throw new Exception(msg, ex);
                }

                // get the default template if there's no document

                if (Document == null)
                {
                    // A template is loaded only when no document is open yet; everything below
                    // dereferences Document.
                    LoadTemplate(TemplateFileName, true);
                }

                //Import the document's style
                if (!string.IsNullOrEmpty(ReferentFileName))
                {
                    ImportStyleFromReferent(ReferentFileName, true);
                }

                //Watermark

                _watermark = InitWatermark(xd.DocumentElement.SelectSingleNode("//watermarkexport"));

                var masterNameEl = xd.DocumentElement.SelectSingleNode("//header/masterName");
                string masterName = masterNameEl != null ? masterNameEl.InnerText : string.Empty;

                // Page number 0 applies the master to every page. With an empty masterName,
                // ApplyMaster changes nothing.
                ApplyMaster(Document, masterName, 0);

                //import
                var define = xd.DocumentElement.SelectSingleNode("//definition");

                // The "//definition" query searches the whole file, and its contents land under
                // the document's first XML element.
                ImportElements(define, (XMLElement)Document.XMLElements[1]);

                // Zeroing the cached sizes before recalculating means later reads of ArticleWidth
                // and the other size properties reflect this import's first spread.
                ResetArticleSize();

                CalculateArticleSize(Document.Spreads[1]);
            }

            if (PlugIn != null)
            {
                //execute some code from an external dll (c# only, must implement the interface from XMLImport4Indd)
                try
                {
                    PlugIn.After_ImportXML(xd, Document);
                }
                catch (NotImplementedException ex)
                {
                    Log.ErrorException(@"The method After_ImportXML is not implemented", ex);
                }
                catch (Exception ex)
                {
                    Log.ErrorException(@"Error in plugin for the method After_ImportXML", ex);
                    throw ex;
                }
            }

            //Export ?
            if (Document != null)
            {
                // The two flags are combined and then masked apart per call. With only PdfFileName
                // set, the first call gets idPDF and the second gets a zero flag with an empty
                // JPEG name.
                idExport export = 0;

                //Pdf
                if (!string.IsNullOrEmpty(PdfFileName)) export = export | idExport.idPDF;

                if (!string.IsNullOrEmpty(JpgFileName)) export = export | idExport.idJPEG;

                if (export != 0)
                {
                    ExportItem(Document, PdfFileName, export & idExport.idPDF, null);
                    ExportItem(Document, JpgFileName, export & idExport.idJPEG, null);
                }
            }
        }
    }
}
