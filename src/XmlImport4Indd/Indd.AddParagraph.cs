/*
 * Builds one paragraph of an InDesign story from an XML element. It applies the paragraph style at
 * the story's last insertion point, then dispatches the element's children. A chars run gets a
 * character style and goes to AddCharacters with a fresh FormatStyle, and a table goes to
 * AddTableElement. An image has its source resolved (URLs are downloaded to a temp file) and is
 * placed in a new rectangle. A textframe creates a frame and fills it by calling AddParagraph
 * again for each p child. Image and text-frame work is bracketed by plugin Before and After hooks,
 * which can replace the insertion point or cancel the insertion.
 */
using System;
using System.Xml;
using System.Drawing;
using System.IO;
using System.Reflection;
using NLog;

// Our own libraries
using DAJ_Library;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        #region AddParagraph
        /// <summary>
        /// containerText is dynamic so that both the caller's container and a freshly created
        /// TextFrame can be passed. Every child case below works from the single iPointToStyle
        /// taken here, unless a plugin hook replaces it.
        /// </summary>
        private void AddParagraph(dynamic containerText, XmlNode paragraphNode)
        {
            string style = XML.GetAttribute("style", paragraphNode);
            InDesignServer.ParagraphStyle thisParagraphStyle = GetParagraphStyle(style);

            // When the containerText is empty, a default paragraph will be used. So we should make sure we clear all overrides
            InDesignServer.InsertionPoint iPointToStyle = StoryOf(containerText).InsertionPoints.LastItem();
            iPointToStyle.ClearOverrides(InDesignServer.idOverrideType.idAll);
            iPointToStyle.ApplyParagraphStyle(thisParagraphStyle, true);

            // Children are dispatched by name only. Text lying directly under the paragraph, br,
            // and any unrecognised element fall through the switch and add nothing.
            foreach (XmlNode cNode in paragraphNode)
            {
                switch (cNode.Name)
                {
                    case "chars":
                        string charStyle = XML.GetAttribute("style", cNode);
                        InDesignServer.CharacterStyle thisCharacterStyle = GetCharacterStyle(charStyle);
                        // The character style goes on the shared insertion point before the run is
                        // written. Each chars run starts from a new FormatStyle, so u, i or b
                        // states from one run do not carry into the next.
                        iPointToStyle.ApplyCharacterStyle(thisCharacterStyle);
                        FormatStyle fStyle = new FormatStyle();
                        AddCharacters(containerText, cNode, fStyle);
                        break;
                    case "table":
                        AddTableElement(containerText, cNode);
                        break;
                    case "image":
                        bool continueProcess = true;
                        string picLoc = XML.GetAttribute("source", cNode);
                        if (!string.IsNullOrEmpty(picLoc))
                        {
                            // A URL source is downloaded and saved under a random temp name with a
                            // .jpg extension. A download failure is rethrown by DownloadImage and
                            // propagates out of AddParagraph before any hook runs.
                            if (Convert.ToBoolean(Win32.PathIsURL(picLoc)))
                            {
                                string tempFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + ".jpg");
                                Image activeImage = DownloadImage(picLoc);

                                activeImage.Save(tempFileName);
                                activeImage.Dispose();

                                // Assign the downloaded image to the picLoc variable so it can be passed to the event handlers as a possibly modifyable variable.
                                picLoc = tempFileName;
                            }
                            else if (Convert.ToBoolean(Win32.PathIsRelative(picLoc)))
                            {
                                // A relative path is rooted at RelativePath, so images\a.png with
                                // RelativePath C:\data becomes C:\data\images\a.png. An absolute
                                // local path is used unchanged.
                                picLoc = Path.Combine(RelativePath, picLoc);
                            }
                        }

                        // Plugin event: Before_InsertNewImage
                        if (PlugIn != null)
                        {
                            try
                            {
                                dynamic temp = iPointToStyle;
                                // Before_InsertNewImage gets picLoc by ref, so it may change the
                                // file to place, and it can return false to skip placement. A hook
                                // that is not implemented is only logged, and processing
                                // continues.
                                continueProcess = PlugIn.Before_InsertNewImage(ref picLoc, ref temp, cNode);
                                iPointToStyle = temp;
                            }
                            catch (NotImplementedException ex)
                            {
                                Log.ErrorException("The method Before_InsertNewImage is not implemented", ex);
                            }
                            catch (Exception ex)
                            {
                                Log.ErrorException("Error in plugin for the method Before_InsertNewImage", ex);
                                continueProcess = false;
                                throw ex;
                            }
                        }

                        dynamic newRectangle = null;
                        dynamic newImage = null;
                        // Placement needs both the go-ahead and an existing file. An empty source,
                        // an unresolved relative path, or a plugin path to a missing file all
                        // leave newRectangle and newImage null. The After hook still runs, with
                        // those nulls.
                        if(continueProcess == true && System.IO.File.Exists( picLoc))
                        { 
                            // The top and left attributes denote where an object should be. 
                            // These attributes require that we start a new inset text frame at the point where the 'image' node is found.
                            if (((XmlElement)cNode).HasAttribute("top") || ((XmlElement)cNode).HasAttribute("left"))
                            {
                                // When top or left is present, the rectangle is added to the
                                // document rather than at the insertion point. UpdateContainer
                                // receives the node and the insertion point in both cases.
                                newRectangle = Document.Rectangles.Add(Missing.Value, InDesignServer.idLocationOptions.idUnknown, Missing.Value);
                            }
                            else
                            {
                                newRectangle = iPointToStyle.Rectangles.Add(Missing.Value, InDesignServer.idLocationOptions.idUnknown, Missing.Value);
                            }

                            UpdateContainer(newRectangle, cNode, iPointToStyle);

                            // A place operation generates a group of one item
                            InDesignServer.Objects containerImages = newRectangle.Place(picLoc);
                            // Index 1 of the Objects returned by Place is taken as the placed
                            // image. It goes to FitContainer with the same node after the
                            // rectangle has been updated.
                            newImage = containerImages[1];

                            FitContainer(newImage, cNode);
                        }

                        // Plugin event: After_InsertNewImage
                        if (PlugIn != null)
                        {
                            try
                            {
                                dynamic temp = iPointToStyle; // Pointer
                                PlugIn.After_InsertNewImage(ref temp, newRectangle, newImage, cNode);
                                iPointToStyle = temp; // Pointer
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

                        break;

                    case "textframe":
                        // continueProcess is declared in the image section, and C# gives all
                        // switch sections one shared scope. It must therefore be assigned here
                        // before it is read.
                        continueProcess = true;
                        if (PlugIn != null)
                        {
                            try
                            {
                                dynamic temp = iPointToStyle;
                                continueProcess = PlugIn.Before_InsertNewTextFrame(ref temp, cNode);
                                iPointToStyle = temp;
                            }
                            catch (NotImplementedException ex)
                            {
                                Log.ErrorException("The method Before_InsertNewTextFrame is not implemented", ex);
                            }
                            catch (Exception ex)
                            {
                                Log.ErrorException("Error in plugin for the method Before_InsertNewTextFrame", ex);
                                continueProcess = false;
                                throw ex;
                            }
                        }

                        // newTextFrame stays null when Before_InsertNewTextFrame returns false,
                        // and After_InsertNewTextFrame is then called with null.
                        InDesignServer.TextFrame newTextFrame = null;
                        if (continueProcess)
                        {
                            if (((XmlElement)cNode).HasAttribute("top") || ((XmlElement)cNode).HasAttribute("left"))
                            {
                                newTextFrame = Document.TextFrames.Add(Missing.Value, InDesignServer.idLocationOptions.idUnknown, Missing.Value);
                            }
                            else
                            {
                                newTextFrame = iPointToStyle.TextFrames.Add(Missing.Value, InDesignServer.idLocationOptions.idUnknown, Missing.Value);
                            }

                            // Fill new text frame
                            foreach (XmlNode pNode in cNode.ChildNodes)
                            {
                                // Only p children are written into the new frame. Each goes
                                // through a recursive AddParagraph, which styles the last
                                // insertion point of the frame's own story.
                                switch (pNode.Name)
                                {
                                    case "p":
                                        AddParagraph(newTextFrame, pNode);
                                        if (XML.HasSiblingNode(pNode, "p"))
                                        {
                                            // Break 'p' paragraphs into seperate text paragraphs.
                                            InDesignServer.InsertionPoint thisInsertionPoint = newTextFrame.ParentStory.InsertionPoints.LastItem();
                                            thisInsertionPoint.Contents = ("\r");
                                        }
                                        break;
                                }
                            }
                            // The frame is positioned by UpdateContainer only after its content is
                            // added. An image's rectangle, by contrast, is updated before Place.
                            UpdateContainer(newTextFrame, cNode, iPointToStyle);

                            // Use insets to create Padding
                            string textInset = XML.GetAttribute("insetspacing", cNode);
                            if (!string.IsNullOrEmpty(textInset))
                            {
                                // insetspacing is split on '-', so "2-4-2-4" becomes the string
                                // array {"2","4","2","4"}, and that array is assigned as is.
                                newTextFrame.TextFramePreferences.InsetSpacing = textInset.Split('-');
                            }
                        }

                        // Plugin event: After_InsertNewTextFrame
                        if (PlugIn != null)
                        {
                            try
                            {
                                dynamic temp = iPointToStyle;
                                PlugIn.After_InsertNewTextFrame(ref temp, newTextFrame, cNode);
                                iPointToStyle = temp;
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

                        break;

                    case "br":
                        break;
                }
            }
        }
        #endregion

        #region DownloadImage
        /// <summary>
        /// Fetches the URL with a 20000 ms (20 s) timeout and buffers the whole response before
        /// decoding it with Image.FromStream. Any failure is logged with the URL and rethrown, so a
        /// result is only returned when decoding succeeded.
        /// </summary>
        private Image DownloadImage(string url)
        {
            Image activeImage = null;
            try
            {
                System.Net.HttpWebRequest httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                httpWebRequest.AllowWriteStreamBuffering = true;
                httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)";
                httpWebRequest.Timeout = 20000;
                var webResponse = httpWebRequest.GetResponse();
                var httpWebStream = webResponse.GetResponseStream();
                // The MemoryStream is left open because Image.FromStream keeps reading from its
                // stream for the image's lifetime. The caller saves the image while that stream is
                // still alive.
                var imageStream = new MemoryStream();
                // Copying into memory lets the response and the network stream be closed right
                // away, while the image still has a seekable stream to read from.
                httpWebStream.CopyTo(imageStream);
                webResponse.Close();
                httpWebStream.Close();
                activeImage = Image.FromStream(imageStream);
            }
            catch (Exception ex)
            {
                Log.ErrorException("Error while downloading the image: " + url, ex);
                throw ex;
            }
            return activeImage;
        }
        #endregion
    }
}
