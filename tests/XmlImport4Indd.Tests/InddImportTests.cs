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

        private class Tolerance : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double x, double y) => Math.Abs(x - y) < 0.001;
            public int GetHashCode(double value) => 0;
        }
    }
}
