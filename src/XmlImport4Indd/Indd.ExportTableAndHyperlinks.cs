/*
 * Exports a table to PDF, JPEG or both through a temporary document sized to the table, and looks
 * up hyperlink anchors by name. ExportTable rebuilds a same-named document preset and lays one
 * text frame over the whole page. It copies the given character into that frame, exports, then
 * closes the document unsaved and deletes the preset. GetAnchorText tries hyperlink text sources
 * before text destinations.
 */
using InDesignServer;
using NLog;
using System;
using System.Reflection;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        public void ExportTable(string fileName, Table table, Character character, idExport export = idExport.idPDF | idExport.idJPEG, string preset = null)
        {
            if (string.IsNullOrEmpty(preset))
            {
                preset = PdfPresetName;
            }

            // Border strokes straddle the table edge, so half of each side's stroke weight is
            // added: a 300-wide table with 2-point left and right borders gives 302.
            double width = table.Width + (table.LeftBorderStrokeWeight + table.RightBorderStrokeWeight) / 2;
            double height = table.Height + (table.TopBorderStrokeWeight + table.BottomBorderStrokeWeight) / 2;

            DocumentPreset documentPreset = null;

            try
            {
                documentPreset = Application.DocumentPresets[preset];
            }
            catch
            {
                Log.Info($"Preset {preset} not found");
            }

            // A missing preset is only logged. A preset with that name is deleted and recreated so
            // its page matches the table exactly, with no border.
            if (documentPreset != null)
            {
                documentPreset.Delete();
            }

            documentPreset = Application.DocumentPresets.Add();
            documentPreset.ColumnCount = 1;
            documentPreset.Name = preset;
            documentPreset.ColumnGutter = 0;
            documentPreset.DocumentBleedBottomOffset = 0;
            documentPreset.DocumentBleedInsideOrLeftOffset = 0;
            documentPreset.DocumentBleedOutsideOrRightOffset = 0;
            documentPreset.DocumentBleedTopOffset = 0;
            documentPreset.Left = 0;

            // Orientation follows the shape, and equal width and height gives landscape.
            if (height > width)
            {
                documentPreset.PageOrientation = idPageOrientation.idPortrait;
            }
            else
            {
                documentPreset.PageOrientation = idPageOrientation.idLandscape;
            }

            documentPreset.Right = 0;
            documentPreset.SlugBottomOffset = 0;
            documentPreset.SlugInsideOrLeftOffset = 0;
            documentPreset.SlugRightOrOutsideOffset = 0;
            documentPreset.SlugTopOffset = 0;
            documentPreset.Top = 0;
            documentPreset.Bottom = 0;

            documentPreset.PageHeight = height;
            documentPreset.PageWidth = width;

            // The document is built from the preset just made, so its page size is width by
            // height.
            var document = Application.Documents.Add(preset);

            try
            {
                var marginPreferences = document.MarginPreferences;
                marginPreferences.Left = 0;
                marginPreferences.Right = 0;
                marginPreferences.Top = 0;
                marginPreferences.Bottom = 0;
                marginPreferences.ColumnCount = 1;

                // One text frame is added and stretched to the page bounds 0,0,height,width.
                InDesignServer.TextFrame textFrame = document.TextFrames.Add(
                       Type.Missing,
                       idLocationOptions.idAtBeginning,
                       document);

                dynamic bounds = textFrame.GeometricBounds;

                bounds[0] = 0;
                bounds[1] = 0;
                bounds[2] = height;
                bounds[3] = width;

                textFrame.GeometricBounds = bounds;

                var texts = textFrame.Texts;
                // The given character is duplicated to the start of the frame's first text object;
                // the table argument is used only for sizing.
                character.Duplicate(idLocationOptions.idAtBeginning, texts[1]);
                if ((idExport.idPDF & export) == idExport.idPDF)
                {
                    ExportItemToPdf(document, fileName, preset, null);
                }
                if ((idExport.idJPEG & export) == idExport.idJPEG)
                {
                    // The JPEG is taken from the text frame, while the PDF is taken from the whole
                    // document.
                    ExportItemToJpg(textFrame, fileName, null);
                }
            }
            finally
            {
                // The temporary document is closed unsaved and the preset deleted even when an
                // export throws; the exception itself still propagates.
                document.Close(idSaveOptions.idNo, Missing.Value, Missing.Value, false);

                documentPreset.Delete();
            }
        }

        public object GetAnchorText(Document document, string name)
        {
            // Sources are searched first. A destination is returned only when no source has that
            // name, and null when neither matches.
            HyperlinkTextSource anchorTextSource = GetAnchorTextSource(document, name);
            if (anchorTextSource == null)
            {
                HyperlinkTextDestination anchorTextDestination = GetAnchorTextDestination(document, name);
                if (anchorTextDestination == null)
                {
                    return null;
                }

                return anchorTextDestination;
            }

            return anchorTextSource;
        }

        public HyperlinkTextSource GetAnchorTextSource(Document document, string name)
        {
            HyperlinkTextSources sources = document.HyperlinkTextSources;
            HyperlinkTextSource textSource = null;
            int count = sources.Count;
            // This is a linear 1-based scan that returns the first source whose name equals the
            // given one exactly, case included. It returns null if none matches.
            for (int i = 1; i <= count; i++)
            {
                if (sources[i].Name.Equals(name))
                {
                    textSource = sources[i];
                    break;
                }
            }

            return textSource;
        }
    }
}
