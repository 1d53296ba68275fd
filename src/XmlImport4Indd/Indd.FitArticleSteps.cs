/*
 * Three passes over the layout XML built by FitArticle, each loading a stream into an XmlDocument
 * and returning a new rewound stream. FitArticleItemSort runs an XSLT stylesheet stored as a
 * resource. FitArticleSetContainer tags each item by whether another item on its page lies inside
 * it or surrounds it. FitArticleFit vertically fits simple text frames in the live document,
 * shifts everything below them by the change in height, and keeps the XML bounds in step with the
 * document.
 */
using InDesignServer;
using NLog;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Xsl;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        private Stream FitArticleItemSort(Stream streamIn)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver set, loading does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            streamIn.Seek(0, SeekOrigin.Begin);
            doc.Load(streamIn);

            XsltSettings xsltSettings = new XsltSettings();
            // Allows msxsl:script blocks in the stylesheet to run.
            xsltSettings.EnableScript = true;

            XslCompiledTransform xslt = new XslCompiledTransform();
            XmlDocument xslItemSort = new XmlDocument();
            xslItemSort.LoadXml(Properties.Resources.FitArticleSort);
            xslt.Load(xslItemSort, xsltSettings, null);

            Stream resultStream = new MemoryStream();
            try
            {
                // The writer uses the stylesheet's own output settings. Disposing it flushes the
                // result into resultStream before the stream is rewound.
                using (XmlWriter writer = XmlWriter.Create(resultStream, xslt.OutputSettings))
                {
                    xslt.Transform(doc, writer);
                }
            }
            catch (Exception e)
            {
                // On a transform failure, the error is logged and null is returned instead of a
                // stream.
                Log.ErrorException("Could not transform the document", e);
                return null;
            }

            resultStream.Seek(0, SeekOrigin.Begin);

            return resultStream;
        }

        private Stream FitArticleSetContainer(Stream streamIn)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            streamIn.Seek(0, SeekOrigin.Begin);
            doc.Load(streamIn);

            XmlNodeList XmlPages = doc.SelectNodes("//Page");
            foreach (XmlNode page in XmlPages)
            {
                //<Item Id="2351" Kind="Text" Side="Left" Height="575" Width="125" Top="318" Left="40">
                XmlNodeList XmlItems = page.SelectNodes("Item");
                // Each item is compared only with its siblings on the same page. Container is
                // tested first, so an item that both encloses another and sits inside a third is
                // tagged Container and gets no Container reference.
                foreach (XmlNode item in XmlItems)
                {
                    double top = XML.GetAttributeToDouble("Top", item);
                    double left = XML.GetAttributeToDouble("Left", item);
                    double bottom = XML.GetAttributeToDouble("Bottom", item);
                    double right = XML.GetAttributeToDouble("Right", item);
                    string id = XML.GetAttribute("Id", item);


                    //extra screen space to find items on the fringe
                    double screenDelta = 10;
                    // Widening by 10 on each side lets near-touching edges count. Example: an item
                    // at top 100, left 50, bottom 300, right 250 is a Container when another item
                    // sits at 95, 45, 200, 240, since 95 >= 90, 45 >= 40, 200 <= 310 and 240 <=
                    // 260. That other item is then Containing, with the first as its Container.
                    double topPlusDelta = top + screenDelta;
                    double topMinusDelta = top - screenDelta;
                    double leftPlusDelta = left + screenDelta;
                    double leftMinusDelta = left - screenDelta;
                    double bottomPlusDelta = bottom + screenDelta;
                    double bottomMinusDelta = bottom - screenDelta;
                    double rightPlusDelta = right + screenDelta;
                    double rightMinusDelta = right - screenDelta;

                    XmlAttribute type = doc.CreateAttribute("Type");
                    // XPath 1.0 converts both sides of >= and <= to numbers, so the quoted bounds
                    // compare numerically. The Id test is a string comparison that only excludes
                    // the item itself.
                    if (page.SelectNodes(string.Format(CultureInfo.InvariantCulture, "Item[@Top>='{0}' and @Left>='{1}' and @Bottom<='{2}' and @Right<='{3}' and @Id!='{4}']", topMinusDelta, leftMinusDelta, bottomPlusDelta, rightPlusDelta, id)).Count > 0)
                    {
                        type.Value = "Container";

                    }
                    else if (page.SelectNodes(string.Format(CultureInfo.InvariantCulture, "Item[@Top<='{0}' and @Left<='{1}'  and @Bottom>='{2}' and @Right>='{3}' and @Id!='{4}']", topPlusDelta, leftPlusDelta, bottomMinusDelta, rightMinusDelta, id)).Count > 0)
                    {
                        type.Value = "Containing";
                        // When several items enclose this one, the first in document order becomes
                        // its Container.
                        XmlNode container = page.SelectSingleNode(string.Format(CultureInfo.InvariantCulture, "Item[@Top<='{0}' and @Left<='{1}'  and @Bottom>='{2}' and @Right>='{3}' and @Id!='{4}']", topPlusDelta, leftPlusDelta, bottomMinusDelta, rightMinusDelta, id));
                        XmlAttribute containerRef = doc.CreateAttribute("Container");
                        containerRef.Value = XML.GetAttribute("Id", container);
                        item.Attributes.Append(containerRef);
                    }
                    else
                    {
                        type.Value = "Simple";
                    }
                    item.Attributes.Append(type);
                }
            }

            {
                Stream resultStream = new MemoryStream();
                doc.Save(resultStream);
                resultStream.Seek(0, SeekOrigin.Begin);
                return resultStream;
            }
        }

        private Stream FitArticleFit(Stream streamIn)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            streamIn.Seek(0, SeekOrigin.Begin);
            doc.Load(streamIn);


            XmlNodeList XmlPages = doc.SelectNodes("//Page");
            foreach (XmlNode page in XmlPages)
            {
                //<Item Id="2351" Kind="Text" Type="Simple" Side="Left" Height="575" Width="125" Top="318" Left="40">
                XmlNodeList XmlItems = page.SelectNodes("Item[@Kind='Text' and @Type='Simple']");
                foreach (XmlNode xmlItem in XmlItems)
                {
                    // The Id attribute links the XML item back to its live frame in the document,
                    // which is then fitted in place.
                    int ItemID = XML.GetAttributeToInt("Id", xmlItem);
                    TextFrame innTextFrame = ItemFromId(Document, ItemID);
                    dynamic originalBounds = innTextFrame.GeometricBounds;
                    FitTextFrame(innTextFrame, idFitSpecial.idVerticalFit);
                    dynamic fittedBounds = innTextFrame.GeometricBounds;
                    // A negative delta means the frame shrank. Example: a bottom at 300 fitted to
                    // 260 gives -40, and an item whose Top is 320 then moves up to 280.
                    double deltaBottom = fittedBounds[2] - originalBounds[2];
                    double originalBottom = XML.GetAttributeToDouble("Bottom", xmlItem);
                    xmlItem.Attributes["Top"].Value = fittedBounds[0].ToString(CultureInfo.InvariantCulture);
                    xmlItem.Attributes["Bottom"].Value = fittedBounds[2].ToString(CultureInfo.InvariantCulture);
                    

                    // Every item on the page whose Top is at or below the frame's former bottom is
                    // moved, whatever its kind or type. The selection uses the bottom as recorded
                    // in the XML, while the shift uses the live bounds.
                    XmlNodeList XmlItemsToMove = page.SelectNodes(string.Format(CultureInfo.InvariantCulture, "Item[@Top>={0}]", originalBottom));
                    foreach (XmlNode xmlItemToMove in XmlItemsToMove)
                    {
                        int ItemToMoveID = XML.GetAttributeToInt("Id", xmlItemToMove);
                        dynamic itemToMove = ItemFromId(Document, ItemToMoveID);
                        // Move By takes a horizontal and a vertical offset, so items shift only
                        // vertically. Their new Top and Bottom are written back so later frames on
                        // the page see current positions.
                        itemToMove.Move(By: new double[] { 0, deltaBottom });
                        var bounds = itemToMove.GeometricBounds;
                        xmlItemToMove.Attributes["Top"].Value = bounds[0].ToString(CultureInfo.InvariantCulture);
                        xmlItemToMove.Attributes["Bottom"].Value = bounds[2].ToString(CultureInfo.InvariantCulture);
                    }
                }
                FitArticleFitRecursive(doc, page);
            }

            {
                Stream resultStream = new MemoryStream();
                doc.Save(resultStream);
                resultStream.Seek(0, SeekOrigin.Begin);
                return resultStream;
            }
        }

        private void FitArticleFitRecursive(XmlDocument doc, XmlNode xmlNode)
        {
            //<Item Id="2351" Kind="Text" Type="Simple" Side="Left" Height="575" Width="125" Top="318" Left="40">
            XmlNodeList contentItems = xmlNode.SelectNodes("Item[@Kind='Text' and @Type='Container']");
            foreach (XmlNode containerItem in contentItems)
            {
                int ItemID = XML.GetAttributeToInt("Id", containerItem);
            }
        }
    }
}
