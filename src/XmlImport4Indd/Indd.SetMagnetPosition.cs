using System;
using System.Collections;
using InDesignServer;
using System.Xml;
using NLog;
using Microsoft.Win32;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        private void SetMagnetPosition(dynamic container, XmlNode node, Magnet magnet)
        {
            if (magnet.Kind == "container") // the magnet is correcting a container
            {

                dynamic movedItem;

                if (node.Name == "image") // if it's a image
                {

                    // we need all the block of texts that are assigned to the image
                    XmlNodeList captionNodes = node.SelectNodes(String.Format("//bloc[p[@attachToImage='{0}']]", XML.GetAttribute("id", node)));

                    dynamic parentItem = ItemFromId(Document, XML.GetAttributeToInt("id", node));

                    if (parentItem.Parent is Group)
                        movedItem = parentItem.Parent;
                    else
                        movedItem = parentItem;

                    // we find the positions values that need to be transposed to the text frames
                    dynamic parentItemGB = parentItem.GeometricBounds;

                    foreach (XmlNode child in captionNodes)
                    {

                        // we find the story of a given block of texts
                        Story itemStory = StoryFromId(Document, XML.GetAttributeToInt("id", child));

                        if (itemStory != null)
                        {
                            // the last text frame of the story is the one that gets aligned
                            dynamic lastFrame = itemStory.TextContainers.LastItem();
                            dynamic frameBounds = lastFrame.GeometricBounds;

                            // we keep the travel below the original bottom of the image
                            if (frameBounds[0] > magnet.OriginalGB[2])
                            {
                                double travel = frameBounds[0] - magnet.OriginalGB[2];
                                double height = frameBounds[2] - frameBounds[0];
                                frameBounds[0] = parentItemGB[2] + travel; // top edge
                                frameBounds[2] = frameBounds[0] + height; // bottom edge
                            }

                            frameBounds[1] = parentItemGB[1]; // left edge
                            frameBounds[3] = parentItemGB[3]; // right edge

                            lastFrame.GeometricBounds = frameBounds;
                        }

                    }

                }
                else if (node.SelectNodes("*[@attachToImage!='False']").Count != 0)
                {

                    XmlNode attachedNode = node.SelectSingleNode("*[@attachToImage!='False']");
                    int attachToImage = XML.GetAttributeToInt("attachToImage", attachedNode);
                    dynamic attachedItem = ItemFromId(Document, attachToImage);
                    if (attachedItem.Parent is Group)
                        movedItem = attachedItem.Parent;
                    else
                        movedItem = attachedItem;

                }
                else
                {
                    return;
                }

                // we set the parent container position
                dynamic movedItemGB = movedItem.GeometricBounds;

                foreach (DictionaryEntry item in magnet.MagnetPos)
                {
                    double value = 0;
                    switch (item.Key as string)
                    {
                        case "top": // top edge
                            value = (double)item.Value - movedItemGB[0];
                            movedItemGB[0] = movedItemGB[0] + value;
                            movedItemGB[2] = movedItemGB[2] + value;
                            break;
                        case "left": // left edge
                            value = (double)item.Value - movedItemGB[1];
                            movedItemGB[1] = movedItemGB[1] + value;
                            movedItemGB[3] = movedItemGB[3] + value;
                            break;
                        case "bottom": // bottom edge
                            value = (double)item.Value - movedItemGB[2];
                            movedItemGB[0] = movedItemGB[0] + value;
                            movedItemGB[2] = movedItemGB[2] + value;
                            break;
                        case "right":
                            value = (double)item.Value - movedItemGB[3];
                            movedItemGB[1] = movedItemGB[1] + value;
                            movedItemGB[3] = movedItemGB[3] + value;
                            break;
                    }
                }

                movedItem.GeometricBounds = movedItemGB;

            }

        }

    }
}
