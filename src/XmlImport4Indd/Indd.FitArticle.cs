/*
 * Exports the page layout of the open document to an XML file and adjusts text frames along the
 * way. FitArticle writes each page and its text and image items into an in-memory XML tree. It
 * then passes that stream through three steps in a fixed order: an XSLT sort, tagging items as
 * container, contained or simple, and vertical fitting of simple text frames, which moves the
 * items below them. The final stream is saved to the target path. GetMargin separately works out a
 * page's four margins from its ruler guides, falling back to the page's margin settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using InDesignServer;

using NLog;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        /// <summary>
        /// Returns margins as [top, left, bottom, right]. Horizontal guides above half the page
        /// height compete for top, and those at or below it compete for bottom. Vertical guides
        /// left of half the width compete for left, and the rest compete for right. Top and left
        /// keep the smallest position while bottom and right keep the largest, so the guide nearest
        /// each edge wins. Example: a page height of 842 with horizontal guides at 30, 50 and 800
        /// gives a top of 30 and a bottom of 842 - 800 = 42.
        /// </summary>
        private double[] GetMargin(InDesignServer.Document document, int pageNumber)
        {
            Log.Debug($"Get margin for page {pageNumber}");
            // Null marks a side for which no guide has been seen yet.
            var upperMargin = new double?[4] { null, null, null, null };
            InDesignServer.Page thisPage = document.Pages[pageNumber];
            var guides = thisPage.Guides;
            double width = (document.DocumentPreferences.PageWidth) / 2;
            double height = (document.DocumentPreferences.PageHeight) / 2;
            var max = guides.Count;
            // The guide collection is indexed from 1, like the page and item collections walked
            // elsewhere here.
            for (var i = 1; i <= max; ++i)
            {
                InDesignServer.Guide guide = guides[i];
                double loc = guide.Location;

                if (guide.Orientation == idHorizontalOrVertical.idHorizontal)
                {
                    {
                        if (loc < height)
                        {
                            if (!upperMargin[0].HasValue)
                            {
                                upperMargin[0] = loc;
                            }
                            else if (upperMargin[0] > loc && upperMargin[0].HasValue)
                            {
                                upperMargin[0] = loc;
                            }
                        }
                        else
                        {
                            if (!upperMargin[2].HasValue)
                            {
                                upperMargin[2] = loc;
                            }
                            else if (upperMargin[2] < loc && upperMargin[2].HasValue)
                            {
                                upperMargin[2] = loc;
                            }
                        }
                    }

                }
                else
                {
                    //idHorizontalOrVertical.idVertical
                    if (loc < width)
                    {
                        if (!upperMargin[1].HasValue)
                        {
                            upperMargin[1] = loc;
                        }
                        else if (upperMargin[1] > loc && upperMargin[1].HasValue)
                        {
                            upperMargin[1] = loc;
                        }
                    }
                    else
                    {
                        if (!upperMargin[3].HasValue)
                        {
                            upperMargin[3] = loc;
                        }
                        else if (upperMargin[3] < loc && upperMargin[3].HasValue)
                        {
                            upperMargin[3] = loc;
                        }
                    }
                }
            }

            // A side with no matching guide takes the page's own margin preference. Bottom and
            // right guide positions are measured from the top and left edges, so they are
            // subtracted from the page height or width to give a margin.
            var marginToReturn = new double?[4];

            if (!upperMargin[0].HasValue)
            {
                marginToReturn[0] = thisPage.MarginPreferences.Top;
            }
            else
            {
                marginToReturn[0] = Convert.ToDouble(upperMargin[0]);
            }

            if (!upperMargin[1].HasValue)
            {
                marginToReturn[1] = thisPage.MarginPreferences.Left;
            }
            else
            {
                marginToReturn[1] = Convert.ToDouble(upperMargin[1]);
            }

            if (!upperMargin[2].HasValue)
            {
                marginToReturn[2] = thisPage.MarginPreferences.Bottom;
            }
            else
            {
                marginToReturn[2] = document.DocumentPreferences.PageHeight - Convert.ToDouble(upperMargin[2]);
            }

            if (!upperMargin[3].HasValue)
            {
                marginToReturn[3] = thisPage.MarginPreferences.Right;
            }
            else
            {
                marginToReturn[3] = document.DocumentPreferences.PageWidth - Convert.ToDouble(upperMargin[3]);
            }
            var converted = new double[4];
            converted[0] = Convert.ToDouble(marginToReturn[0]);
            converted[1] = Convert.ToDouble(marginToReturn[1]);
            converted[2] = Convert.ToDouble(marginToReturn[2]);

            converted[3] = Convert.ToDouble(marginToReturn[3]);
            return converted;
        }

        /// <summary>
        /// Get an overview for all items on the current document
        /// </summary>
        /// <returns>TRUE = success</returns>
        public bool FitArticle(string targetXml)
        {
            InDesignServer.Document document = this.Document;
            InDesignServer.Pages pages = document.Pages;

            int docPageCount = pages.Count;
            InDesignServer.Page thisPage;
            InDesignServer.PageItems items;

            // The XML is built in a MemoryStream. By default XmlWriter leaves its output stream
            // open when it is closed, so the later steps can still read it.
            System.IO.Stream stream = new System.IO.MemoryStream();
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Encoding = System.Text.Encoding.UTF8;
            settings.Indent = true;
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stream, settings);

            // Layout shape: Document (with a Pages count) contains Page (with a 1-based Number),
            // which contains one Item per text or image frame, with groups flattened by
            // FitArticleItem.
            writer.WriteStartDocument();
            writer.WriteStartElement("Document");
            writer.WriteAttributeString("Pages", docPageCount.ToString());

            for (int loop = 1; loop <= docPageCount; loop++)
            {
                writer.WriteStartElement("Page");
                writer.WriteAttributeString("Number", loop.ToString());

                thisPage = pages[loop];
                items = thisPage.PageItems;
                int iMax = items.Count;
                for (int ii = 1; ii <= iMax; ii++)
                {
                    FitArticleItem(items[ii], writer);
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Flush and Close push the buffered XML into the memory stream before the steps below
            // seek back to its start and load it.
            writer.Flush();
            writer.Close();
            stream.Flush();

            // Each step loads the previous stream from its start and returns a new stream rewound
            // to position 0. The order matters because fitting selects items by the Type attribute
            // that FitArticleSetContainer adds.
            stream = FitArticleItemSort(stream);
            stream = FitArticleSetContainer(stream);
            stream = FitArticleFit(stream);
            FitArticleSaveXML(stream, targetXml);
            stream.Dispose();
            // The result is true whenever the method returns normally; there is no path that
            // returns false.
            return true;
        }

        private void FitArticleSaveXML(Stream xmlStreamOut, string targetXml)
        {
            // FileMode.Create creates the target file or truncates an existing one.
            using (FileStream fileOut = new FileStream(targetXml, System.IO.FileMode.Create))
            {
                // cursor ganz nach vorne
                xmlStreamOut.Seek(0, SeekOrigin.Begin);
                // CopyTo copies only from the current position onward, which is why the seek above
                // is needed.
                xmlStreamOut.CopyTo(fileOut);
            }
        }
    }
}
