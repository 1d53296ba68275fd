using System;
using System.Linq;
using System.Xml.Linq;
using InDesignServerStandIn;
using Xunit;

namespace XmlImport4Indd.Tests
{
    /// <summary>Tables, fit options, crops, magnets and the article overview.</summary>
    public class LayoutTests : IDisposable
    {
        private readonly Workspace _workspace = new Workspace();

        public LayoutTests()
        {
            _workspace.Write("template.indt", "<document width='600' height='800'><swatch name='Red'/><story id='10'/><story id='20'/>"
                + "<spread><page><textframe id='11' bounds='50 40 100 300' story='10'/><textframe id='21' bounds='200 40 400 560' story='20'/>"
                + "<rectangle id='30' bounds='450 40 650 300'/></page></spread></document>");
            _workspace.Picture("photo.png", 260, 200);
        }

        public void Dispose() => _workspace.Dispose();

        private static readonly string LongText = string.Concat(Enumerable.Repeat("word ", 300));

        private Indd Import(string definition)
        {
            string xml = _workspace.Write("article.xml", "<document><header><template>template.indt</template></header><definition>" + definition + "</definition></document>");
            var indd = new Indd(xml, _workspace.Configuration) { TemplateFileName = _workspace.Folder };
            indd.ImportXml();
            return indd;
        }

        private static PageItem Item(Indd indd, int id) => indd.Document.AllPageItems.Cast<PageItem>().Single(i => i.Id == id);

        private static double[] Bounds(object item) => ((object[])((dynamic)item).GeometricBounds).Select(Convert.ToDouble).ToArray();

        private static Table Table(Indd indd) => ((Story)indd.Document.Stories.Cast<Story>().First(s => s.Id == 20)).TableList.Single();

        [Fact]
        public void ATableIsBuiltWithItsMergesWidthsAndCells()
        {
            var indd = Import("<bloc id='20'><table width='50%' strokeweight='1' backcolor='Red'>"
                + "<tr height='20' verticaljustification='centeralign'><td colspan='2' width='100'><p><chars>Head</chars></p></td><td><p><chars>X</chars></p></td></tr>"
                + "<tr><td rowspan='2'><p><chars>A</chars></p></td><td><p><chars>B</chars></p></td><td width='50' backcolor='Red' verticaljustification='bottomalign'><p><chars>W</chars></p></td></tr>"
                + "<tr><td><p><chars>C</chars></p></td><td><p><chars>D</chars></p></td></tr></table><p><chars>After</chars></p></bloc>");
            indd.ExportFileName = _workspace.Path("out.indd");
            indd.CloseTemplate(true);

            // the saved document holds the story and its table as imported
            var story = _workspace.Open("out.indd").Stories.Cast<Story>().First(s => s.Id == 20);
            Assert.Equal("\u0016After", story.Contents);
            var table = story.TableList.Single();
            Assert.Equal(InDesignServer.idVerticalJustification.idBottomAlign, table.CellList[4].VerticalJustification);
            Assert.Equal(new[] { 105d, 105d, 50d }, table.Widths);
            Assert.Equal(new[] { "1:1 2x1 Head", "3:1 1x1 X", "1:2 1x2 A", "2:2 1x1 B", "3:2 1x1 W", "2:3 1x1 C", "3:3 1x1 D" },
                table.CellList.Select(c => $"{c.Name} {c.ColumnSpan}x{c.RowSpan} {c.Contents}"));
            Assert.Equal((20d, InDesignServer.idVerticalJustification.idCenterAlign), (table.Heights[0].Value, table.Justifications[0]));
            Assert.Equal(1, table.TopBorderStrokeWeight);
            Assert.Equal("Red", table.Properties["StartRowFillColor"]);
            Assert.Equal("Red", table.CellList[4].Properties["FillColor"]);
        }

        [Fact]
        public void AFrameFittedToATableIsAsHighAsTheTable()
        {
            var indd = Import("<bloc id='20' fitoptions='verticalfit'><table><tr height='20'><td/></tr><tr height='26.8'><td/></tr></table></bloc>");
            Assert.InRange(Bounds(Item(indd, 21))[2], 200 + 46.8, 200 + 47.8);
        }

        [Fact]
        public void TableWidthsInPointsOrPercentOfTheFrameLessInsetsAndColumns()
        {
            _workspace.Write("template.indt", "<document><story id='20'/><spread><page><textframe id='21' bounds='0 0 200 420' story='20' columns='2' inset='0 10 0 10'/></page></spread></document>");
            Assert.Equal(80d, Table(Import("<bloc id='20'><table width='80'><tr><td/></tr></table></bloc>")).Width);
            // half of a column: (420 / 2 - 12 / 2 - 10) / 2
            Assert.Equal(97d, Table(Import("<bloc id='20'><table width='50%'><tr><td/></tr></table></bloc>")).Width);
            // a table without rows is deleted with its character
            var indd = Import("<bloc id='20'><table/></bloc>");
            Assert.Empty(((Story)indd.Document.Stories[1]).TableList);
            Assert.Equal("", ((Story)indd.Document.Stories[1]).Contents);
        }

        [Fact]
        public void AFittedFrameGrowsToItsTextAndMovesTheItemsItContains()
        {
            _workspace.Write("template.indt", "<document width='600' height='800'><story id='20'/><spread><page><textframe id='21' bounds='200 40 400 560' story='20'/>"
                + "<rectangle id='31' bounds='380 40 398 100'/></page></spread></document>");
            var indd = Import($"<bloc id='20' fitoptions='verticalfit' magnet='containing'><p><chars>{LongText}</chars></p></bloc>");

            // 1500 characters of 6 points in lines of 520 points: 18 lines of 14.4 points
            var frame = Bounds(Item(indd, 21));
            Assert.InRange(frame[2], 200 + 259.2, 200 + 260.2);
            Assert.False(((TextFrame)Item(indd, 21)).Overflows);
            Assert.Equal(380 + frame[2] - 400, Bounds(Item(indd, 31))[0], 6);
        }

        [Fact]
        public void APictureIsCroppedToTheFrame()
        {
            var indd = Import("<image id='30' source='photo.png' crop='0;0;130px;100px'/>");
            // the top-left quarter, scaled twice, fills the frame
            Assert.Equal(new double[] { 450, 40, 850, 560 }, Bounds(((Rectangle)Item(indd, 30)).AllGraphics[1]));
        }

        [Fact]
        public void FitArticleWritesTheOverviewFittingSimpleFramesAndMovingWhatIsBelow()
        {
            _workspace.Write("template.indt", "<document width='600' height='800'><story id='10'/><story id='20'/><spread><page>"
                + "<textframe id='11' bounds='50 40 100 300' story='10'/><rectangle id='12' bounds='150 40 250 300'/>"
                + "<group id='40'><rectangle id='41' bounds='260 40 290 100'><image file='photo.png' bounds='260 40 290 100'/></rectangle>"
                + "<rectangle id='42' bounds='260 120 280 200'><image file='photo.png' bounds='260 120 280 200'/></rectangle></group>"
                + "<textframe id='21' bounds='400 40 600 560' story='20'/><rectangle id='31' bounds='450 100 500 200'/></page></spread></document>");
            var indd = Import($"<bloc id='10'><p><chars>{LongText.Substring(0, 600)}</chars></p></bloc>"
                + "<image id='12' source='photo.png'/><image id='31' source='photo.png'/><bloc id='20'><p><chars>Box</chars></p></bloc>");

            // on a server whose culture writes a decimal comma, the overview's numbers stay readable
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            try
            {
                indd.FitArticle(_workspace.Path("overview.xml"));
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }

            var items = XElement.Load(_workspace.Path("overview.xml")).Element("Page").Elements("Item")
                .ToDictionary(i => (int)i.Attribute("Id"), i => ((string)i.Attribute("Kind"), (string)i.Attribute("Type"), (double)i.Attribute("Top")));
            Assert.Equal(new[] { 11, 12, 41, 42, 21, 31 }, items.Keys);
            Assert.Equal(("Text", "Container"), (items[21].Item1, items[21].Item2));
            Assert.Equal(("Image", "Containing"), (items[31].Item1, items[31].Item2));
            Assert.Equal(("Image", "Simple"), (items[12].Item1, items[12].Item2));
            // 600 characters in lines of 260 points: 14 lines; the picture below moves as much
            double bottom = Bounds(Item(indd, 11))[2];
            Assert.InRange(bottom, 50 + 201.6, 50 + 202.6);
            Assert.Equal(150 + bottom - 100, items[12].Item3, 6);
            // a group's bounds follow its moved items
            Assert.Equal(new[] { 260 + bottom - 100, 40, 290 + bottom - 100, 200 }, Bounds(Item(indd, 40)));
        }
    
        [Theory]
        [InlineData("proportionally", new double[] { 450, 40, 500, 300 })]
        [InlineData("contentToFrame", new double[] { 450, 40, 650, 300 })]
        [InlineData("proportionallyHeight", new double[] { 450, 40, 650, 1080 })]
        [InlineData("proportionallyWidth", new double[] { 450, 40, 500, 300 })]
        [InlineData("centerContent;proportionallyWidth", new double[] { 512.5, 40, 562.5, 300 })]
        [InlineData("centerContent;proportionallyHeight", new double[] { 450, -25, 650, 1015 })]
        public void PicturesFitByTheServersOptionsOrTheLibrarysOwn(string option, double[] expected)
        {
            _workspace.Picture("wide.png", 520, 100);
            var indd = Import($"<image id='30' source='wide.png' fitoptions='{option}'/>");
            Assert.Equal(expected, Bounds(((Rectangle)Item(indd, 30)).AllGraphics[1]));
        }

        [Theory]
        [InlineData("verticalFit", new double[] { 450, 40, 525, 300 })]
        [InlineData("horizontalFit", new double[] { 450, 40, 650, 430 })]
        public void AFrameFitsToItsPictureAlongOneAxis(string option, double[] expected)
        {
            _workspace.Picture("wide.png", 520, 100);
            var indd = Import($"<image id='30' source='wide.png' fitoptions='{option}'/>");
            Assert.Equal(expected, Bounds(Item(indd, 30)));
        }

        [Theory]
        [InlineData("verticalstretch", 10, 100)]
        [InlineData("verticalstretch", 600, 252.6)]
        [InlineData("verticalshrink", 10, 65.4)]
        [InlineData("verticalshrink", 600, 100)]
        public void StretchingGrowsOnlyOverflowingFramesAndShrinkingOnlyTheOthers(string option, int length, double bottom)
        {
            var indd = Import($"<bloc id='10' fitoptions='{option}'><p><chars>{LongText.Substring(0, length)}</chars></p></bloc>");
            Assert.InRange(Bounds(Item(indd, 10 + 1))[2], bottom - 1.01, bottom);
        }

        [Fact]
        public void AHorizontalFitNarrowsTheFrameToItsText()
        {
            // ten characters of 6 points in three lines of 14.4 points at most: four characters a line
            var indd = Import("<bloc id='10' fitoptions='horizontalfit'><p><chars>0123456789</chars></p></bloc>");
            Assert.InRange(Bounds(Item(indd, 11))[3], 40 + 24, 40 + 25);
        }

        [Fact]
        public void AMagnetSnapsToTheFrameOverlappingThePictureMost()
        {
            _workspace.Write("template.indt", "<document width='600' height='800'><spread><page><rectangle id='30' bounds='450 40 650 300'/>"
                + "<textframe id='40' bounds='0 0 40 40'/><textframe id='41' bounds='440 30 470 200'/><textframe id='42' bounds='400 20 700 320'/></page></spread></document>");
            var indd = Import("<image id='30' source='photo.png' magnet='container'/>");
            Assert.Equal(new double[] { 400, 20, 600, 280 }, Bounds(Item(indd, 30)));

            // frames apart from the picture do not hold it
            _workspace.Write("template.indt", "<document width='600' height='800'><spread><page><rectangle id='30' bounds='450 40 650 300'/>"
                + "<textframe id='40' bounds='0 0 40 40'/></page></spread></document>");
            indd = Import("<image id='30' source='photo.png' magnet='container'/>");
            Assert.Equal(new double[] { 450, 40, 650, 300 }, Bounds(Item(indd, 30)));
        }

        [Fact]
        public void ATableIsExportedOnAPageOfItsSize()
        {
            _workspace.Application.PdfPresets.Add(new PDFExportPreset { Name = "Press" });
            var indd = Import("<bloc id='20'><table width='300' strokeweight='2'><tr height='40'><td><p><chars>Cell</chars></p></td></tr><tr height='60'><td/></tr></table></bloc>");
            var story = (Story)indd.Document.Stories.Cast<Story>().First(s => s.Id == 20);

            indd.ExportTable(_workspace.Path("table"), story.TableList[0], story.Characters[1], Indd.idExport.idBoth, "Press");

            Assert.Matches(@"/MediaBox \[0 0 302 102\]", System.IO.File.ReadAllText(_workspace.Path("table.pdf")));
            using (var jpeg = System.Drawing.Image.FromFile(_workspace.Path("table.jpg")))
                Assert.Equal((403, 136), (jpeg.Width, jpeg.Height));
            Assert.Single(_workspace.Application.OpenDocuments);
            Assert.Empty(_workspace.Application.Presets);
        }
    }
}
