using System;
using System.Linq;
using InDesignServerStandIn;
using Xunit;

namespace XmlImport4Indd.Tests
{
    /// <summary>Indd's public calls on a loaded document: anchors, clean-up, masters, page numbers.</summary>
    public class DocumentTests : IDisposable
    {
        private readonly Workspace _workspace = new Workspace();
        private readonly Indd _indd;
        private readonly Document _document;

        public DocumentTests()
        {
            _workspace.Write("template.indt", "<document width='600' height='800' startPage='5'><swatch name='Red'/>"
                + "<master prefix='A' baseName='Parent'><page><rectangle id='1' bounds='0 0 20 600'/><oval id='4' bounds='20 0 40 40'/></page></master>"
                + "<master prefix='B' baseName='Child' appliedMaster='A-Parent'><page><textframe id='2' bounds='760 0 800 600' story='3'/></page></master>"
                + "<story id='3'><run>Folio</run></story><story id='10'><run end='true'>Intro</run><run>See chapter or index</run></story><story id='20'><run>Next</run></story>"
                + "<spread><page appliedMaster='B-Child'><textframe id='11' bounds='50 40 300 560' story='10'/><textframe id='12' bounds='400 40 450 560'/>"
                + "<textframe id='13' bounds='500 40 550 560' locked='true'/><rectangle id='14' bounds='600 40 700 300'/><oval id='15' bounds='600 300 700 500'/></page></spread>"
                + "<spread><page/></spread><spread><page><textframe id='21' bounds='50 40 100 560' story='20'/></page></spread>"
                + "<xml><element tag='Body' story='10'/></xml>"
                + "<hyperlinkSource name='link' story='10' start='10' end='17'/><hyperlinkSource name='index' story='10' start='21' end='26'/><hyperlinkDestination name='target' story='20' offset='2'/></document>");
            _indd = new Indd(_workspace.Path("article.xml"), _workspace.Configuration);
            _indd.LoadTemplate(_workspace.Path("template.indt"));
            _document = (Document)_indd.Document;
        }

        public void Dispose()
        {
            _indd.Dispose();
            _workspace.Dispose();
        }

        private PageItem Item(int id) => _document.AllPageItems.Cast<PageItem>().Single(i => i.Id == id);

        private Story Story(int id) => _document.Stories.Cast<Story>().Single(s => s.Id == id);

        [Fact]
        public void AnchorsAreFoundByNameAndTheirSourceTextChanged()
        {
            _indd.ChangeAnchoredText(_document, "link", "the last part");

            Assert.Equal("Intro\rSee the last part or index", Story(10).Contents);
            Assert.Equal("the last part", ((HyperlinkTextSource)_indd.GetAnchorTextSource(_document, "link")).SourceText.Contents);
            Assert.Same(_document.HyperlinkTextDestinations[1], _indd.GetAnchorTextDestination(_document, "target"));
            Assert.Null(_indd.GetAnchorTextSource(_document, "target"));
            Assert.Null(_indd.GetAnchorTextDestination(_document, "link"));
            // the source after the changed one moves with its text, in the saved document too
            _indd.ExportFileName = _workspace.Path("out.indd");
            _indd.CloseTemplate(true);
            Assert.Equal("index", ((HyperlinkTextSource)_workspace.Open("out.indd").HyperlinkTextSources["index"]).SourceText.Contents);
        }

        [Fact]
        public void EmptyPagesAndFramesAreRemovedButLockedFramesKept()
        {
            _indd.RemoveEmptyPages(_document);
            _indd.RemoveEmptyElements(_document);

            Assert.Equal(2, _document.Pages.Count);
            Assert.Equal(new[] { 11, 13, 21 }, _document.AllPageItems.Cast<PageItem>().Select(i => i.Id));
        }

        [Fact]
        public void TheLastPageIsKeptEvenEmpty()
        {
            foreach (var item in _document.AllPageItems.Cast<PageItem>().ToList())
                item.Delete();
            _indd.RemoveEmptyPages(_document);
            Assert.Equal(1, _document.Pages.Count);
        }

        [Fact]
        public void OverridingAPageCopiesTheItemsOfItsMastersOntoIt()
        {
            // each of the parent master's items is overridden once, and the page answers that all were
            Assert.True(_indd.OverridePage((Page)_document.Pages[1]));
            _indd.ExportFileName = _workspace.Path("out.indd");
            _indd.CloseTemplate(true);

            var overridden = ((Page)_workspace.Open("out.indd").Pages[1]).PageItems.Cast<PageItem>().Skip(5).ToList();
            Assert.Equal(new[] { typeof(TextFrame), typeof(Rectangle), typeof(Oval) }, overridden.Select(i => i.GetType()));
            Assert.Equal("Folio", ((TextFrame)overridden[0]).Contents);
            Assert.Equal(new object[] { 0d, 0d, 20d, 600d }, (object[])overridden[1].GeometricBounds);
        }

        [Fact]
        public void MastersAreAppliedByName()
        {
            _indd.ApplyMaster(_document, "A-Parent", 3);
            _indd.ApplyMaster(_document, "Z-None", 1);

            Assert.Equal("A-Parent", ((MasterSpread)((Page)_document.Pages[3]).AppliedMaster).Name);
            Assert.Equal("B-Child", ((MasterSpread)((Page)_document.Pages[1]).AppliedMaster).Name);
            Assert.Null(_indd.GetMasterFromName(_document, "Z-None"));
        }

        [Fact]
        public void PageAndFolioNumbersOfFramesParagraphsAndDestinations()
        {
            Assert.Equal(1, _indd.GetPageNumber(Item(11)));
            Assert.Equal(3, _indd.GetPageNumber(Story(20).Paragraphs[1]));
            Assert.Equal(7, _indd.GetFolioNumber(_indd.GetAnchorTextDestination(_document, "target")));
            Assert.Equal(5, _indd.GetFolioNumber(Item(11)));
        }

        [Fact]
        public void ItemsAnswerTheirTagContentTypeFirstFrameSwatchAndStroke()
        {
            Assert.Equal("Body", _indd.MarkupTagName(Item(11)));
            Assert.Null(_indd.MarkupTagName(Item(12)));
            Assert.Equal(InDesignServer.idContentType.idTextType, _indd.GetContentType(Item(11)));
            Assert.Equal(InDesignServer.idContentType.idUnassigned, _indd.GetContentType(Item(14)));
            Assert.Same(Item(11), _indd.GetFirstTextFrame(Story(10)));
            Assert.Equal("Red", ((Style)_indd.GetSwatch("Red")).Name);
            Assert.Equal("None", ((Style)_indd.GetSwatch("Blue")).Name);
            Assert.Equal("Dashed", ((Style)_indd.GetStrokeStyle("Dashed")).Name);
            Assert.Equal("Solid", ((Style)_indd.GetStrokeStyle("Wavy")).Name);
        }
    }
}
