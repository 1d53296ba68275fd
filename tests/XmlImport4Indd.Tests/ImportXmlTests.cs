using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using InDesignServerStandIn;
using Xunit;

namespace XmlImport4Indd.Tests
{
    public class ImportXmlTests : IDisposable
    {
        private readonly Workspace _workspace = new Workspace();

        public ImportXmlTests()
        {
            // A template with a tagged title story, a bloc story, a tagged picture frame and a tagged element that holds nothing
            _workspace.Write("template.indt", "<document width='600' height='800'>"
                + "<paragraphStyle name='Title' pointSize='20'/><paragraphStyleGroup name='Group'><paragraphStyle name='Body'/></paragraphStyleGroup>"
                + "<characterStyle name='Strong'/><story id='10'/><story id='20'/>"
                + "<spread><page><textframe id='11' bounds='50 40 150 560' story='10'/><textframe id='21' bounds='200 40 400 560' story='20'/>"
                + "<rectangle id='30' bounds='450 40 650 300'/></page></spread>"
                + "<xml><element tag='Title'/><element tag='Title' story='10'/><element tag='Photo' item='30'/></xml></document>");
            _workspace.Picture("photo.png", 260, 200);
        }

        public void Dispose() => _workspace.Dispose();

        private Indd Import(string definition, string header = "")
        {
            var indd = Article(definition, header);
            indd.ImportXml();
            return indd;
        }

        private Indd Article(string definition, string header)
        {
            string xml = _workspace.Write("article.xml", "<document><header><template>template.indt</template><export>out/article.indd</export>"
                + header + "</header><definition>" + definition + "</definition></document>");
            var indd = new Indd(xml, _workspace.Configuration) { TemplateFileName = _workspace.Folder, ExportFileName = _workspace.Folder, ReservePath = _workspace.Folder,
                LibraryFileName = _workspace.Folder, SnippetFileName = _workspace.Folder };
            return indd;
        }

        private static string Text(Document document, int story) => (string)((Story)document.Stories.Cast<Story>().First(s => s.Id == story)).Contents;

        [Fact]
        public void ImportXmlFillsTheTemplateAndSavesItToTheExportFile()
        {
            var indd = Import("<Title><p style='Title'><chars>Big news</chars></p></Title>"
                + "<bloc id='20'><p style='Body'><chars style='Strong'>Hello <b>bold</b></chars></p><p><chars>Second</chars></p></bloc>"
                + "<Photo source='photo.png'/>"
                + "<textframe top='700' left='40'><p><chars>Caption</chars></p></textframe>", "<articleid>42</articleid>");
            Assert.Equal(520, indd.ArticleWidth, 3);
            indd.CloseTemplate(true);

            var document = _workspace.Open("out/article.indd");
            Assert.Equal("Big news", Text(document, 10));
            Assert.Equal("Hello bold\rSecond", Text(document, 20));
            var paragraphs = ((Story)document.Stories.Cast<Story>().First(s => s.Id == 20)).Paragraphs.Cast<Paragraph>();
            Assert.Equal(new[] { "Body", "[Basic Paragraph]" }, paragraphs.Select(p => p.AppliedParagraphStyle));
            var photo = (Rectangle)document.AllPageItems.Cast<PageItem>().First(i => i.Id == 30);
            Assert.EndsWith("photo.png", (string)((Image)photo.AllGraphics[1]).ItemLink.FilePath);
            Assert.Equal("mld#{\"ArticleType\":\"art\",\"ArticleId\":\"42\",\"Source\":null,\"PageId\":null,\"PageName\":null,\"BlocType\":\"image\",\"AttachToImage\":null}", photo.Label);
            var caption = document.AllPageItems.Cast<PageItem>().OfType<TextFrame>().Single(f => (string)f.Contents == "Caption");
            Assert.Equal(new object[] { 700d, 40d }, ((object[])caption.GeometricBounds).Take(2));
        }

        private const string Story = "<Title><p style='Title'><chars>Big news</chars></p></Title><Photo source='photo.png'/>";

        [Fact]
        public void ImportXmlToLibraryStoresTheFirstSpreadAsANamedAsset()
        {
            Article("", "<library>articles.indl</library>").ImportXmlToLibrary(assetName: "Article", assetLabel: "first");
            Article(Story, "<library>articles.indl</library>").ImportXmlToLibrary(assetName: "Article", assetLabel: "second");

            var asset = XElement.Load(_workspace.Path("articles.indl")).Elements("asset").Single();
            Assert.Equal(("Article", "second"), ((string)asset.Attribute("name"), (string)asset.Attribute("label")));
            Assert.Equal(3, asset.Descendants("spread").Elements("page").Elements().Count(e => e.Name != "margins"));
        }

        [Fact]
        public void ImportXmlToSnippetExportsTheFirstSpreadThatPagesCanPlaceAgain()
        {
            Article("<Title><p style='Title'><chars style='Strong'>Big news</chars></p></Title><bloc id='20'><p style='Body'><chars>Text</chars></p></bloc>"
                + "<Photo source='photo.png'/>", "<snippet>out/article.idms</snippet>").ImportXmlToSnippet();

            // the picture is relinked beside the snippet
            Assert.True(File.Exists(_workspace.Path("out/photo.png")));
            _workspace.Write("page.indt", "<document width='600' height='800'/>");
            string xml = _workspace.Write("pages.xml", "<pages gabarit='page.indt' output='page.indd'><page><content filePath='out/article.idms' left='0' top='0'/></page></pages>");
            new InddImport(_workspace.Configuration) { GabaritsPath = _workspace.Folder, ArticlesPath = _workspace.Folder, PagesWorkingPath = _workspace.Folder }
                .ImportSnippetsFromFile(xml, InddImport.idMagnet.idNoMagnet);

            var document = _workspace.Open("page.indd");
            var page = (Page)document.Pages[1];
            var group = (Group)page.PageItems.Cast<PageItem>().Last();
            Assert.Equal("article", group.Name);
            var items = group.PageItems.Cast<PageItem>().ToList();
            Assert.Equal("Big news", ((TextFrame)items[0]).Contents);
            Assert.Equal(_workspace.Path("out/photo.png"), ((Image)((Rectangle)items[2]).AllGraphics[1]).ItemLink.FilePath);
            // the styles of the text come with the snippet into the page, in their groups
            Assert.Equal(20d, ((Style)document.ParagraphStyles["Title"]).PointSize);
            Assert.Equal("Body", ((Style)document.ParagraphStyleGroups["Group"].ParagraphStyles["Body"]).Name);
            Assert.Equal("Strong", ((Style)document.CharacterStyles["Strong"]).Name);
        }

        private Document Saved(Indd indd)
        {
            indd.CloseTemplate(true);
            return _workspace.Open("out/article.indd");
        }

        [Fact]
        public void FileNamesOfTheHeaderAreUnderTheGivenFolderUnlessAbsolute()
        {
            _workspace.Write("elsewhere/template.indt", "<document width='300' height='300'/>");
            string xml = _workspace.Write("article.xml", $"<document><header><template>{_workspace.Path("elsewhere/template.indt")}</template><export>out/article.indd</export></header><definition/></document>");
            var indd = new Indd(xml, _workspace.Configuration) { TemplateFileName = _workspace.Folder, ExportFileName = _workspace.Folder };
            indd.ImportXml();
            Assert.Equal(_workspace.Path("elsewhere/template.indt"), indd.TemplateFileName);
            Assert.Equal(_workspace.Path("out/article.indd"), indd.ExportFileName);
            Assert.Equal(300d, Saved(indd).DocumentPreferences.PageWidth);
        }

        [Fact]
        public void TaggedElementsAreFilledOnceAndMissingBlocsAreSkipped()
        {
            var document = Saved(Import("<Title><p><chars>One</chars></p></Title><Title><p><chars>Two</chars></p></Title>"
                + "<bloc id='99'><p><chars>Lost</chars></p></bloc><bloc id='20' options='clearContent'><p><chars>Kept</chars></p></bloc>"));
            Assert.Equal("One", Text(document, 10));
            Assert.Equal("Kept", Text(document, 20));
            Assert.DoesNotContain(document.Stories.Cast<Story>(), s => ((string)s.Contents).Contains("Lost") || ((string)s.Contents).Contains("Two"));
        }

        [Fact]
        public void UnknownStylesFallBackToTheFirstStyle()
        {
            var document = Saved(Import("<bloc id='20'><p style='Nowhere'><chars style='Nothing'>Text</chars></p><p style='Title'><chars>Title</chars></p></bloc>"));
            var story = document.Stories.Cast<Story>().First(s => s.Id == 20);
            Assert.Equal(new[] { "[Basic Paragraph]", "Title" }, story.Paragraphs.Cast<Paragraph>().Select(p => p.AppliedParagraphStyle));
        }

        [Fact]
        public void SpecialCharactersAreInsertedByNameOrCode()
        {
            var document = Saved(Import("<bloc id='20'><p><chars>A<EmDash/>B<char unicode='00A9'/><Unknown/>C</chars>"
                + "<textframe><p><chars>D<EmDash/>E<char unicode='00A9'/>F</chars></p></textframe></p></bloc>"));
            Assert.Equal("A—B<00A9>C\uFFFC", Text(document, 20));
            // in a new frame, which shows none of its text yet, they follow the text of its story too
            Assert.Contains(document.Stories.Cast<Story>(), s => (string)s.Contents == "D—E<00A9>F");
        }

        [Fact]
        public void AnAnchorWithTextIsASourceAndAnEmptyOneADestination()
        {
            var indd = Import("<bloc id='20'><p><chars>See <anchor name='link' label='l'>page two</anchor> here<anchor name='target'/> now.</chars></p></bloc>");
            var source = (HyperlinkTextSource)indd.GetAnchorText(indd.Document, "link");
            Assert.Equal(("page two", "l"), ((string)source.SourceText.Contents, source.Label));
            // the destination stays where the empty anchor stands, before the text that follows it
            var destination = (HyperlinkTextDestination)indd.GetAnchorTextDestination(indd.Document, "target");
            Assert.Equal(17, destination.DestinationText.Index);
            Assert.Null(indd.GetAnchorText(indd.Document, "none"));
        }

        [Fact]
        public void AReserveWithoutItsFileIsDrawnThereAndPlaced()
        {
            var document = Saved(Import("<reserve id='5' reference='ad.jpg' name='Ad' left='-10' top='20' width='100' height='50'/>"));
            Assert.True(File.Exists(_workspace.Path("ad.jpg")));
            var reserve = document.AllPageItems.Cast<PageItem>().OfType<Rectangle>().Single(r => r.Label.Contains("\"res\""));
            Assert.Equal(new object[] { 20d, -10d, 70d, 90d }, (object[])reserve.GeometricBounds);
            Assert.Equal(_workspace.Path("ad.jpg"), ((Image)reserve.AllGraphics[1]).ItemLink.FilePath);
        }

        [Fact]
        public void TheHeadersReferentGivesStylesAndItsMasterIsApplied()
        {
            _workspace.Write("referent.indd", "<document><paragraphStyleGroup name='Heads'><paragraphStyle name='Lead' pointSize='9'/></paragraphStyleGroup><swatch name='Blue'/></document>");
            _workspace.Write("template.indt", "<document><master prefix='A' baseName='Page'><page/></master><story id='20'/><spread><page><textframe id='21' bounds='0 0 100 100' story='20'/></page></spread></document>");
            var indd = Article("<bloc id='20'><p style='Lead'><chars>Lead</chars></p></bloc>", "<masterName>A-Page</masterName>");
            indd.ReferentFileName = _workspace.Path("referent.indd");
            indd.ImportXml();

            var document = Saved(indd);
            Assert.Equal("A-Page", ((MasterSpread)((Page)document.Pages[1]).AppliedMaster).Name);
            Assert.Equal("Lead", ((Story)document.Stories[1]).Paragraphs.Cast<Paragraph>().Single().AppliedParagraphStyle);
            Assert.Equal("Blue", ((Style)document.Swatches["Blue"]).Name);
        }

        [Fact]
        public void NewContainersTakeTheirShapeBordersColourWrapAndInsets()
        {
            var document = Saved(Import("<textframe top='600' left='40' width='200' height='100' shape='oval' corneroption='roundedcorner' strokeweight='2' strokecolor='Black'"
                + " stroketint='50' stroketype='Dashed' backcolor='Black' backcolortint='20' textwrappreferences='textwrapmode:boundingboxtextwrap;textwrapoffset:1-2-3-4'"
                + " anchoredsettings='anchoredposition:anchored;anchorxoffset:5'><p><chars>Box</chars></p></textframe>"));

            var frame = document.AllPageItems.Cast<PageItem>().OfType<TextFrame>().Single(f => (string)f.Contents == "Box");
            Assert.Equal(new object[] { 600d, 40d, 700d, 240d }, (object[])frame.GeometricBounds);
            Assert.Equal((InDesignServer.idConvertShapeOptions?)InDesignServer.idConvertShapeOptions.idConvertToOval, frame.Shape);
            Assert.Equal(InDesignServer.idCornerOptions.idRoundedCorner, frame.TopLeftCornerOption);
            Assert.Equal(("Black", "Dashed", 2d, "Black", 20d), ((string)frame.StrokeColor, (string)frame.StrokeType, (double)frame.StrokeWeight, (string)frame.FillColor, (double)frame.FillTint));
            Assert.Equal(InDesignServer.idTextWrapModes.idBoundingBoxTextWrap, frame.TextWrapPreferences.TextWrapMode);
        }

        [Fact]
        public void APictureGivenByAUrlIsDownloadedAndPlaced()
        {
            using var listener = new System.Net.HttpListener();
            int port = 20000 + Environment.ProcessId % 20000;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            byte[] picture = File.ReadAllBytes(_workspace.Path("photo.png"));
            var serving = System.Threading.Tasks.Task.Run(() =>
            {
                var context = listener.GetContext();
                context.Response.OutputStream.Write(picture);
                context.Response.Close();
            });

            var document = Saved(Import($"<Photo source='http://127.0.0.1:{port}/photo.png'/>"));

            Assert.True(serving.Wait(5000));
            var image = (Image)((Rectangle)document.AllPageItems.Cast<PageItem>().First(i => i.Id == 30)).AllGraphics[1];
            using var downloaded = System.Drawing.Image.FromFile((string)image.ItemLink.FilePath);
            Assert.Equal((260, 200), (downloaded.Width, downloaded.Height));
        }

        [Fact]
        public void APictureIsGroupedWithTheFramesOfItsCaptionsThatAreFound()
        {
            var document = Saved(Import("<image id='30' source='photo.png'/><bloc id='20'><p attachToImage='30'><chars>Caption</chars></p></bloc>"
                + "<bloc id='99'><p attachToImage='30'><chars>Lost</chars></p></bloc>"));

            var group = document.AllPageItems.Cast<PageItem>().OfType<Group>().Single();
            Assert.Equal(new[] { 30, 21 }, group.PageItems.Cast<PageItem>().Select(i => i.Id));
            Assert.Single(((Rectangle)group.PageItems.Cast<PageItem>().First()).AllGraphics);
        }

        [Fact]
        public void AResourcesFirstPageItemsArePlacedWhereItSays()
        {
            _workspace.Write("resource.indd", "<document><spread><page><rectangle bounds='100 50 120 70'/><oval bounds='130 60 150 90'/></page></spread></document>");
            var document = Saved(Import("<resource source='resource.indd' left='10' top='20'/><resource source='resource.indd' left='300'/>"));

            var groups = ((Page)document.Pages[1]).PageItems.Cast<PageItem>().OfType<Group>().ToList();
            Assert.Equal(new object[] { 20d, 10d, 70d, 50d }, (object[])groups[0].GeometricBounds);
            // with a left alone, the top stays
            Assert.Equal(new object[] { 100d, 300d, 150d, 340d }, (object[])groups[1].GeometricBounds);
        }

        [Fact]
        public void LoadingAMissingTemplateThrowsTheLibrarysError()
        {
            var indd = new Indd(_workspace.Path("article.xml"), _workspace.Configuration);
            var error = Assert.Throws<Exception>(() => indd.LoadTemplate(_workspace.Path("none.indt")));
            Assert.Equal($"The template File {_workspace.Path("none.indt")} does not exist", error.Message);
        }
    }

    [CollectionDefinition(nameof(WorkingFolder), DisableParallelization = true)]
    public class WorkingFolder
    {
    }

    /// <summary>Runs alone, for it changes the process's working folder.</summary>
    [Collection(nameof(WorkingFolder))]
    public class WorkingFolderTests
    {
        [Fact]
        public void ASnippetNamedWithoutAFolderIsExportedInTheWorkingFolder()
        {
            using var workspace = new Workspace();
            workspace.Write("template.indt", "<document><story id='20'/><spread><page><textframe id='21' bounds='0 0 100 100' story='20'/></page></spread></document>");
            string xml = workspace.Write("article.xml", "<document><header><template>template.indt</template></header><definition><bloc id='20'><p><chars>Text</chars></p></bloc></definition></document>");
            string folder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(workspace.Folder);
            try
            {
                new Indd(xml, workspace.Configuration) { TemplateFileName = workspace.Folder }.ImportXmlToSnippet("article.idms");
            }
            finally
            {
                Directory.SetCurrentDirectory(folder);
            }
            Assert.True(File.Exists(workspace.Path("article.idms")));
        }
    }
}
