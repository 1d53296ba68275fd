/*
 * Works out how an item sits relative to other page items and returns the result as a Magnet whose
 * Kind comes from the node's "magnet" attribute. For "container" it records which horizontal and
 * vertical edges of the enclosing item lie nearest the measured item. For "containing" it collects
 * the items on the same spread that fall within the item's bounds plus a small margin. Any other
 * kind adds nothing beyond Kind.
 */
using System;
using System.Drawing.Imaging;

using System.Xml;
using System.Xml.XPath;

using DAJ_Library;

using InDesignServer;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        #region Magnet
        private Magnet GetMagnetPosition(dynamic container, XmlNode node)
        {
            Magnet magnet = new Magnet();
            try
            {
                magnet.Kind = XML.GetAttribute("magnet", node);
                if (magnet.Kind == "container")
                {
                    dynamic DocContainer;
                    // For a Story, the last frame of its thread is the one measured.
                    if (container is Story) DocContainer = container.TextContainers.LastItem();
                    else DocContainer = container;
                    magnet.OriginalGB = DocContainer.GeometricBounds;

                    // A result of 0 is treated as no enclosing item, leaving only OriginalGB
                    // recorded.
                    int tmpContainerId = GetContainerOfItem(DocContainer);
                    if (tmpContainerId != 0)
                    {
                        dynamic parentItem;
                        if (node.Name == "image")
                        {
                            dynamic imageItem = ItemFromId(Document, XML.GetAttributeToInt("id", node));
                            magnet.OriginalGB = imageItem.GeometricBounds;

                            parentItem = (imageItem.Parent is Group) ? imageItem.Parent : imageItem;
                        }
                        else if (node.SelectNodes("*[@attachToImage!='False']").Count != 0)
                        {
                            // In XPath the != test matches only children that carry attachToImage
                            // with a value other than 'False'. The first such child supplies the
                            // id of the image to measure.
                            XmlNode parentImage = node.SelectSingleNode("*[@attachToImage!='False']");
                            int id = XML.GetAttributeToInt("attachToImage", parentImage);
                            dynamic imageItem = ItemFromId(Document, id);

                            parentItem = (imageItem.Parent is Group) ? imageItem.Parent : imageItem;
                        }
                        else parentItem = DocContainer;

                        dynamic parentGB = parentItem.GeometricBounds;
                        dynamic childGB = ItemFromId(Document, tmpContainerId).GeometricBounds;
                        // Bounds are [top, left, bottom, right], and each axis keeps the edge
                        // where the measured item and its container are closest, with ties going
                        // to left or top. With measured bounds [10, 20, 50, 60] and container
                        // bounds [0, 0, 100, 70], right differs by 10 and left by 20, so "right" =
                        // 70. Bottom differs by 50 and top by 10, so "top" = 0.
                        if (Math.Abs(parentGB[3] - childGB[3]) < Math.Abs(parentGB[1] - childGB[1])) magnet.MagnetPos.Add("right", childGB[3]);
                        else magnet.MagnetPos.Add("left", childGB[1]);

                        if (Math.Abs(parentGB[2] - childGB[2]) < Math.Abs(parentGB[0] - childGB[0])) magnet.MagnetPos.Add("bottom", childGB[2]);
                        else magnet.MagnetPos.Add("top", childGB[0]);

                        Log.Info("id found when checking container of picture : " + tmpContainerId);
                    }
                }
                else if (magnet.Kind == "containing")
                {
                    dynamic DocContainer;
                    if (container is Story) DocContainer = container.TextContainers.LastItem();
                    else DocContainer = container;
                    magnet.OriginalGB = DocContainer.GeometricBounds;
                    dynamic originalGB = magnet.OriginalGB;
                    Spread spread = DocContainer.ParentPage.Parent;

                    var ChildrenList = spread.PageItems;
                    int Id = DocContainer.Id;
                    double Width = originalGB[3] - originalGB[1];
                    double Height = originalGB[2] - originalGB[0];
                    // The margin is 5% of the item's size on each axis: a 200 by 100 item gets 10
                    // horizontally and 5 vertically.
                    double PercW = Width * 5 / 100;
                    double PercH = Height * 5 / 100;
                    // Spread page items are indexed from 1, and the item itself is skipped by Id.
                    for (int i = 1, j = ChildrenList.Count; i <= j; i++)
                    {
                        dynamic curChild = ChildrenList[i];
                        if (curChild.Id != Id)
                        {
                            dynamic curGB = curChild.GeometricBounds;
                            // A candidate must lie inside the widened bounds. Its bottom must also
                            // be greater than the item's bottom minus FitBottom, so it falls in
                            // the band from bottom − FitBottom (exclusive) to bottom + PercH.
                            if (curGB[2] <= originalGB[2] + PercH
                                && curGB[0] >= originalGB[0] - PercH
                                && curGB[1] >= originalGB[1] - PercW
                                && curGB[3] <= originalGB[3] + PercW
                                && curGB[2] > originalGB[2] - FitBottom)
                                magnet.ContainingItem.Add(curChild);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException(string.Format("Could not get the Magnet position for the item {0}", container.Id), ex);
                // Clearing Kind signals that no magnet applies; edges or items gathered before the
                // failure stay in the returned object.
                magnet.Kind = string.Empty;
            }
            return magnet;
        }
        #endregion
    }
}
