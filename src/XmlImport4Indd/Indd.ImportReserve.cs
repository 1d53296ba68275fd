/*
 * Places a reserve file described by an XML node on the first page, and also builds the type list
 * of a node's children. ImportReserve resolves the reference against ReservePath and lets a
 * plug-in hook rewrite or cancel it. When the file is missing, it first exports a grey placeholder
 * frame to that path through ExportItem. The file is then placed at the node's position, resized
 * to its width and height, and labelled with reserve details. Every failure, including rethrown
 * hook errors, ends in the outer catch and is logged, so the caller never sees an exception.
 */
using System;
using InDesignServer;
using System.Collections;
using System.IO;
using System.Xml;
using DAJ_Library;
using NLog;
using System.Linq;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        #region Reserves

        private void ImportReserve(XmlNode xmlNode)
        {
            try
            {
                bool continueReserve = true;
                string source = XML.GetAttribute("reference", xmlNode);
                // Only relative references are joined to ReservePath, and absolute ones stay as
                // given.
                if (!String.IsNullOrEmpty(source) && Convert.ToBoolean(Win32.PathIsRelative(source)))
                {
                    source = System.IO.Path.Combine(ReservePath, source);
                }

                if (PlugIn != null)
                {
                    try
                    {
                        // The hook gets the path by ref and may return false to skip placement;
                        // the After hook still runs in that case.
                        continueReserve = PlugIn.Before_ImportReserve(ref source, xmlNode);
                    }
                    catch (NotImplementedException ex)
                    {
                        Log.ErrorException("The method Before_ImportReserve is not implemented", ex);
                    }
                    catch (Exception ex)
                    {
                        Log.ErrorException("Error in plugin for the method Before_ImportReserve", ex);
                        continueReserve = false;
                        throw ex;
                    }
                }

                dynamic objNewImage = null;
                dynamic objFrame = null;
                dynamic objImage = null;

                if (continueReserve)
                {
                    int id = XML.GetAttributeToInt("id", xmlNode);
                    string left = XML.GetAttribute("left", xmlNode);
                    if (String.IsNullOrEmpty(left))
                    {
                        left = "0";
                    }
                    // Missing position and size attributes become "0" before ConvertUnit, so a
                    // node without them gives a zero-size reserve.
                    double dLeft = ConvertUnit(left, 0, 0, 0, 96);
                    string top = XML.GetAttribute("top", xmlNode);
                    if (String.IsNullOrEmpty(top))
                    {
                        top = "0";
                    }
                    double dTop = ConvertUnit(top, 0, 0, 0, 96);
                    string width = XML.GetAttribute("width", xmlNode);
                    if (String.IsNullOrEmpty(width))
                    {
                        width = "0";
                    }
                    double dWidth = ConvertUnit(width, 0, 0, 0, 96);
                    string height = XML.GetAttribute("height", xmlNode);
                    if (String.IsNullOrEmpty(height))
                    {
                        height = "0";
                    }
                    double dHeight = ConvertUnit(height, 0, 0, 0, 96);

                    DAJ_Library.EmbededInformation embededInfo = new DAJ_Library.EmbededInformation()
                    {
                        ArticleType = "res",
                        ArticleId = id.ToString(),
                        Source = source
                    };
                    // The label is MelodyDocumentTag followed by JSON with type "res", the node id
                    // and the resolved source path.
                    string Description = MelodyDocumentTag + JsonHelper.JsonSerializer(embededInfo);

                    if (!File.Exists(source))
                    {
                        TextFrame frame = Document.Pages[1].TextFrames.Add();
                        // Bounds are [top, left, bottom, right]: left 10, top 20, width 100 and
                        // height 50 give {20, 10, 70, 110}.
                        frame.GeometricBounds = new double[] { dTop, dLeft, dTop + dHeight, dLeft + dWidth };
                        string NomReserve = XML.GetAttribute("name", xmlNode);
                        // The placeholder text shows the raw height and width attribute strings,
                        // not the converted values.
                        frame.Contents = "Nom: " + NomReserve + "\r" +
                            "Fichier: " + Path.GetFileName(source) + "\r" +
                            "Hauteur: " + height + "\r" +
                            "Largeur: " + width + "\r";

                        object objType = GetStrokeStyle("Solid");
                        if (objType != null)
                        {
                            frame.StrokeType = objType;
                        }
                        frame.StrokeWeight = 2;
                        frame.FillColor = GetSwatch("Black");
                        frame.FillTint = 20;

                        // The frame is exported to the reserve path as PDF when the extension is
                        // ".pdf" in any case, and as JPEG otherwise. It is then deleted from the
                        // page.
                        ExportItem(frame, source, System.IO.Path.GetExtension(source).ToLower() == ".pdf" ? idExport.idPDF : idExport.idJPEG);
                        frame.Delete();

                        if (System.IO.Path.GetExtension(source).ToLower() != ".pdf")
                        {
                            // A path with no extension gets ".jpg" appended before the existence
                            // check below; other extensions are kept as they are.
                            if (System.IO.Path.GetExtension(source).ToLower() == "")
                            {
                                source += ".jpg";
                            }
                        }
                    }

                    if (File.Exists(source))
                    {
                        // Placing at [left, top] on page 1 returns a collection whose first entry
                        // is the image; its Parent is the frame that gets resized.
                        objImage = Document.Pages[1].Place(source, new double[] { dLeft, dTop });
                        objNewImage = objImage[1];
                        objFrame = objNewImage.Parent;

                        dynamic objGB = objFrame.GeometricBounds;
                        // The frame keeps its top-left corner and is resized to the requested
                        // size, then its content is fitted proportionally inside it.
                        objGB[2] = objGB[0] + dHeight;
                        objGB[3] = objGB[1] + dWidth;
                        objFrame.GeometricBounds = objGB;
                        objFrame.Fit(idFitOptions.idProportionally);
                        objFrame.Label = Description;
                    }
                    else
                    {
                        Log.Error(string.Format("Unable to load the reserve {0}", source));
                    }
                }

                // Runs even when placement was skipped or the file never appeared; objFrame and
                // objNewImage are then null.
                if (PlugIn != null)
                {
                    try
                    {
                        PlugIn.After_ImportReserve(objFrame, objNewImage, xmlNode);
                    }
                    catch (NotImplementedException ex)
                    {
                        Log.ErrorException("The method After_ImportReserve is not implemented", ex);
                    }
                    catch (Exception ex)
                    {
                        Log.ErrorException("Error in plugin for the method After_ImportReserve", ex);
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches everything in the method, including exceptions rethrown from both hooks,
                // so a failed reserve is only logged.
                Log.ErrorException("Error while created a reserve", ex);
            }
           
        }

        #endregion

        #region Utils

        /// <summary>
        /// Returns the distinct "type" values of the node's direct children in first-seen order,
        /// joined with ";". Children typed "title", "body", "title" give "title;body", and a node
        /// with no typed children gives an empty string.
        /// </summary>
        private string GetParagraphType(XmlNode node)
        {
            string streturn = string.Empty;            
            XmlNodeList xlstNode = node.SelectNodes("*[@type]");
            ArrayList types = new ArrayList();            
            foreach (XmlNode xnode in xlstNode)
            {
                string type = XML.GetAttribute("type",xnode);
                if (!types.Contains(type))
                {
                    types.Add(type);                    
                }
            }
            foreach(string type in types)
            {
                if(!string.IsNullOrEmpty(streturn))
                {
                    streturn += ";";
                }
                streturn += type;
            }            
            return streturn;
        }
        #endregion
    }
}
