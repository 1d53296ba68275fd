using System;
using System.Linq;
using InDesignServerStandIn;
using XI4I.Recorder;
using Xunit;

namespace XmlImport4Indd.Tests
{
    /// <summary>The recorder plug-in (tests/XI4I.Recorder) lies beside the library; its state is shared, so these run in one class.</summary>
    public class PlugInTests : IDisposable
    {
        private readonly Workspace _workspace = new Workspace();

        public PlugInTests()
        {
            Recorder.Reset();
            _workspace.Write("template.indt", "<document width='600' height='800'><story id='20'/><spread><page><textframe id='21' bounds='0 0 100 300' story='20'/>"
                + "<rectangle id='30' bounds='200 0 300 100'/></page></spread></document>");
            _workspace.Write("other.indt", "<document width='300' height='300'><story id='20'/><spread><page><oval bounds='0 0 10 10'/></page></spread></document>");
            _workspace.Picture("photo.png", 50, 50);
            _workspace.Write("article.xml", "<document><header><template>template.indt</template></header><definition>"
                + "<bloc id='20'><p><chars>Hi</chars><image source='photo.png'/><textframe><p><chars>Inner</chars></p></textframe></p></bloc>"
                + "<image id='30' source='photo.png'/><reserve id='1' reference='photo.png' width='10' height='10'/><resource source='other.indt'/>"
                + "</definition></document>");
        }

        public void Dispose()
        {
            Recorder.Reset();
            _workspace.Dispose();
        }

        private Indd Article(string plugIn = null)
        {
            var indd = new Indd(_workspace.Path("article.xml"), _workspace.Configuration) { TemplateFileName = _workspace.Folder, ReservePath = _workspace.Folder };
            indd.LoadPlugIn(plugIn);
            return indd;
        }

        private static string Contents(Indd indd) => (string)((Story)indd.Document.Stories[1]).Contents;

        [Fact]
        public void ImportXmlCallsEachHookOfItsSteps()
        {
            var indd = Article();
            indd.ImportXml();

            Assert.Same(indd, Recorder.LastHost);
            Assert.Equal(new[]
            {
                "Before_ImportXML", "Before_LoadTemplate", "After_LoadTemplate", "Before_ImportStory", "Before_InsertCharacter", "After_InsertCharacter",
                "Before_InsertNewImage", "After_InsertNewImage", "Before_InsertNewTextFrame", "After_InsertNewTextFrame", "After_ImportStory",
                "Before_ImportImage", "After_ImportImage", "Before_ImportReserve", "After_ImportReserve", "Before_ImportExternalIndd", "After_ImportExternalItems", "After_ImportXML"
            }, Recorder.Calls.Distinct());
            Assert.Equal("Hi\uFFFC\uFFFC", Contents(indd));
        }

        [Fact]
        public void ComposingPagesCallsTheExternalItemsAndDocumentHooks()
        {
            _workspace.Write("article.idms", "<document><spread><page><rectangle bounds='0 0 10 10'/></page></spread></document>");
            string xml = _workspace.Write("pages.xml", "<pages gabarit='template.indt' output='out.indd'><page gabarit='other.indt'><content filePath='article.idms'/></page></pages>");
            var import = new InddImport(_workspace.Configuration) { GabaritsPath = _workspace.Folder, ArticlesPath = _workspace.Folder, PagesWorkingPath = _workspace.Folder };
            import.LoadPlugIn();
            import.ImportSnippetsFromFile(xml);

            Assert.Same(import, Recorder.LastHost);
            Assert.Equal(new[] { "Before_ImportExternalIndd", "After_ImportExternalIndd", "Before_ImportExternalItems", "After_ImportExternalItems" }, Recorder.Calls);
        }

        [Fact]
        public void MountingABookCallsTheDocumentAndTocHooksWithTheirRewrites()
        {
            _workspace.Write("documents/a.indd", "<document><paragraphStyle name='Title'/><tocStyle name='Contents' styles='Title'/>"
                + "<story id='10'><run paragraphStyle='Title'>Alpha</run></story><spread><page><textframe id='11' bounds='50 50 300 300' story='10'/></page></spread></document>");
            string xml = _workspace.Write("book.xml", "<book filename='edition.indb'><document filename='a.indd' toc='TOC'/></book>");
            Recorder.Rewrites["Before_MountDocument_Book"] = "Wrong";
            Recorder.Rewrites["Before_UpdateToc_Book"] = "Contents";
            var book = new InddBook(_workspace.Configuration) { BookPath = _workspace.Folder, DocumentPath = _workspace.Path("documents") };
            book.LoadPlugIn();
            book.MountBook(xml);

            Assert.Same(book, Recorder.LastHost);
            Assert.Equal(new[] { "Before_MountDocument_Book", "After_MountDocument_Book", "Before_UpdateToc_Book", "After_UpdateToc_Book" }, Recorder.Calls);
            var toc = _workspace.Open("documents/a.indd").Stories.Cast<Story>().Single(s => s.StoryType == InDesignServer.idStoryTypes.idTocStory);
            Assert.Equal("Alpha\t1", toc.Contents);
        }

        [Fact]
        public void ABeforeHookAnsweringFalseSkipsItsStep()
        {
            Recorder.Answers["Before_ImportStory"] = false;
            var indd = Article();
            indd.ImportXml();

            Assert.Equal("", Contents(indd));
            Assert.Contains("After_ImportStory", Recorder.Calls);
        }

        [Fact]
        public void AFileNameRewrittenByABeforeHookIsUsed()
        {
            Recorder.Rewrites["Before_LoadTemplate"] = _workspace.Path("other.indt");
            var indd = Article();
            indd.LoadTemplate(_workspace.Path("template.indt"));
            Assert.Equal(300d, indd.Document.DocumentPreferences.PageWidth);
        }

        [Fact]
        public void AHookNotImplementedIsLoggedWhileAnotherErrorStopsTheImport()
        {
            Recorder.Throws["Before_ImportStory"] = new NotImplementedException();
            var indd = Article();
            indd.ImportXml();
            Assert.Equal("Hi\uFFFC\uFFFC", Contents(indd));

            Recorder.Throws["Before_ImportStory"] = new InvalidOperationException("stop");
            Assert.Equal("stop", Assert.Throws<InvalidOperationException>(() => Article().ImportXml()).Message);
        }

        [Fact]
        public void ADocumentOpenedForAStepIsClosedWhenItsHookRefusesOrFails()
        {
            var import = new InddImport(_workspace.Configuration);
            import.LoadPlugIn();
            var target = import.LoadDocument(_workspace.Path("template.indt"));
            Recorder.Answers["Before_ImportExternalIndd"] = false;
            import.ImportExternalIndd(target, _workspace.Path("other.indt"));
            Assert.Equal(new[] { target }, _workspace.Application.OpenDocuments);

            _workspace.Write("documents/a.indd", "<document><tocStyle name='Contents'/></document>");
            Recorder.Throws["Before_UpdateToc_Book"] = new InvalidOperationException("stop");
            var book = new InddBook(_workspace.Configuration) { BookPath = _workspace.Folder, DocumentPath = _workspace.Path("documents") };
            book.LoadPlugIn();
            Assert.Throws<InvalidOperationException>(() => book.MountBook(_workspace.Write("book.xml", "<book filename='edition.indb'><document filename='a.indd' toc='Contents'/></book>")));
            Assert.Equal(new[] { target }, _workspace.Application.OpenDocuments);
        }

        [Theory]
        [InlineData("XI4I.Recorder.dll", false, true)]
        [InlineData("XI4I.None.dll", false, false)]
        [InlineData(null, true, false)]
        public void APlugInIsLoadedByNameOrFirstUnlessItRefuses(string name, bool refuse, bool loaded)
        {
            Recorder.Refuse = refuse;
            var indd = Article(name);
            indd.LoadTemplate(_workspace.Path("template.indt"));
            Assert.Equal(loaded, Recorder.Calls.Contains("Before_LoadTemplate"));
            Assert.Equal(loaded, Recorder.LastHost == indd);
        }
    }
}
