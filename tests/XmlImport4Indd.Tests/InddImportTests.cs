using System;
using System.IO;
using System.Linq;
using InDesignServerStandIn;
using Xunit;

namespace XmlImport4Indd.Tests
{
    public class InddImportTests : IDisposable
    {
        private readonly Workspace _workspace = new Workspace();
        private readonly InddImport _import;

        public InddImportTests()
        {
            _import = new InddImport(_workspace.Configuration)
            {
                GabaritsPath = _workspace.Folder, ArticlesPath = _workspace.Folder, ReservePath = _workspace.Folder,
                PagesWorkingPath = _workspace.Folder, PagesPath = _workspace.Folder, EditionsPath = _workspace.Folder, ReferentPath = _workspace.Folder
            };
            // A 600 x 800 template of three columns, and an article snippet of one frame
            _workspace.Write("gabarit.indt", "<document width='600' height='800'><margins top='50' left='40' bottom='50' right='40' columns='3' gutter='10'/>"
                + "<paragraphStyle name='Title' pointSize='20'/><master prefix='A' baseName='Page'><page/></master><spread><page appliedMaster='A-Page'/></spread></document>");
            _workspace.Write("article.idms", "<document><spread><page><textframe id='5' bounds='0 0 100 150' story='4'/></page></spread>"
                + "<story id='4'><run>Hello</run></story></document>");
        }

        public void Dispose()
        {
            _import.Dispose();
            _workspace.Dispose();
        }

        private static double[] Bounds(PageItem item) => Geometry(item.GeometricBounds);

        private static double[] Geometry(object bounds) => ((object[])bounds).Select(Convert.ToDouble).ToArray();

        [Fact]
        public void ImportSnippetsFromFilePlacesContentsAndReservesOnTheirPages()
        {
            _workspace.Picture("photo.png", 200, 100);
            string xml = _workspace.Write("pages.xml", "<pages gabarit='gabarit.indt' output='out.indd' startPage='3'>"
                + "<page id='7' output='p1.indd'>"
                + "<content filePath='article.idms' left='10%' top='20mm'/>"
                + "<reserve id='9' reference='photo.png' left='0' top='0' width='100pt' height='50pt'/>"
                + "<reserve id='10' reference='missing.jpg' name='Ad' left='0' top='300' width='100' height='50'/>"
                + "</page></pages>");

            _import.ImportSnippetsFromFile(xml);

            var document = _workspace.Open("out.indd");
            Assert.Equal(3, document.DocumentPreferences.StartPageNumber);
            var page = (Page)document.Pages[1];
            Assert.Equal("mld#{\"ArticleType\":null,\"ArticleId\":null,\"Source\":null,\"PageId\":\"7\",\"PageName\":\"p1\",\"BlocType\":null,\"AttachToImage\":null}", page.Label);
            var items = page.PageItems.Cast<PageItem>().ToList();
            Assert.Equal(3, items.Count);
            // 10% of the width between the margins, snapped to the first column; 20 mm under the top margin
            Assert.Equal(new[] { 50 + 20 * 2.83464566929, 40, 150 + 20 * 2.83464566929, 190 }, Bounds(items[0]), new Tolerance());
            Assert.Equal("Hello", ((TextFrame)items[0]).Contents);
            // the picture's reserve: sized, the picture fitted inside, labelled
            Assert.Equal(new double[] { 50, 40, 100, 140 }, Bounds(items[1]));
            Assert.Equal(new double[] { 50, 40, 100, 140 }, Geometry(((Rectangle)items[1]).AllGraphics[1].GeometricBounds));
            Assert.Contains("\"ArticleType\":\"res\",\"ArticleId\":\"9\"", items[1].Label);
            // the missing reserve: a labelled placeholder frame naming it
            Assert.Equal(new double[] { 350, 40, 400, 140 }, Bounds(items[2]));
            Assert.StartsWith("Ad\r\n", ((TextFrame)items[2]).Contents);
            Assert.Contains("\"ArticleId\":\"10\"", items[2].Label);
        }

        [Fact]
        public void ImportInddFromFileMergesPageDocumentsWithTheirMasters()
        {
            _workspace.Write("p1.indd", "<document width='600' height='800'><master prefix='B' baseName='Sport'><page><rectangle id='3' bounds='0 0 10 600'/></page></master>"
                + "<spread><page label='first' appliedMaster='B-Sport'><textframe id='5' bounds='100 50 200 250' story='4'/><rectangle id='6' bounds='300 50 400 250'/></page></spread>"
                + "<story id='4'><run>Page one</run></story></document>");
            _workspace.Write("p3.indd", "<document width='600' height='800'><spread><page><textframe id='5' bounds='10 20 30 40' story='4'/></page></spread>"
                + "<story id='4'><run>Page three</run></story></document>");
            string xml = _workspace.Write("edition.xml", "<pages referent='gabarit.indt' output='edition.indd' nbPages='3'>"
                + "<page pageNumber='1' filePath='p1.indd'/><page pageNumber='3' filePath='p3.indd'/></pages>");

            _import.ImportInddFromFile(xml, InddImport.idMaster.idImportMaster);

            var edition = _workspace.Open("edition.indd");
            Assert.Equal(3, edition.Pages.Count);
            var first = (Page)edition.Pages[1];
            Assert.Equal("first", first.Label);
            Assert.Equal("B-p1", ((MasterSpread)first.AppliedMaster).Name);
            Assert.Single(((MasterSpread)first.AppliedMaster).Pages[1].PageItems);
            var items = first.PageItems.Cast<PageItem>().ToList();
            Assert.Equal(new[] { typeof(TextFrame), typeof(Rectangle) }, items.Select(i => i.GetType()));
            Assert.Equal(new double[] { 100, 50, 200, 250 }, Bounds(items[0]));
            Assert.Equal("Page one", ((TextFrame)items[0]).Contents);
            Assert.Empty(((Page)edition.Pages[2]).PageItems);
            Assert.Equal("Page three", ((TextFrame)((Page)edition.Pages[3]).PageItems[1]).Contents);
        }

        [Theory]
        [InlineData(false, 2)]
        [InlineData(true, 4)]
        public void UnMergeInddFileExtractsEachPageKeepingItsNumber(bool isFolio, int pageNumber)
        {
            _workspace.Write("edition.indd", "<document startPage='3'><spread><page label='one'/></spread><spread><page label='two'/></spread><spread><page label='three'/></spread></document>");
            string xml = _workspace.Write("split.xml", $"<pages source='edition.indd'><page pageNumber='{pageNumber}' output='two.indd'/></pages>");

            _import.UnMergeInddFile(xml, isFolio);

            var page = _workspace.Open("two.indd");
            Assert.Equal(1, page.Pages.Count);
            Assert.Equal("two", ((Page)page.Pages[1]).Label);
            Assert.Equal(4, page.DocumentPreferences.StartPageNumber);
        }

        /// <summary>Places the article snippet on a template's page and returns its bounds.</summary>
        private double[] PlaceArticle(string page, string content, InddImport.idMagnet magnet = InddImport.idMagnet.idAutoMagnet, bool useMargin = false)
        {
            _workspace.Write("template.indt", "<document width='600' height='800'><spread>" + page + "</spread></document>");
            string xml = _workspace.Write("place.xml", $"<pages gabarit='template.indt' output='placed.indd'><page><content filePath='article.idms' {content}/></page></pages>");
            _import.ImportSnippetsFromFile(xml, magnet, useMargin);
            return Bounds((PageItem)((Page)_workspace.Open("placed.indd").Pages[1]).PageItems[1]);
        }

        [Theory]
        [InlineData(InddImport.idMagnet.idAutoMagnet, 1, 190)]
        [InlineData(InddImport.idMagnet.idForceMagnet, 1, 40)]
        [InlineData(InddImport.idMagnet.idAutoMagnet, 3, 220)]
        [InlineData(InddImport.idMagnet.idNoMagnet, 3, 190)]
        public void ContentsSnapToTheNearestColumnByTheMagnetRule(InddImport.idMagnet magnet, int columns, double left)
        {
            // columns 160 wide with a gutter of 20 start at 40, 220 and 400
            var bounds = PlaceArticle($"<page><margins top='50' left='40' bottom='50' right='40' columns='{columns}' gutter='20'/></page>", "left='150pt' top='0'", magnet);
            Assert.Equal(left, bounds[1], 3);
        }

        [Theory]
        [InlineData("20mm", 50 + 20 * 2.83464566929)]
        [InlineData("1in", 122)]
        [InlineData("30pt", 80)]
        [InlineData("30px", 80)]
        [InlineData("10%", 120)]
        public void PositionsAreConvertedFromTheirUnitUnderTheMargin(string top, double expected)
        {
            var bounds = PlaceArticle("<page><margins top='50' left='40' bottom='50' right='40'/></page>", $"left='0' top='{top}'");
            Assert.Equal(expected, bounds[0], 3);
        }

        [Fact]
        public void GuidesNearestTheEdgesGiveTheMarginsOverTheMarginPreferences()
        {
            var bounds = PlaceArticle("<page><margins top='50' left='40' bottom='50' right='40'/>"
                + "<guide orientation='horizontal' location='90'/><guide orientation='horizontal' location='70'/><guide orientation='vertical' location='30'/></page>",
                "left='0' top='0'");
            Assert.Equal(new double[] { 70, 30 }, bounds.Take(2));
            // positions relative to the page when the margins are not used
            bounds = PlaceArticle("<page><margins top='50' left='40' bottom='50' right='40'/></page>", "left='0' top='10%'", InddImport.idMagnet.idNoMagnet, true);
            Assert.Equal(new double[] { 80, 0 }, bounds.Take(2));
        }

        [Fact]
        public void AMissingContentFileStopsTheComposition()
        {
            string xml = _workspace.Write("pages.xml", "<pages gabarit='gabarit.indt' output='out.indd'><page><content filePath='none.idms'/></page></pages>");
            var error = Assert.Throws<Exception>(() => _import.ImportSnippetsFromFile(xml));
            Assert.Equal($"The file {_workspace.Path("none.idms")} does not exist", error.Message);
            Assert.False(File.Exists(_workspace.Path("out.indd")));
        }

        [Fact]
        public void AReferentGivesTheTemplateAndItsStyles()
        {
            _workspace.Write("referent.indd", "<document width='300' height='400'><paragraphStyle name='Lead' pointSize='14'/><swatch name='Red'/></document>");
            string xml = _workspace.Write("pages.xml", "<pages referent='referent.indd' gabarit='gabarit.indt' output='out.indd'><page/></pages>");

            _import.ImportSnippetsFromFile(xml);
            // the referent folder stays the same for the next composition
            _import.ImportSnippetsFromFile(xml);

            var document = _workspace.Open("out.indd");
            Assert.Equal(300d, document.DocumentPreferences.PageWidth);
            Assert.Equal("Lead", ((Style)document.ParagraphStyles["Lead"]).Name);
            Assert.Equal("Red", ((Style)document.Swatches["Red"]).Name);
        }

        [Fact]
        public void ApplyingMastersTakesTheTargetsMasterOfTheSameName()
        {
            _workspace.Write("p1.indd", "<document><master prefix='A' baseName='Page'><page/></master><spread><page appliedMaster='A-Page'><rectangle bounds='1 2 3 4'/></page></spread></document>");
            string xml = _workspace.Write("edition.xml", "<pages referent='gabarit.indt' output='edition.indd'><page pageNumber='1' filePath='p1.indd'/></pages>");
            _workspace.Write("gabarit.indt", "<document><master prefix='A' baseName='Page'><page/></master><master prefix='B' baseName='Other'><page/></master>"
                + "<spread><page appliedMaster='B-Other'/></spread></document>");

            _import.ImportInddFromFile(xml, InddImport.idMaster.idApplyMaster);

            var edition = _workspace.Open("edition.indd");
            Assert.Equal("A-Page", ((MasterSpread)((Page)edition.Pages[1]).AppliedMaster).Name);
            Assert.Equal(2, edition.MasterSpreads.Count);
        }

        [Fact]
        public void APdfReserveIsPlacedAndFittedToItsSize()
        {
            _workspace.Write("ad.pdf", "%PDF-1.4\n1 0 obj << /Type /Page /MediaBox [0 0 200 100] >> endobj\n%%EOF\n");
            string xml = _workspace.Write("pages.xml", "<pages gabarit='gabarit.indt' output='out.indd'><page>"
                + "<reserve id='3' reference='ad.pdf' left='0' top='0' width='100' height='100'/></page></pages>");

            _import.ImportSnippetsFromFile(xml, InddImport.idMagnet.idNoMagnet);

            var frame = (Rectangle)((Page)_workspace.Open("out.indd").Pages[1]).PageItems[1];
            Assert.Equal(new double[] { 50, 40, 150, 140 }, Bounds(frame));
            Assert.Equal(new double[] { 50, 40, 100, 140 }, Geometry(frame.AllGraphics[1].GeometricBounds));
        }

        [Fact]
        public void ImportingAnExternalDocumentAtALeftKeepsItsTop()
        {
            _workspace.Write("p1.indd", "<document><spread><page><rectangle bounds='100 50 200 250'/></page></spread></document>");
            var target = _import.LoadDocument(_workspace.Path("gabarit.indt"));

            _import.ImportExternalIndd(target, _workspace.Path("p1.indd"), left: 10);
            _import.ImportExternalIndd(target, _workspace.Path("p1.indd"), top: 20);

            var items = ((Page)target.Pages[1]).PageItems.Cast<PageItem>().ToList();
            Assert.Equal(new double[] { 100, 10, 200, 210 }, Bounds(items[0]));
            Assert.Equal(new double[] { 20, 50, 120, 250 }, Bounds(items[1]));
        }

        private class Tolerance : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double x, double y) => Math.Abs(x - y) < 0.001;
            public int GetHashCode(double value) => 0;
        }
    }
}
