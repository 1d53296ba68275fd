using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using InDesignServerStandIn;
using Xunit;

namespace XmlImport4Indd.Tests
{
    public class InddBookTests : IDisposable
    {
        private readonly Workspace _workspace = new Workspace();
        private readonly InddBook _book;

        public InddBookTests()
        {
            _book = new InddBook(_workspace.Configuration) { BookPath = _workspace.Path("books"), DocumentPath = _workspace.Path("documents") };
            Directory.CreateDirectory(_book.BookPath);
            Chapter("a.indd", "Alpha", "<tocStyle name='TOC' styles='Title'/>");
            Chapter("b.indd", "Beta", "");
            // c holds a TOC already, on its second page
            Chapter("c.indd", "Gamma", "<tocStyle name='TOC' styles='Title'/><story id='90' type='toc'><run>old</run></story>",
                "<spread><page><textframe id='91' bounds='0 0 100 100' story='90'/></page></spread>");
        }

        public void Dispose()
        {
            _book.Dispose();
            _workspace.Dispose();
        }

        /// <summary>A chapter whose first page holds a title and a body paragraph.</summary>
        private void Chapter(string name, string title, string styles, string spreads = "")
        {
            _workspace.Write("documents/" + name, "<document><paragraphStyle name='Title'/>" + styles
                + $"<story id='10'><run paragraphStyle='Title' end='true'>{title}</run><run>Body</run></story>"
                + "<spread><page><textframe id='11' bounds='50 50 300 300' story='10'/></page></spread>" + spreads + "</document>");
        }

        private string Book(string documents) => _workspace.Write("book.xml", "<book filename='edition.indb'>" + documents + "</book>");

        private string[] Toc(string name) => _workspace.Open("documents/" + name).Stories.Cast<Story>()
            .Where(s => s.StoryType == InDesignServer.idStoryTypes.idTocStory).Select(s => (string)s.Contents).ToArray();

        [Fact]
        public void MountBookListsTheDocumentsAndRebuildsTheirTablesOfContents()
        {
            _book.MountBook(Book("<document filename='a.indd' toc='TOC'/><document filename='b.indd'/><document filename='c.indd' toc='TOC'/>"));

            var book = XElement.Load(_workspace.Path("books/edition.indb"));
            Assert.Equal(new[] { "a.indd", "b.indd", "c.indd" }, book.Elements("content").Select(c => Path.GetFileName((string)c.Attribute("file"))));
            Assert.Equal(new[] { "Alpha\t1\rBeta\t1\rGamma\t1" }, Toc("a.indd"));
            Assert.Empty(Toc("b.indd"));
            // the existing TOC is replaced, not added
            Assert.Equal(new[] { "Alpha\t1\rBeta\t1\rGamma\t1" }, Toc("c.indd"));
            var frame = (TextFrame)_workspace.Open("documents/a.indd").AllPageItems.Cast<PageItem>().Last();
            Assert.Equal(new object[] { 36d, 36d }, ((object[])frame.GeometricBounds).Take(2));
        }

        [Fact]
        public void DocumentsOutsideTheFolderMissingOrListedTwiceAreSkipped()
        {
            _workspace.Write("outside.indd", "<document/>");
            _book.MountBook(Book("<document filename='../outside.indd'/><document filename='none.indd'/><document filename='b.indd'/><document filename='b.indd'/>"));
            // a second run adds to the existing book
            _book.MountBook(Book("<document filename='a.indd'/><document filename='b.indd'/>"));

            var book = XElement.Load(_workspace.Path("books/edition.indb"));
            Assert.Equal(new[] { "b.indd", "a.indd" }, book.Elements("content").Select(c => Path.GetFileName((string)c.Attribute("file"))));
        }

        [Fact]
        public void AMissingTocStyleLeavesTheDocumentUnsaved()
        {
            _book.MountBook(Book("<document filename='b.indd' toc='TOC'/>"));
            Assert.Empty(Toc("b.indd"));
        }

        [Theory]
        [InlineData("../edition.indb", "The book ../edition.indb is outside of the book folder")]
        [InlineData("", "The filename attribute does not exist or is empty")]
        public void ABookNameOutsideTheFolderOrEmptyIsRefused(string name, string message)
        {
            string xml = _workspace.Write("book.xml", $"<book filename='{name}'/>");
            Assert.Equal(message, Assert.Throws<Exception>(() => _book.MountBook(xml)).Message);
        }
    }
}
