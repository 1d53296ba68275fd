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

                dynamic parentR;

                if (node.Name == "image") // if it's a image
                {

                    // we need all the block of texts that are assigned to the image
                    XmlNodeList xnl = node.SelectNodes(String.Format("//bloc[p[@attachToImage='{0}']]", XML.GetAttribute("id", node)));

                    dynamic parentItem = ItemFromId(Document, XML.GetAttributeToInt("id", node));

                    if (parentItem.Parent is Group)
                        parentR = parentItem.Parent;
                    else
                        parentR = parentItem;

                    // we find the positions values that need to be transposed to the text frames
                    dynamic parentItemGB = parentItem.GeometricBounds;

                    foreach (XmlNode child in xnl)
                    {

                        // we find the story of a given block of texts
                        Story itemStory = StoryFromId(Document, XML.GetAttributeToInt("id", child));

                        if (itemStory != null)
                        {
                            // the last text frame of the story is the one that gets aligned
                            dynamic lastFrame = itemStory.TextContainers.LastItem();
                            dynamic parentFrame = lastFrame.GeometricBounds;

                            // we keep the travel below the original bottom of the image
                            if (parentFrame[0] > magnet.OriginalGB[2])
                            {
                                double travel = parentFrame[0] - magnet.OriginalGB[2];
                                double height = parentFrame[2] - parentFrame[0];
                                parentFrame[0] = parentItemGB[2] + travel; // top edge
                                parentFrame[2] = parentFrame[0] + height; // bottom edge
                            }

                            parentFrame[1] = parentItemGB[1]; // left edge
                            parentFrame[3] = parentItemGB[3]; // right edge

                            lastFrame.GeometricBounds = parentFrame;
                        }

                    }

                }
                else if (node.SelectNodes("*[@attachToImage!='False']").Count != 0)
                {

                    XmlNode pn = node.SelectSingleNode("*[@attachToImage!='False']");
                    int attachToImage = XML.GetAttributeToInt("attachToImage", pn);
                    dynamic attachedItem = ItemFromId(Document, attachToImage);
                    if (attachedItem.Parent is Group)
                        parentR = attachedItem.Parent;
                    else
                        parentR = attachedItem;

                }
                else
                {
                    return;
                }

                // we set the parent container position
                dynamic parentItemGB1 = parentR.GeometricBounds;

                foreach (DictionaryEntry item in magnet.MagnetPos)
                {
                    double value = 0;
                    switch (item.Key as string)
                    {
                        case "top": // top edge
                            value = (double)item.Value - parentItemGB1[0];
                            parentItemGB1[0] = parentItemGB1[0] + value;
                            parentItemGB1[2] = parentItemGB1[2] + value;
                            break;
                        case "left": // left edge
                            value = (double)item.Value - parentItemGB1[1];
                            parentItemGB1[1] = parentItemGB1[1] + value;
                            parentItemGB1[3] = parentItemGB1[3] + value;
                            break;
                        case "bottom": // bottom edge
                            value = (double)item.Value - parentItemGB1[2];
                            parentItemGB1[0] = parentItemGB1[0] + value;
                            parentItemGB1[2] = parentItemGB1[2] + value;
                            break;
                        case "right":
                            value = (double)item.Value - parentItemGB1[3];
                            parentItemGB1[1] = parentItemGB1[1] + value;
                            parentItemGB1[3] = parentItemGB1[3] + value;
                            break;
                    }
                }

                parentR.GeometricBounds = parentItemGB1;

            }

        }

    }
}
