/*
 * Computes page and folio numbers for page items, paragraphs and hyperlink destinations, and turns
 * a watermark XML node into document watermark settings. GetPageNumber resolves the item to a
 * frame, then counts whole page widths from the left of that frame's spread. GetFolioNumber adds
 * the start number of the first page's section. InitWatermark fills in defaults, SetWatermark
 * copies them onto the document's preferences, and UnsetWatermark hides the watermark again.
 */
using InDesignServer;
using System;
using System.Xml;
using NLog;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        public int GetPageNumber(dynamic item)
        {
            dynamic firstElement = null;
            dynamic destinationText;
            dynamic firstSpread;
            int pageOffset;
            double pagePosition;
            int pageNumber;

            // On récupère la première page des hyperliens
            if (item is InDesignServer.HyperlinkTextDestination)
            {
                destinationText = item.DestinationText;
                firstElement = destinationText.Paragraphs[1].ParentTextFrames[1];
            }
            else if (item is InDesignServer.Paragraph)
            {
                firstElement = item.ParentTextFrames[1];
            }
            else
            {
                firstElement = item;
            }

            firstSpread = firstElement.ParentPage.Parent;
            // GeometricBounds[1] is the frame's left edge within the spread. Example: the spread's
            // first page at document offset 4 with PageWidth 595 and a left edge of 650 gives 5 +
            // trunc(650 / 595) = 6.
            pageOffset = firstSpread.Pages.FirstItem().DocumentOffset + 1;
            pagePosition = firstElement.GeometricBounds[1];
            pageNumber = pageOffset + Convert.ToInt32(Math.Truncate(pagePosition / PageWidth));
            return pageNumber;
        }

        // Récupère le folio de la page
        public int GetFolioNumber(dynamic item)
        {
            // Only the section of the document's first page is read, so page 6 in a document whose
            // numbering starts at 3 gets folio 8.
            int pageStart = Document.Pages[1].AppliedSection.PageNumberStart;
            return pageStart + GetPageNumber(item) - 1;
        }

        private void SetWatermark(Document document, Watermark watermark)
        {
            // Set watemark
            try
            {
                // A null watermark leaves the document unchanged. Any failure while setting the
                // preferences is logged, not thrown.
                if (watermark != null)
                {
                    WatermarkPreference wp = document.WatermarkPreferences;

                    wp.WatermarkVisibility = watermark.WatermarkVisibility;
                    wp.WatermarkVerticalPosition = watermark.WatermarkVerticalPosition;
                    wp.WatermarkHorizontalPosition = watermark.WatermarkHorizontalPosition;
                    wp.WatermarkOpacity = watermark.WatermarkOpacity;
                    wp.WatermarkRotation = watermark.WatermarkRotation;
                    wp.WatermarkText = watermark.WatermarkText;

                    // Printing and drawing behind content are turned on whatever the Watermark
                    // object holds.
                    wp.WatermarkDoPrint = true;
                    wp.WatermarkDrawInBack = true;

                    Log.Info(string.Format("Watermark {0} printed", wp.WatermarkText));
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException("Could not set the watermark", ex);
            }
        }

        private void UnsetWatermark(Document document)
        {
            WatermarkPreference wp;

            wp = document.WatermarkPreferences;
            // Clears visibility, printing and drawing behind content, but keeps the text, which is
            // still logged.
            wp.WatermarkVisibility = false;
            wp.WatermarkDoPrint = false;
            wp.WatermarkDrawInBack = false;

            Log.Info(string.Format("Watermark {0} unsetted", wp.WatermarkText));
        }

        public Watermark InitWatermark(XmlNode xmlWatermark)
        {
            // Si watermark: on le crée pour l'appliquer sur tout document

            if (xmlWatermark != null)
            {
                Watermark wm = new Watermark();

                wm.WatermarkVisibility = true;
                wm.WatermarkVerticalPosition = idWatermarkVerticalPositionEnum.idWatermarkVCenter;
                wm.WatermarkHorizontalPosition = idWatermarkHorizontalPositionEnum.idWatermarkHCenter;

                // Opacité par défaut : 20 %
                int opacity = XML.GetAttributeToInt("opacity", xmlWatermark);
                // A result of 0 is treated as unset and replaced. Rotation follows the same rule
                // with -45, and an empty text becomes "SAMPLEPRESS".
                if (opacity == 0) opacity = 20;
                wm.WatermarkOpacity = opacity;

                // Rotation par défaut : -45 degrés
                int rotation = XML.GetAttributeToInt("rotation", xmlWatermark);
                if (rotation == 0) rotation = -45;
                wm.WatermarkRotation = rotation;

                // On récupère le texte du watermark
                string watermarkText = XML.GetAttribute("text", xmlWatermark);
                if (string.IsNullOrEmpty(watermarkText)) watermarkText = "SAMPLEPRESS";
                wm.WatermarkText = watermarkText;

                Log.Info(string.Format("Watermark {0} configured", wm.WatermarkText));

                return wm;
            }
            else
            {
                return null;
            }
        }
    }
}
