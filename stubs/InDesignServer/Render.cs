/*
 * STAND-IN for InDesign Server (see Server.cs): its renderer, which is not rebuilt. A JPEG export
 * is a blank picture of the exported area at the export resolution; a PDF export is a minimal PDF,
 * one page per exported page at its size, holding the pages' text (and the watermark's text when
 * it is visible) as plain text; a snippet export is a document (Files.cs) holding the item and the
 * styles its text uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ID = InDesignServer;

namespace InDesignServerStandIn
{
    internal static class Render
    {
        public static bool IsPdf(string fileName)
        {
            using var stream = File.OpenRead(fileName);
            var head = new byte[4];
            return stream.Read(head, 0, 4) == 4 && Encoding.ASCII.GetString(head) == "%PDF";
        }

        /// <summary>The size of a PDF's first page, in points, from its media box.</summary>
        public static (double Width, double Height) PdfPageSize(string fileName)
        {
            var box = Regex.Match(File.ReadAllText(fileName, Encoding.Latin1), @"/MediaBox\s*\[\s*([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)");
            double Value(int i) => double.Parse(box.Groups[i].Value, CultureInfo.InvariantCulture);
            return (Value(3) - Value(1), Value(4) - Value(2));
        }

        public static void Export(object item, ID.idExportFormat format, string fileName, object preset)
        {
            var document = item is Document d ? d : ((PageItem)item).Document;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            switch (format)
            {
                case ID.idExportFormat.idInDesignSnippet:
                    var holder = new Document(document.Application);
                    ((PageItem)item).CopyTo(holder.AddPage());
                    Files.WriteDocument(holder).Save(fileName);
                    break;
                case ID.idExportFormat.idJPG:
                    // an item's bounds, or a page (all pages are of the document's size)
                    var jpeg = document.Application.JPEGExportPreferences;
                    double[] area = item is PageItem pageItem ? pageItem.Bounds
                        : new double[] { 0, 0, Convert.ToDouble(document.DocumentPreferences.PageHeight), Convert.ToDouble(document.DocumentPreferences.PageWidth) };
                    double scale = jpeg.ExportResolution / 72;
                    using (var bitmap = new System.Drawing.Bitmap(Math.Max(1, (int)Math.Round((area[3] - area[1]) * scale)), Math.Max(1, (int)Math.Round((area[2] - area[0]) * scale))))
                    {
                        using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                            graphics.Clear(System.Drawing.Color.White);
                        bitmap.SetResolution((float)jpeg.ExportResolution, (float)jpeg.ExportResolution);
                        bitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                    break;
                case ID.idExportFormat.idPDFType:
                    // the page range names pages of the exported document, or none for all of them; like the
                    // server, it refuses a range that names none of the document's pages
                    var pages = document.PageList.ToList();
                    string range = Convert.ToString(document.Application.PDFExportPreferences.PageRange);
                    if (range.Length > 0)
                    {
                        pages = pages.Where(p => range.Split(',').Contains(p.Name)).ToList();
                        if (pages.Count == 0)
                            throw new System.Runtime.InteropServices.COMException("Invalid page range: " + range, unchecked((int)0x80070057));
                    }
                    WritePdf(document, pages, fileName, ((PDFExportPreset)preset)?.Name);
                    break;
                default:
                    throw new NotSupportedException("The stand-in does not export " + format);
            }
        }

        private static string Escape(string text) =>
            new string(text.Select(c => c < 32 || c > 126 ? ' ' : c).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");

        /// <summary>A minimal PDF of the pages' text; its creator is the preset used.</summary>
        private static void WritePdf(Document document, List<Page> pages, string fileName, string preset)
        {
            double width = Convert.ToDouble(document.DocumentPreferences.PageWidth), height = Convert.ToDouble(document.DocumentPreferences.PageHeight);
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                $"<< /Creator ({Escape(preset ?? "")}) >>" };
            var kids = new List<string>();
            foreach (var page in pages)
            {
                var content = new StringBuilder();
                foreach (var frame in page.AllItems().OfType<TextFrame>())
                {
                    double y = height - frame.Bounds[0];
                    foreach (var line in ((string)frame.Story.Contents).Split('\r'))
                    {
                        y -= 12;
                        content.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 10 Tf {0} {1} Td ({2}) Tj ET\n", frame.Bounds[1], y, Escape(line));
                    }
                }
                var watermark = document.WatermarkPreferences;
                if (watermark.WatermarkVisibility)
                    content.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 36 Tf {0} {1} Td ({2}) Tj ET\n", width / 4, height / 2, Escape(watermark.WatermarkText));
                objects.Add($"<< /Length {content.Length} >>\nstream\n{content}endstream");
                objects.Add(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>", width, height, objects.Count));
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = $"<< /Type /Pages /Kids [{string.Join(" ", kids)}] /Count {kids.Count} >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                pdf.Append($"{offset:D10} 00000 n \n");
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R /Info 4 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            File.WriteAllText(fileName, pdf.ToString(), Encoding.Latin1);
        }
    }
}
