/*
 * Builds new image frames and text frames in the InDesign document from XML nodes, and finds page
 * items by id. AddNewImage resolves the node's source attribute to a local file, downloading URLs
 * to a temporary file and rooting relative paths at RelativePath. It then creates a rectangle,
 * positions it, places the file, and fits and crops the result. Both creators wrap their work in
 * optional plug-in hooks that run before and after; the hooks can swap the insertion point by
 * reference and can veto creation. When ArticleId is non-zero, each new frame gets a label made of
 * MelodyDocumentTag followed by JSON describing the article and block.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;

using NLog;

using InDesignServer;
using DAJ_Library;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        #region Public methods
        /// <summary>
        /// Scans all page items with 1-based indexes and returns the first one whose Id equals id,
        /// or null when none does. The cost grows with the number of items in the document.
        /// </summary>
        public static dynamic ItemFromId(Document document, int id)
        {
            dynamic output = null;

            dynamic objects = document.AllPageItems;

            for (int i = 1; i <= objects.Count; i++)
            {
                output = objects[i];

                if (output.Id.Equals(id))
                {
                    return output;
                }
            }

            return null;
        }
        #endregion



        #region Internal methods
        private dynamic AddNewImage(XmlNode xmlNode, InsertionPoint point = null)
        {
            String source = XML.GetAttribute("source", xmlNode);

            // With no source there is nothing to place, so no frame is created and no plug-in hook
            // runs.
            if (string.IsNullOrEmpty(source))
            {
                return null;
            }

            if (Convert.ToBoolean(Win32.PathIsURL(source)))
            {
                // A random name in the temp folder keeps downloads apart, and the saved file then
                // replaces the URL as the source.
                string tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + ".jpg");

                System.Drawing.Image image = DownloadImage(source);
                image.Save(tempPath);
                image.Dispose();

                source = tempPath;
            }

            else if (Convert.ToBoolean(Win32.PathIsRelative(source)))
            {
                source = Path.Combine(RelativePath, source);
            }

            dynamic shape = null;

            // A source that does not resolve to an existing file returns null without creating a
            // frame or calling either hook.
            if (File.Exists(source))
            {
                Boolean bSuccess = true;

                if (PlugIn != null)
                {
                    try
                    {
                        // The hook takes a dynamic by reference, so the point is copied out and
                        // cast back afterwards. This lets the plug-in change both the insertion
                        // point and the source path before they are used.
                        dynamic temp = point;
                    
                        bSuccess = PlugIn.Before_InsertNewImage(ref source, ref temp, xmlNode);
                        
                        point = (InsertionPoint)temp;
                    }
                    catch (NotImplementedException ex)
                    {
                        // A hook that is not implemented is only logged, and creation goes on with
                        // bSuccess still true. Any other plug-in error is logged and rethrown.
                        Log.ErrorException("The method Before_InsertNewImage is not implemented", ex);
                    }
                    catch (Exception ex) 
                    {
                        Log.ErrorException("Error in plugin for the method Before_InsertNewImage", ex);
                        bSuccess = false;

                        throw ex;
                    }
                }

                dynamic image = null;

                if (bSuccess)
                {
                    // With an insertion point the rectangle is created inline at that point;
                    // otherwise it is created on the document itself.
                    if (point != null)
                    {
                        shape = point.Rectangles.Add();
                    }
                    else
                    {
                        shape = Document.Rectangles.Add();
                    }

                    if (ArticleId != 0)
                    {
                        EmbededInformation embededInformation = new EmbededInformation()
                        {
                            ArticleType = "art",
                            ArticleId = ArticleId.ToString(),
                            BlocType = "image"
                        };

                        shape.Label = MelodyDocumentTag + JsonHelper.JsonSerializer(embededInformation);
                    }

                    // The container is positioned before the file is placed. The first placed item
                    // is then fitted and cropped against that container.
                    UpdateContainer(shape, xmlNode, point);

                    Objects placedItems = (Objects)shape.Place(source);
                    image = placedItems[1];

                    FitContainer(image, xmlNode);

                    CropImage(shape, image, xmlNode);
                }


                // The after hook runs even when the before hook vetoed creation; in that case it
                // receives a null shape and a null image.
                if (PlugIn != null)
                {
                    try
                    {
                        dynamic temp = point;

                        PlugIn.After_InsertNewImage(ref temp, shape, image, xmlNode);

                        point = (InsertionPoint)temp;
                    }
                    catch (NotImplementedException ex)
                    {
                        Log.ErrorException("The method After_InsertNewImage is not implemented", ex);
                    }
                    catch (Exception ex)
                    {
                        Log.ErrorException("Error in plugin for the method After_InsertNewImage", ex);

                        throw ex;
                    }
                }
            }

            return shape;
        }

        private TextFrame AddNewTextFrame(XmlNode xmlNode, InsertionPoint point = null)
        {
            Boolean bSuccess = true;
            if (PlugIn != null)
            {
                try
                {
                    dynamic temp = point;

                    bSuccess = PlugIn.Before_InsertNewTextFrame(ref temp, xmlNode);

                    point = (InsertionPoint)temp;
                }
                catch (NotImplementedException ex)
                {
                    Log.ErrorException("The method Before_InsertNewTextFrame is not implemented", ex);
                }
                catch (Exception ex)
                {
                    Log.ErrorException("Error in plugin for the method Before_InsertNewTextFrame", ex);
                    bSuccess = false;

                    throw ex;
                }
            }

            TextFrame output = null;
            if (bSuccess)
            {
                if (point != null)
                {
                    output = point.TextFrames.Add();
                }
                else
                {
                    output = Document.TextFrames.Add();
                }

                UpdateContainer(output, xmlNode, point);

                FitContainer(output, xmlNode);

                // The label's block type comes from the node's paragraph type, where images always
                // use "image". The label is set after the frame is positioned and fitted.
                if (ArticleId != 0)
                {
                    string paragraphType = GetParagraphType(xmlNode);

                    EmbededInformation embededInformation = new EmbededInformation()
                    {
                        ArticleType = "art",
                        ArticleId = ArticleId.ToString(),
                        BlocType = paragraphType
                    };

                    output.Label = MelodyDocumentTag + JsonHelper.JsonSerializer(embededInformation);
                }
            }

            if (PlugIn != null)
            {
                try
                {
                    dynamic temp = point;

                    PlugIn.After_InsertNewTextFrame(ref temp, output, xmlNode);

                    point = (InsertionPoint)temp;
                }
                catch (NotImplementedException ex)
                {
                    Log.ErrorException("The method After_InsertNewTextFrame is not implemented", ex);
                }
                catch (Exception ex)
                {
                    Log.ErrorException("Error in plugin for the method After_InsertNewTextFrame", ex);

                    throw ex;
                }
            }

            // Null when the before hook returned false.
            return output;
        }
        #endregion
    }
}
