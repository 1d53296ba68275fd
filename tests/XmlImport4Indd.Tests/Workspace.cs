using System;
using System.IO;
using InDesignServerStandIn;

namespace XmlImport4Indd.Tests
{
    /// <summary>A temporary folder and a stand-in server registered under a configuration of its own.</summary>
    public sealed class Workspace : IDisposable
    {
        public Workspace()
        {
            Folder = Directory.CreateTempSubdirectory("xi4i-").FullName;
            Configuration = "test-" + Guid.NewGuid().ToString("N");
            Application = Server.Start(Configuration);
        }

        public string Folder { get; }
        public string Configuration { get; }
        public Application Application { get; }

        public string Path(string name) => System.IO.Path.Combine(Folder, name);

        /// <summary>Writes a file of the workspace and returns its full path.</summary>
        public string Write(string name, string content)
        {
            string fileName = Path(name);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName));
            File.WriteAllText(fileName, content);
            return fileName;
        }

        /// <summary>Writes a picture of the given size in pixels at 72 ppi.</summary>
        public string Picture(string name, int width, int height)
        {
            string fileName = Path(name);
            using var bitmap = new System.Drawing.Bitmap(width, height);
            bitmap.SetResolution(72, 72);
            bitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
            return fileName;
        }

        public Document Open(string name) => (Document)Application.Open(Path(name));

        public void Dispose()
        {
            Server.Stop(Configuration);
            Directory.Delete(Folder, true);
        }
    }
}
