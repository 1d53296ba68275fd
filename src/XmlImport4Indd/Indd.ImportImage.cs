/*
 * Places an image file into a given frame, driven by an XML node. The source path is resolved
 * first: a URL is downloaded to a temporary file, and a relative path is joined to RelativePath. A
 * plug-in hook may then rewrite the path or cancel the import. When the file exists, caption
 * frames are grouped with the frame, the frame is updated, and the file is placed, fitted, cropped
 * and labelled. A second hook runs afterwards whether or not anything was placed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using DAJ_Library;
using NLog;
using InDesignServer;
using X = InDesignServer;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        #region ImportImage
        void ImportImage(dynamic container, XmlNode xmlNode)
        {
            dynamic newImage = null;
            bool continueProcess = true;
            string filePath = XML.GetAttribute("source", xmlNode);
            // A URL is downloaded and saved under a random name in the temp folder, and that local
            // path is used from here on.
            if (Convert.ToBoolean(Win32.PathIsURL(filePath)))
            {
                string temporaryFileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".jpg");
                System.Drawing.Image image = this.DownloadImage(filePath);
                image.Save(temporaryFileName);
                image.Dispose();
                filePath = temporaryFileName;
            }
            else if (!string.IsNullOrEmpty(filePath) && Convert.ToBoolean(Win32.PathIsRelative(filePath)))
            {
                filePath = Path.Combine(this.RelativePath, filePath);
            }

            if (this.PlugIn != null)
            {
                try
                {
                    // Before_ImportImage receives the path by ref so it can redirect the import,
                    // and returning false skips placement.
                    continueProcess = this.PlugIn.Before_ImportImage(ref filePath, container, xmlNode);
                }
                catch (NotImplementedException exception)
                {
                    // A hook that is not implemented is only logged and the import continues; any
                    // other hook failure is logged and rethrown.
                    this.Log.ErrorException("The method Before_ImportImage is not implemented", exception);
                }
                catch (Exception exception)
                {
                    this.Log.ErrorException("Error in plugin for the method Before_ImportImage", exception);
                    continueProcess = false;
                    throw;
                }
            }

            // A missing file skips everything below except the After_ImportImage hook.
            if (continueProcess && File.Exists(filePath))
            {
                int imageId = XML.GetAttributeToInt("id", xmlNode);
                // Captions are bloc nodes anywhere in the XML document that have a p child whose
                // attachToImage equals this image's id.
                XmlNodeList captionNodeList = xmlNode.SelectNodes(string.Format("//bloc[p[@attachToImage='{0}']]", imageId));

                if (captionNodeList.Count > 0)
                {
                    object[] frames = new object[captionNodeList.Count + 1];
                    frames[0] = container;
                    int i = 1;

                    foreach (XmlNode captionNode in captionNodeList)
                    {
                        Story captionStory = StoryFromId(this.Document, XML.GetAttributeToInt("id", captionNode));
                        if (captionStory != null)
                        {
                            frames[i] = captionStory.TextContainers[1];
                            i++;
                        }
                    }

                    // The frames array is trimmed to the slots actually filled. With two caption
                    // blocs of which one has no matching story, i ends at 2, so the group holds
                    // the frame and one caption frame. No group is made when no story was found.
                    Array.Resize(ref frames, i);
                    if (i > 1)
                        this.Document.Groups.Add(frames);
                }
                this.UpdateContainer(container, xmlNode);

                // The "options" attribute is a semicolon list, and only "clearFit" is acted on,
                // clearing the frame's fitting options before placement.
                string[] options = XML.GetAttributes("options", xmlNode, ';');
                foreach (string option in options)
                {
                    switch (option)
                    {
                        case "clearFit":
                            container.ClearFrameFittingOptions();
                            break;
                    }
                }

                X.Objects objs = container.Place(filePath);
                // The first placed object is the image that fitting and cropping then work on.
                newImage = objs[1];

                this.FitContainer(newImage, xmlNode);
                this.CropImage(container, newImage, xmlNode);
                
                // With a non-zero ArticleId, the frame's label becomes MelodyDocumentTag followed
                // by JSON holding the article id, the article type and the bloc type.
                if (this.ArticleId != 0)
                {
                    EmbededInformation embededInformation = new EmbededInformation()
                    {
                        ArticleType = "art",
                        ArticleId = this.ArticleId.ToString(),
                        BlocType = "image"
                    };
                    container.Label = MelodyDocumentTag + JsonHelper.JsonSerializer<EmbededInformation>(embededInformation);
                }
            }

            // newImage is still null here when placement was skipped.
            if (this.PlugIn != null)
            {
                try
                {
                    this.PlugIn.After_ImportImage(container, newImage, xmlNode);
                }
                catch (NotImplementedException exception)
                {
                    this.Log.ErrorException("The method After_ImportImage is not implemented", exception);
                }
                catch (Exception exception)
                {
                    this.Log.ErrorException("Error in plugin for the method After_ImportImage", exception);
                    throw;
                }
            }
        }
        #endregion
    }
}
