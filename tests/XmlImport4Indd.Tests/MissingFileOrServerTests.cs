using System;
using System.Runtime.InteropServices;
using Xunit;

namespace XmlImport4Indd.Tests
{
    public class MissingFileOrServerTests
    {
        [Fact]
        public void ImportSnippetsFromAMissingFileThrowsTheLibrarysError()
        {
            var import = new InddImport("no-such-configuration");
            var error = Assert.Throws<Exception>(() => import.ImportSnippetsFromFile("/no/such/pages.xml"));
            Assert.Contains("does not exist", error.Message);
        }

        [Fact]
        public void MountBookWithoutAServerFailsWithTheBindingError()
        {
            using var workspace = new Workspace();
            string xml = workspace.Write("book.xml", "<book filename=\"edition.indb\"><document filename=\"a.indd\"/></book>");
            var book = new InddBook("no-such-configuration") { BookPath = workspace.Folder, DocumentPath = workspace.Folder };
            var error = Assert.Throws<COMException>(() => book.MountBook(xml));
            Assert.Equal(unchecked((int)0x800401E3), error.ErrorCode);
        }
    }
}
