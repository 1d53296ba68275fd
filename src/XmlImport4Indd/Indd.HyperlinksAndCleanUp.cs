/*
 * Looks up hyperlink anchors by name, replaces the text behind a hyperlink source, and deletes
 * pages and frames that are empty. Deletions skip locked items and never remove a document's last
 * page.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using InDesign = InDesignServer;
using System.Xml.XPath;
using NLog;


using XmlImport4Indd;

namespace XmlImport4Indd {
    public partial class Indd: IDisposable {

        /// <summary>
        /// Scans the 1-based destinations collection in order. The first exact, case-sensitive name
        /// match wins, and null means no match.
        /// </summary>
        public InDesign.HyperlinkTextDestination GetAnchorTextDestination(InDesign.Document document, string name) {
            InDesign.HyperlinkTextDestinations anchors = document.HyperlinkTextDestinations;
            InDesign.HyperlinkTextDestination anchor = null;

            for (int i = 1, count = anchors.Count; i <= count; i++) {
                if (anchors[i].Name.Equals(name)) {
                    anchor = anchors[i];
                    break;
                }
            }
            return anchor;
        }

        /// <summary>
        /// Looks the source up by name and hands it to the dynamic overload, which does nothing
        /// when the lookup gives null.
        /// </summary>
        public void ChangeAnchoredText(InDesign.Document document, string hyperlinkName, string text) {
            InDesign.HyperlinkTextSource linkSource = GetAnchorTextSource(document, hyperlinkName);
            ChangeAnchoredText(document, linkSource, text);
            return;
        }

        public void ChangeAnchoredText(InDesign.Document document, dynamic hyperlink, string text) {
            if (hyperlink != null) {
                dynamic linkSource = hyperlink.SourceText;
                // Setting Contents replaces the whole source text at once.
                linkSource.Contents = text;
            }
            return;
        }

        public void RemoveEmptyPages(InDesign.Document doc) {
            InDesign.Pages pages = doc.Pages;
            int pageCount = pages.Count;

            // Walks from the last page down so a deletion never shifts a page not yet visited. The
            // Count check stops once one page remains, so three empty pages end as one.
            for (var i = pageCount; i > 0 && pages.Count > 1; i--) {
                InDesign.Page page = (InDesign.Page)pages[i];
                if (page.AllPageItems.Count == 0) {
                    page.Delete();

                }
            }
        }

        public void RemoveEmptyElements(InDesign.TextFrame item) {
            // A frame is deleted only when its contents are empty and it either starts its thread
            // or holds no texts.
            if (String.IsNullOrEmpty(item.Contents.ToString()) && (item.PreviousTextFrame == null || item.Texts.Count == 0)) {
                if (!item.Locked) {
                    item.Delete();
                }
            }
        }

        public void RemoveEmptyElements(InDesign.Story item) {
            int containerCount = item.TextContainers.Count;
            dynamic containers = item.TextContainers;
            // Containers are visited from last to first so that deleting one leaves the lower
            // indexes valid.
            for (int i = containerCount; i > 0; i--) {
                dynamic container = containers[i];
                if (container is InDesign.TextFrame) {
                    RemoveEmptyElements(container);
                }
            }
        }

        public void RemoveEmptyElements(InDesign.Rectangle item) {
            // Rectangle, oval and polygon frames are deleted when they hold no placed graphic and
            // are not locked.
            if (item.Graphics.Count == 0) {
                if (!item.Locked) {
                    item.Delete();
                }
            }
        }

        public void RemoveEmptyElements(InDesign.Oval item) {
            if (item.Graphics.Count == 0) {
                if (!item.Locked) {
                    item.Delete();
                }
            }
        }

        public void RemoveEmptyElements(InDesign.Polygon item) {
            if (item.Graphics.Count == 0) {
                if (!item.Locked) {
                    item.Delete();
                }
            }
        }
    }
}
