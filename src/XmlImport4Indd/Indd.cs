/*
 * Connects to InDesign Server over COM, opens a template document, puts it into point units with a
 * spread origin, and later restores those settings and closes or saves it. The Application
 * property binds on first use by moniker and forces point units on every access. LoadTemplate
 * wraps the open in optional plugin hooks, then SetPreferences stores the document's view settings
 * in fields that RollBackPreferences writes back in CloseTemplate. CheckFilesName fills the file
 * name properties by merging values already set on them with entries from the XML header through
 * GetFileName. Dispose closes any open template and drops the application reference so a later
 * access would bind again.
 */
using System;
using System.Linq;
using InDesignServer;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;

using DAJ_Library;
using System.Threading;
using System.Globalization;
using NLog;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        private const string MelodyDocumentTag = "mld#";

        /// <summary>
        /// Fallback used when the pdfPresetName app setting is missing or empty; a pdfPresetName
        /// entry in the XML header still overrides it in CheckFilesName.
        /// </summary>
        private const string DefaultPdfPresetName = "XmlImport4Indd";
        
        /// <summary>
        /// Null until the first read of Application, and set back to null by UnloadApplication or
        /// by a failed bind in LoadApplication.
        /// </summary>
        private InDesignServer.Application _application;
        /// <summary>
        /// These four fields are written by SetPreferences and read back by RollBackPreferences, so
        /// they hold meaningful values only between a template load and its close.
        /// </summary>
        private idMeasurementUnits _docHorizontalUnits;
        private idMeasurementUnits _docVerticalUnits;
        private idRulerOrigin _docRulerOrigine;
        private object _zeroPoint;
        private bool _isDisposed;
        /// <summary>
        /// Moniker handed to BindToMoniker; null or empty constructor input becomes
        /// "configuration_noport".
        /// </summary>
        private string _inddConfiguration;
        private double _articleWidth;
        private double _articleHeight;
        private int _articleColumn;
        // Watermark parameters
        private Watermark _watermark;


        private InDesignServer.Application Application
        {
            get
            {
                // Binds lazily; if binding fails LoadApplication rethrows, so the lines below
                // never run on a null reference.
                if (_application == null)
                {
                    LoadApplication();
                }

				// Change the general preferences for all dimensions, including the ruler origin. These
				// settings are used as new defaults, so it should ensure that everything we do with ID
				// is standardized around the same origin in Points as the Units.
				_application.ScriptPreferences.MeasurementUnit = idMeasurementUnits.idPoints;

                // Reapplied on every read, so any code reaching the server through this property
                // works in points even if something changed the units in between.
                _application.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idPoints;
                _application.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idPoints;

                return _application;
            }
            set
            {
                // Assigning null here makes the next read bind to the server again.
                _application = value;
            }
        }

        private IPlugIn PlugIn { get; set; }

        public string XmlFileName { get; set; }

        public string TemplateFileName { get; set; }

        public string ReferentFileName { get; set; }

        public string RelativePath { get; private set; }

        public string ExportFileName { get; set; }

        public string PdfFileName { get; set; }

        public string JpgFileName { get; set; }


        public string LibraryFileName { get; set; }

        public string AssetName { get; set; }

        public string AssetLabel { get; set; }

        public string SnippetFileName { get; set; }

        public string PdfPresetName { get; set; }

        public string ReservePath { get; set; }

        public double FitBottom { get; set; }

        public NLog.Logger Log { get; set; }

        public InDesignServer.Document Document { get; private set; }

        public Export ExportParameter { get; set; }

        /// <summary>
        /// Computed in LoadTemplate from the first page's margin values; it stays unchanged until
        /// another template is loaded.
        /// </summary>
        public double PageWidth { get; private set; }

        public double PageHeight { get; private set; }

        public int ArticleId { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public Indd(string xmlFileName, string inddConfiguration = null)
        {
            // Define the local culture for not have troubles with float conversion
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            _isDisposed = false;
            Log = LogManager.GetCurrentClassLogger();
            // Null and empty are treated alike and fall back to the default configuration name.
            if (string.IsNullOrEmpty(inddConfiguration))
            {
                _inddConfiguration = "configuration_noport";
            }
            else
            {
                _inddConfiguration = inddConfiguration;
            }

            XmlFileName = xmlFileName;


            PdfPresetName = System.Configuration.ConfigurationManager.AppSettings["pdfPresetName"];
            if (string.IsNullOrEmpty(PdfPresetName))
            {
                PdfPresetName = DefaultPdfPresetName;
            }

            
            ExportParameter = new Export();

            double fb;
            // Parsing uses the en-US culture set above, so "12.5" reads as 12.5; a missing setting
            // (null) or unparsable text leaves FitBottom at 10.
            if (double.TryParse(System.Configuration.ConfigurationManager.AppSettings["fitBottom"], out fb))
            {
                FitBottom = fb;
            }
            else
            {
                FitBottom = 10;
            }

        }

        /// <summary>
        /// Destructor to clean events
        /// </summary>
        ~Indd()
        {
            // The disposing flag is not consulted in Dispose(bool), so the finalizer runs the same
            // cleanup as an explicit Dispose.
            this.Dispose(false);
        }


        #region Connexion to application

        public void Dispose()
        {
            this.Dispose(true);
            // Cleanup has already run, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls no-ops.
            if (!_isDisposed)
            {
                this.PlugIn = null;
                // Close template document
                if (Document != null)
                {
                    // CloseTemplate uses its default saveOnClose of false, so the document is
                    // closed without saving after its preferences are restored.
                    this.CloseTemplate();
                    Document = null;
                }
                UnloadApplication();

            }
            _isDisposed = true;
        }

        private void LoadApplication()
        {
            try
            {
                // Binds to the running server instance named by the configuration moniker and
                // casts the COM object to the InDesign Server application type.
                Application = (InDesignServer.Application)(COMInterface.BindToMoniker(_inddConfiguration));
            }
            catch (COMException ce)
            {
                // Log export exception
                Log.Error("Could not connect to InDesign Server configuration: " + _inddConfiguration);
                
                // The COM error code is logged separately because it is the HRESULT returned by
                // the failed bind.
                Log.Error("Exception: " + ce.ErrorCode.ToString() + " : " + ce.ToString());
                Application = null;
                // The plain rethrow keeps the original stack; the caller of Application sees the
                // binding failure.
                throw;
            }
            catch (Exception e)
            {
                Log.Error("Exception: " + e.ToString());
                Application = null;
                throw;
            }

        }

        private void UnloadApplication()
        {
            // Only the reference is dropped; the server is not told to quit, unlike
            // CloseApplication.
            Application = null;
        }

        /// <summary>
        /// Quits the server itself, saving open documents only when saveOnQuit is true.
        /// </summary>
        private void CloseApplication(bool saveOnQuit = false)
        {
            if (saveOnQuit)
            {
                Application.Quit(idSaveOptions.idYes);
            }
            else
            {
                Application.Quit(idSaveOptions.idNo);
            }
        }
        #endregion

        #region PlugIn

        public void LoadPlugIn( string plugInName = null)
        {
            PlugIn plugIn = new PlugIn(this.Log);
            plugIn.LoadPlugIns();
            if (string.IsNullOrEmpty(plugInName))
            {
                // With no name given, the first plugin found by LoadPlugIns is chosen; otherwise
                // it is picked by name, and either call can leave PlugIn null.
                PlugIn = plugIn.SetFirstPlugIn();
            }
            else
            {
                PlugIn = plugIn.SetPlugIn(plugInName);
            }
            if (PlugIn != null)
            {
                // The host reference lets the plugin call back into this instance; when PlugIn is
                // null every hook in LoadTemplate is skipped.
                this.PlugIn.Host = this;
            }
        }

        #endregion

        #region Document

        public void LoadTemplate(string fileName, bool openCopy = true)
        {
            bool continueProcess = true;
            if (PlugIn != null)
            {
                // Call the plugIn method
                try
                {
                    // The hook may rewrite fileName through ref and may return false to skip the
                    // load; a NotImplementedException only logs, leaving continueProcess true.
                    continueProcess = PlugIn.Before_LoadTemplate(ref fileName);
                }
                catch (NotImplementedException e)
                {
                    Log.ErrorException("The method Before_LoadTemplate is not implemented", e);
                }
                catch (Exception e)
                {
                    Log.ErrorException("Error in plugin for the method Before_LoadTemplate", e);
                    continueProcess = false;
                    throw e;
                }
            }
            // When the plugin vetoes the load, Document keeps its previous value, yet the After
            // hook and ResetArticleSize below still run.
            if (continueProcess)
            {
                if (File.Exists(fileName))
                {
                    this.Document = LoadDocument(fileName, openCopy);

                    // The template's folder is kept as RelativePath.
                    this.RelativePath = Path.GetDirectoryName(fileName);
                    // Initialize the size of page
                    SetPreferences();
                    double[] marginArray = GetMargin(Document, 1);
                    // Arithmetic example: page width 612 with marginArray[3] = 50 and
                    // marginArray[1] = 30 gives 612 - 50 + 30 = 592; the height uses indexes 2 and
                    // 0 the same way.
                    this.PageWidth = (Document.DocumentPreferences.PageWidth - marginArray[3]) + marginArray[1]; 
                    this.PageHeight = (Document.DocumentPreferences.PageHeight - marginArray[2]) + marginArray[0];

                }
                else
                {
                    throw new Exception(string.Format("The template File {0} does not exist", fileName)); 
                }
            }
            if (PlugIn != null)
            {
                // Call the plugIn method
                try
                {
                    // Receives the final, possibly plugin-rewritten, file name and the current
                    // Document, which may be null or an earlier document if the load was vetoed.
                    PlugIn.After_LoadTemplate(fileName, this.Document);
                }
                catch (NotImplementedException e)
                {
                    Log.ErrorException("The method After_LoadTemplate is not implemented", e);
                }
                catch (Exception e)
                {
                    Log.ErrorException("Error in plugin for the method After_LoadTemplate", e);
                    throw e;

                }
            }
            ResetArticleSize();
        }

        public void CloseTemplate(bool saveOnClose = false)
        {
            // Preferences must be restored while the document is still open; with no Document both
            // calls do nothing.
            RollBackPreferences();
            CloseDocument(Document, saveOnClose, ExportFileName);
            this.Document = null;
        }



        private Document LoadDocument(string fileName, bool openCopy = false)
        {
            Document doc;
            if (openCopy)
            {
                // An open copy becomes an untitled document, so saving later cannot overwrite the
                // template file unless a target path is given.
                doc = Application.Open(fileName, idOpenOptions.idOpenCopy);
            }
            else
            {
                doc = Application.Open(fileName, idOpenOptions.idOpenOriginal);
            }
            return doc;
        }
        
        private void CloseDocument(Document document, bool saveOnClose = false, string fileName = null)
        {
            if (document != null)
            {
                if (saveOnClose)
                {
                    // With a target name, the folder is created if needed and the document is
                    // saved there; ExportFileName is the name CloseTemplate passes in.
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        // Create Export dir
                        string dirPath = Path.GetDirectoryName(fileName);
                        /*If it doesn't exist, create*/
                        if (!Directory.Exists(dirPath))
                        {
                            Directory.CreateDirectory(dirPath);
                        }
                        document.Close(idSaveOptions.idYes, fileName /* TargetFileName */, Type.Missing, true);
                    }
                    else
                    {
                        // Without a target name, a document whose Saved flag is true is saved back
                        // to its own path; otherwise it is closed without saving.
                        if (document.Saved)
                        {
                            document.Close(idSaveOptions.idYes, document.FullName /* TargetFileName */, Type.Missing, true);
                        }
                        else
                        {
                            document.Close(idSaveOptions.idNo);
                        }
                    }
                }
                else
                {
                    document.Close(idSaveOptions.idNo);
                }
            }
        }

        #endregion Document



        #region Preferences

        private void SetPreferences()
        {
            if (Document != null)
            {
                // Save previous Preference
                _docHorizontalUnits = Document.ViewPreferences.HorizontalMeasurementUnits;
                _docVerticalUnits = Document.ViewPreferences.VerticalMeasurementUnits;
                _docRulerOrigine = Document.ViewPreferences.RulerOrigin;
                _zeroPoint = Document.ZeroPoint;


                // Set the new preferences
                Document.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idPoints;
                Document.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idPoints;
                Document.ViewPreferences.RulerOrigin = idRulerOrigin.idSpreadOrigin;
                // Moves the ruler zero point to the spread origin so coordinates start at (0, 0).
                Document.ZeroPoint = new object[] { 0, 0 };

            }
        }

        private void RollBackPreferences()
        {
            if (Document != null)
            {
                // Reset previous preferences
                Document.ViewPreferences.HorizontalMeasurementUnits = _docHorizontalUnits;
                // If SetPreferences never ran for this document, these fields still hold whatever
                // an earlier load stored, or their defaults.
                Document.ViewPreferences.VerticalMeasurementUnits = _docVerticalUnits;
                Document.ViewPreferences.RulerOrigin = _docRulerOrigine;
                Document.ZeroPoint = _zeroPoint;
            }
        }
        #endregion


        #region Functions

        private void CheckFilesName(XmlDocument document)
        {
            // The template is the only required name; every other name may end up null when
            // neither the property nor the XML header supplies it.
            this.TemplateFileName = GetFileName(document, this.TemplateFileName, "./document/header/template");
            if (string.IsNullOrEmpty(TemplateFileName))
            {
                throw new System.Exception("The template file name is null");
            }

            this.ExportFileName = GetFileName(document, this.ExportFileName, "./document/header/export");
            this.PdfFileName = GetFileName(document, this.PdfFileName, "./document/header/pdf");
            this.JpgFileName = GetFileName(document, this.JpgFileName, "./document/header/jpg");

            this.SnippetFileName = GetFileName(document, this.SnippetFileName, "./document/header/snippet");
            this.LibraryFileName = GetFileName(document, this.LibraryFileName, "./document/header/library");
            this.ReferentFileName = GetFileName(document, this.ReferentFileName, "./document/header/referent");
            XmlNode node = null;
            // Asset name and label come from the XML only when not already set, whereas a
            // pdfPresetName node in the header always replaces the current preset.
            if (string.IsNullOrEmpty(AssetName))
            {
                node = document.SelectSingleNode("./document/header/assetname");
                if (node != null)
                {
                    AssetName = node.InnerText;
                }
            }
            if (string.IsNullOrEmpty(this.AssetLabel))
            {
                node = document.SelectSingleNode("./document/header/assetlabel");
                if (node != null)
                {
                    AssetLabel = node.InnerText;
                }
            }
            
            node = document.SelectSingleNode("./document/header/pdfPresetName");
            if (node != null)
            {
                PdfPresetName = node.InnerText;
            }
        }


        private string GetFileName(XmlDocument document, string fileName, string xmlNodeName)
        {
            
            // If a fileName is specified, check that the path of this file is valid
            if (!string.IsNullOrEmpty(fileName))
            {
                // If it's an existing file it is considered as the good file.
                if (File.Exists(fileName))
                {
                    return fileName;
                }
                // Check that fileName is a valid directory path
                DirectoryInfo di = new DirectoryInfo(fileName);
                // A value that is not an existing file but is an existing folder acts as a base
                // folder for the XML entry; a missing or empty XML entry then yields null.
                if (di.Exists)
                {
                    // Read the filename in the XML document
                    XmlNode node = document.SelectSingleNode(xmlNodeName);
                    if (node != null && !string.IsNullOrEmpty(node.InnerText))
                    {
                        string pathInXml = node.InnerText;

                        // Check if fileName path is relative.
                        if (Convert.ToBoolean(Win32.PathIsRelative(pathInXml)))
                        {
                            // if it is, the value specified in option ( in Catalaunch.exe ) take the priority
                            return Path.Combine(fileName, pathInXml);
                        }
                        // Path isn’t relative. return only the file name from the XML
                        return pathInXml;
                    }
                }
                // if the path is not a directory and it's not a file, just check that the "Extension" isn't empty              
                else if (!string.IsNullOrEmpty(di.Extension))
                {
                    // Check that the path is absolute
                    if (!Convert.ToBoolean(Win32.PathIsRelative(fileName)))
                    {
                        //Absolute path, so it's a valid filename                        
                        return fileName;
                    }
                }
            }
            // Any fileName isn't specified, read the value in the xml document
            else
            {
                // With no value supplied, the XML entry's inner text is returned as is, which may
                // be an empty string; a missing node gives null.
                XmlNode node = document.SelectSingleNode(xmlNodeName);
                if (node != null)
                {
                    return node.InnerText;
                }
            }
            // Any cases succeed, so return null
            return null;
        }

        #endregion Functions
    }
}
