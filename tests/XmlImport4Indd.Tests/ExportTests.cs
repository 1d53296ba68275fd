using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using InDesignServerStandIn;
using Xunit;

namespace XmlImport4Indd.Tests
{
    public class ExportTests : IDisposable
    {
        private readonly Workspace _workspace = new Workspace();

        public ExportTests()
        {
            _workspace.Application.PdfPresets.Add(new PDFExportPreset { Name = "Press" });
            _workspace.Write("template.indt", "<document width='600' height='800'><story id='10'/><story id='20'><run>Second page</run></story>"
                + "<spread><page><textframe id='11' bounds='50 40 150 340' story='10'/></page></spread>"
                + "<spread><page><textframe id='21' bounds='50 40 150 340' story='20'/></page></spread></document>");
        }

        public void Dispose() => _workspace.Dispose();

        private Indd Import(string header)
        {
            string xml = _workspace.Write("article.xml", "<document><header><template>template.indt</template>" + header + "</header>"
                + "<definition><bloc id='10'><p><chars>Hello</chars></p></bloc></definition></document>");
            var indd = new Indd(xml, _workspace.Configuration) { TemplateFileName = _workspace.Folder, PdfFileName = _workspace.Folder, JpgFileName = _workspace.Folder };
            indd.ImportXml();
            return indd;
        }

        /// <summary>The PDF's page sizes, its text and its creator (the preset): "600x800 600x800|text;text;|preset".</summary>
        private string Pdf(string name)
        {
            string pdf = File.ReadAllText(_workspace.Path(name));
            return string.Join(" ", Regex.Matches(pdf, @"/MediaBox \[0 0 ([\d.]+) ([\d.]+)\]").Select(m => m.Groups[1].Value + "x" + m.Groups[2].Value))
                + "|" + string.Concat(Regex.Matches(pdf, @"\((.*?)\) Tj").Select(m => m.Groups[1].Value + ";"))
                + "|" + Regex.Match(pdf, @"/Creator \((.*?)\)").Groups[1].Value;
        }

        private (int Width, int Height) Jpeg(string name)
        {
            using var image = System.Drawing.Image.FromFile(_workspace.Path(name));
            return (image.Width, image.Height);
        }

        [Fact]
        public void TheHeaderExportsTheDocumentToPdfAndJpeg()
        {
            Import("<pdf>out.pdf</pdf><jpg>out.jpg</jpg><pdfPresetName>Press</pdfPresetName>");

            Assert.Equal("600x800 600x800|Hello;Second page;|Press", Pdf("out.pdf"));
            Assert.Equal((800, 1067), Jpeg("out.jpg"));
        }

        [Fact]
        public void APageIsExportedAlone()
        {
            var indd = Import("");
            indd.ExportItem(indd.Document.Pages[2], _workspace.Path("page.pdf"), Indd.idExport.idPDF, "Press");
            Assert.Equal("600x800|Second page;|Press", Pdf("page.pdf"));
        }

        [Fact]
        public void AFailedExportIsReportedAndTheWatermarkUnset()
        {
            var indd = Import("<watermarkexport/>");
            _workspace.Write("blocked", "");
            string fileName = _workspace.Path("blocked/out");

            Assert.Throws<IOException>(() => indd.ExportItem(indd.Document, fileName, Indd.idExport.idPDF, "Press"));
            Assert.False(((Document)indd.Document).WatermarkPreferences.WatermarkVisibility);
            Assert.Throws<IOException>(() => { indd.ExportItem(indd.Document.Pages[1].PageItems[1], fileName, Indd.idExport.idJPEG, "Press"); });
        }

        [Fact]
        public void AnItemIsExportedOnAPageOfItsSizeWithItsBleed()
        {
            var indd = Import("");
            // a page export before it leaves its page range set
            indd.ExportItem(indd.Document.Pages[2], _workspace.Path("page.pdf"), Indd.idExport.idPDF, "Press");
            var frame = indd.Document.Pages[1].PageItems[1];
            indd.ExportItem(frame, _workspace.Path("item"), Indd.idExport.idBoth, "Press");

            Assert.Equal("320x120|Hello;|Press", Pdf("item.pdf"));
            Assert.Equal((427, 160), Jpeg("item.jpg"));
            Assert.Single(_workspace.Application.OpenDocuments);
            Assert.Empty(_workspace.Application.Presets);
        }

        [Fact]
        public void AMissingPresetFallsBackToTheFirst()
        {
            var indd = Import("<pdf>out.pdf</pdf>");
            Assert.EndsWith("|[High Quality Print]", Pdf("out.pdf"));
        }

        [Fact]
        public void TheWatermarkIsSetForTheExportThenUnset()
        {
            var indd = Import("<pdf>out.pdf</pdf><watermarkexport/>");

            Assert.Contains("SAMPLEPRESS;", Pdf("out.pdf"));
            var watermark = ((Document)indd.Document).WatermarkPreferences;
            Assert.False(watermark.WatermarkVisibility);
            Assert.Equal((20, -45), (watermark.WatermarkOpacity, watermark.WatermarkRotation));
        }

        [Fact]
        public void JpegPreferencesAreRestoredAfterTheExport()
        {
            var preferences = _workspace.Application.JPEGExportPreferences;
            preferences.ExportResolution = 300;
            Import("<jpg>out.jpg</jpg>");
            Assert.Equal((800, 1067), Jpeg("out.jpg"));
            Assert.Equal(300, preferences.ExportResolution);
        }
    }
}
