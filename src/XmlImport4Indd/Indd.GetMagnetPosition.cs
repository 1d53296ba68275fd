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
            Magnet TMP = new Magnet();
            try
            {
                TMP.Kind = XML.GetAttribute("magnet", node);
                if (TMP.Kind == "container")
                {
                    dynamic DocContainer;
                    if (container is Story) DocContainer = container.TextContainers.LastItem();
                    else DocContainer = container;
                    TMP.OriginalGB = DocContainer.GeometricBounds;

                    int tmpContainerId = GetContainerOfItem(DocContainer);
                    if (tmpContainerId != 0)
                    {
                        dynamic gb;
                        if (node.Name == "image")
                        {
                            dynamic imageItem = ItemFromId(Document, XML.GetAttributeToInt("id", node));
                            TMP.OriginalGB = imageItem.GeometricBounds;

                            gb = (imageItem.Parent is Group) ? imageItem.Parent : imageItem;
                        }
                        else if (node.SelectNodes("*[@attachToImage!='False']").Count != 0)
                        {
                            XmlNode parentImage = node.SelectSingleNode("*[@attachToImage!='False']");
                            int id = XML.GetAttributeToInt("attachToImage", parentImage);
                            dynamic imageItem = ItemFromId(Document, id);

                            gb = (imageItem.Parent is Group) ? imageItem.Parent : imageItem;
                        }
                        else gb = DocContainer;

                        dynamic parentGB = gb.GeometricBounds;
                        dynamic childGB = ItemFromId(Document, tmpContainerId).GeometricBounds;
                        if (Math.Abs(parentGB[3] - childGB[3]) < Math.Abs(parentGB[1] - childGB[1])) TMP.MagnetPos.Add("right", childGB[3]);
                        else TMP.MagnetPos.Add("left", childGB[1]);

                        if (Math.Abs(parentGB[2] - childGB[2]) < Math.Abs(parentGB[0] - childGB[0])) TMP.MagnetPos.Add("bottom", childGB[2]);
                        else TMP.MagnetPos.Add("top", childGB[0]);

                        Log.Info("id found when checking container of picture : " + tmpContainerId);
                    }
                }
                else if (TMP.Kind == "containing")
                {
                    dynamic DocContainer;
                    if (container is Story) DocContainer = container.TextContainers.LastItem();
                    else DocContainer = container;
                    TMP.OriginalGB = DocContainer.GeometricBounds;
                    dynamic opg = TMP.OriginalGB;
                    Spread tmp = DocContainer.ParentPage.Parent;

                    var ChildrenList = tmp.PageItems;
                    int Id = DocContainer.Id;
                    double Width = opg[3] - opg[1];
                    double Height = opg[2] - opg[0];
                    double PercW = Width * 5 / 100;
                    double PercH = Height * 5 / 100;
                    for (int i = 1, j = ChildrenList.Count; i <= j; i++)
                    {
                        dynamic curChild = ChildrenList[i];
                        if (curChild.Id != Id)
                        {
                            dynamic curGB = curChild.GeometricBounds;
                            if (curGB[2] <= opg[2] + PercH
                                && curGB[0] >= opg[0] - PercH
                                && curGB[1] >= opg[1] - PercW
                                && curGB[3] <= opg[3] + PercW
                                && curGB[2] > opg[2] - FitBottom)
                                TMP.ContainingItem.Add(curChild);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException(string.Format("Could not get the Magnet position for the item {0}", container.Id), ex);
                TMP.Kind = string.Empty;
            }
            return TMP;
        }
        #endregion
    }
}
