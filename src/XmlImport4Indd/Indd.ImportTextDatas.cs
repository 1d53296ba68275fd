/*
 * Imports one XML text node into an InDesign story. A plugin's Before_ImportStory hook can veto
 * the content step. Otherwise the options are applied, each child element is routed to paragraph,
 * table or nested element import, and the story's frames are updated and fitted. When ArticleId is
 * set, which ImportXml does before this runs, the story and every frame get a label holding the
 * tag prefix and serialized article details. After_ImportStory is then called even when the
 * content step was vetoed.
 */
using System;

using System.Linq;
using System.Xml;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        private void ImportTextDatas(InDesignServer.Story storyText, XmlNode textNode, InDesignServer.XMLElement currentTag = null)
        {
            bool ok = true;
            if (this.PlugIn != null)
            {
                try
                {
                    // The hook's return value decides whether the content step runs. A
                    // NotImplementedException is only logged and leaves ok true, so the import
                    // goes ahead; any other exception is logged and rethrown, which stops the
                    // import.
                    ok = this.PlugIn.Before_ImportStory(storyText, textNode);
                }
                catch (NotImplementedException ex)
                {
                    Log.ErrorException("The method Before_ImportStory is not implemented", ex);
                }
                catch (Exception ex)
                {
                    Log.ErrorException("Error in plugin for the method Before_ImportStory", ex);
                    ok = false;
                    throw ex;
                }
            }

            if (ok)
            {
                // The attribute is split on ';' and only "clearContent" is acted on; other values
                // are ignored. For example, "clearContent;x" empties the story before the children
                // are added.
                string[] optionAttribute = XML.GetAttributes("options", textNode, ';');
                foreach (string option in optionAttribute)
                {
                    switch (option)
                    {
                        case "clearContent":
                            storyText.Contents = string.Empty;
                            break;
                    }
                }

                foreach (XmlNode textNodeChild in textNode.ChildNodes)
                {
                    switch (textNodeChild.Name)
                    {
                        case "p":
                            this.AddParagraph(storyText, textNodeChild);
                            // Setting the last insertion point's contents appends a paragraph
                            // break, so the next "p" starts a new paragraph; it is skipped when
                            // XML.HasSiblingNode reports no "p" sibling.
                            if (XML.HasSiblingNode(textNodeChild, "p"))
                            {
                                InDesignServer.InsertionPoint lastInsertionPoint = (InDesignServer.InsertionPoint)storyText.InsertionPoints.LastItem();
                                lastInsertionPoint.Contents = "\r";
                            }
                            break;

                        case "table":
                            this.AddTableElement(storyText, textNodeChild);
                            break;

                        default:
                            // Other element names are imported only when a currentTag with child
                            // XML elements is given; otherwise they are dropped. The node is
                            // copied into a fresh document under a "Root" wrapper so that
                            // ImportElements receives a parent whose children include it.
                            if (((currentTag != null) && (currentTag.XMLElements.Count > 0)))
                            {
                                XmlDocument document = new XmlDocument();
                                XmlElement root = document.CreateElement("Root");
                                XmlNode tempNode = document.ImportNode(textNodeChild, true);
                                root.AppendChild(tempNode);
                                document.AppendChild(root);
                                this.ImportElements(document.DocumentElement.SelectSingleNode("//Root"), currentTag);
                            }
                            break;
                    }
                }

                dynamic textContainers = storyText.TextContainers;
                // InDesign collections are 1-based, so i runs from 1 to Count inclusive.
                for (int count = textContainers.Count, i = 1; i <= count; i++)
                {
                    this.UpdateContainer(textContainers[i], textNode);
                }
                this.FitContainer(storyText, textNode);
            }

            // id de l'article dans Melody
            if (this.ArticleId != 0)
            {
                // This block sits outside the ok check, so labels are written even when the plugin
                // vetoed the content import.
                string blocType = this.GetParagraphType(textNode);
                int attachToImage = 0;
                // The XPath matches the first child element whose attachToImage attribute exists
                // and is not 'False'. A non-numeric value such as "True" fails TryParse and leaves
                // 0, so AttachToImage becomes empty; "3" gives "3".
                XmlNode attachToImageNode = textNode.SelectSingleNode("*[@attachToImage!='False']");
                if (attachToImageNode != null)
                    int.TryParse(XML.GetAttribute("attachToImage", attachToImageNode), out attachToImage);
                string attachToImageValue = string.Empty;
                if (!attachToImage.Equals(0))
                    attachToImageValue = attachToImage.ToString();
                DAJ_Library.EmbededInformation embededInformation = new DAJ_Library.EmbededInformation
                {
                    ArticleType = "art",
                    ArticleId = this.ArticleId.ToString(),
                    BlocType = blocType,
                    AttachToImage = attachToImageValue
                };
                // ItemToSnippet later tests labels for this same prefix and deserializes the JSON
                // that follows it.
                string textFrameLabel = MelodyDocumentTag + DAJ_Library.JsonHelper.JsonSerializer(embededInformation);
                storyText.Label = textFrameLabel;

                for (int count = storyText.TextContainers.Count, i = 1; i <= count; i++)
                    storyText.TextContainers[i].Label = textFrameLabel;
            }

            if (this.PlugIn != null)
            {
                try
                {
                    this.PlugIn.After_ImportStory(storyText, textNode);
                }
                catch (NotImplementedException ex)
                {
                    Log.ErrorException("The method After_ImportStory is not implemented", ex);
                }
                catch (Exception ex)
                {
                    Log.ErrorException("Error in plugin for the method After_ImportStory", ex);
                    throw ex;
                }
            }
        }
    }
}
