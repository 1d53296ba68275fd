// Imports an article XML into its template and saves the document. The host's part here is only to
// start the server: the stand-in InDesign Server, registered under the library's default configuration.
using System;
using System.IO;
using XmlImport4Indd;

string article = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(AppContext.BaseDirectory, "sample", "article.xml");
string folder = Path.GetDirectoryName(article);
string output = Directory.CreateDirectory("output").FullName;

InDesignServerStandIn.Server.Start("configuration_noport");

using var indd = new Indd(article)
{
    TemplateFileName = folder,
    ExportFileName = output,
    ReservePath = folder
};
indd.ImportXml();
indd.CloseTemplate(true);
Console.WriteLine("Saved to " + indd.ExportFileName);
