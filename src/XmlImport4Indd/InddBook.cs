/*
 * Builds an InDesign Server book from an XML description and rebuilds tables of contents in the
 * documents it lists. The server is bound lazily through a COM moniker the first time the
 * Application property is read. MountBook reads the book node, opens or creates the book, and adds
 * each listed document, calling optional plug-in hooks before and after each one. Once every
 * document is in the book, UpdateToc opens each document that has a toc attribute and regenerates
 * its TOC from the whole book. Book and Document hold what is currently open, so Dispose can close
 * them without saving if a run fails.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using InDesignServer;
using System.IO;
using System.Reflection;
using System.Threading;
using NLog;
using System.Collections;
using System.Xml;

namespace XmlImport4Indd
{
	public class InddBook : IDisposable
	{
		#region Constante
		public enum idMagnet
		{
			idForceMagnet,
			idAutoMagnet,
			idNoMagnet,
		}

		private const string DefaultPdfPresetName = "Xml2Indd";

		/// <summary>
		/// Holds the document's unit, ruler-origin and zero-point settings as captured by
		/// SetPreferences, so RollBackPreferences can put them back.
		/// </summary>
		private struct PreferencesDocument
		{
			public idMeasurementUnits docHorizontalUnits;
			public idMeasurementUnits docVerticalUnits;
			public idRulerOrigin docRulerOrigine;
			public object zeroPoint;
		}
		#endregion

		#region Properties
		private InDesignServer.Application _application = null;
		private PreferencesDocument _preferencesDocument;
		private bool _isDisposed;
		private string _inddConfiguration;

		private IPlugIn PlugIn { get; set; }
		public string RelativeName { get; private set; }
		public string DocumentPath { get; set; }
		public string BookPath { get; set; }
		public Logger Log { get; set; }
		public Document Document { get; private set; }
		public Book Book { get; private set; }
		#endregion

		#region Constructor and destructor

		public InddBook(string inddConfiguration = null)
		{
			_isDisposed = false;
			// This sets the culture of the whole calling thread, not just this object, so later
			// number and date formatting on that thread uses en-US rules.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			Log = LogManager.GetCurrentClassLogger();
			_inddConfiguration = inddConfiguration;
		}

		~InddBook()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Open objects are closed without saving. The server reference is only dropped, so the
		/// server process is not told to quit.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
				PlugIn = null;
				if (Document != null)
				{
					CloseDocument(Document);
					Document = null;
				}
				if (Book != null)
				{
					CloseBook(Book);
					Book = null;
				}
				UnloadApplication();
			}
			_isDisposed = true;
		}

		#endregion

		#region PlugIns

		/// <summary>
		/// With no name the first loaded plug-in is used. Host is set so the plug-in can call back
		/// into this instance, including its Book and Document.
		/// </summary>
		public void LoadPlugIn(string plugInName = null)
		{
			var plugIns = new PlugIn(Log);
			plugIns.LoadPlugIns();
			if (string.IsNullOrEmpty(plugInName))
				PlugIn = plugIns.SetFirstPlugIn();
			else
				PlugIn = plugIns.SetPlugIn(plugInName);
			if (PlugIn != null)
				PlugIn.Host = this;
		}

		#endregion

		#region InDesign Server

		/// <summary>
		/// Reading this property binds to the server on first use. Every other server call goes
		/// through it, so the connection is made only when needed.
		/// </summary>
		private Application Application
		{
			get
			{
				if (_application == null)
				{
					LoadApplication();
				}
				return _application;
			}
			set
			{
				_application = value;
			}
		}

		/// <summary>
		/// Charge l'application InDesign Server
		/// </summary>
		private void LoadApplication()
		{
			try
			{
				// If binding fails, the field is reset to null before rethrowing, so the next read
				// of Application tries to bind again.
				Application = (Application)COMInterface.BindToMoniker(_inddConfiguration);
			}
			catch (COMException ex)
			{
				Log.Error("Could not connect to InDesign Server configuration: " + _inddConfiguration);
				Log.Error("Exception: " + ex.ErrorCode.ToString() + " : " + ex.ToString());
				Application = null;
				throw;
			}
			catch (Exception ex)
			{
				Log.Error("Exception: " + ex.ToString());
				Application = null;
				throw;
			}
		}

		private void UnloadApplication()
		{
			Application = null;
		}

		/// <summary>
		/// Closes InDesign Server.
		/// </summary>
		private void CloseApplication(bool saveOnQuit = false)
		{
			if (saveOnQuit)
				Application.Quit(idSaveOptions.idYes);
			else
				Application.Quit(idSaveOptions.idNo);


		}

		#endregion

		#region Documents

		private Document LoadDocument(string fileName, bool openCopy = false)
		{
			return openCopy ? Application.Open(fileName, idOpenOptions.idOpenCopy) : Application.Open(fileName, idOpenOptions.idOpenOriginal);
		}


		private void CloseDocument(Document document, bool saveOnClose = false, string fileName = null)
		{
			// A null document is tolerated: the name is logged and nothing is closed.
			Log.Info("CloseDocument - fileName : " + fileName);
			if (document != null)
			{
				if (saveOnClose)
				{
					if (!string.IsNullOrEmpty(fileName))
					{
						// The target folder is created first, so a save to a new folder does not
						// fail.
						string fileDirectory = Path.GetDirectoryName(fileName);
						if (!Directory.Exists(fileDirectory))
							Directory.CreateDirectory(fileDirectory);
						document.Close(idSaveOptions.idYes, fileName, Type.Missing, true);
					}
					else if (document.Saved)
						document.Close(idSaveOptions.idYes, document.FullName, Type.Missing, true);
					else
						document.Close(idSaveOptions.idNo, Missing.Value, Missing.Value, false);
				}
				else
					document.Close(idSaveOptions.idNo, Missing.Value, Missing.Value, false);
			}
		}

		/// <summary>
		/// Switches the document to points, spread origin and a zero point of (0,0), and returns
		/// the previous values. Margin values read afterwards are in points from the spread corner.
		/// Every call should be paired with RollBackPreferences.
		/// </summary>
		private PreferencesDocument SetPreferences(Document document)
		{
			var preferences = new PreferencesDocument();
			if (document != null)
			{
				preferences.docHorizontalUnits = document.ViewPreferences.HorizontalMeasurementUnits;
				preferences.docVerticalUnits = document.ViewPreferences.VerticalMeasurementUnits;
				preferences.docRulerOrigine = document.ViewPreferences.RulerOrigin;
				preferences.zeroPoint = document.ZeroPoint;
				document.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idPoints;
				document.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idPoints;
				document.ViewPreferences.RulerOrigin = idRulerOrigin.idSpreadOrigin;
				document.ZeroPoint = new Object[] { 0, 0 };
			}

			return preferences;
		}

		private void RollBackPreferences(Document document, PreferencesDocument preferences)
		{
			if (document != null)
			{
				document.ViewPreferences.HorizontalMeasurementUnits = preferences.docHorizontalUnits;
				document.ViewPreferences.VerticalMeasurementUnits = preferences.docVerticalUnits;
				document.ViewPreferences.RulerOrigin = preferences.docRulerOrigine;
				document.ZeroPoint = preferences.zeroPoint;
			}
		}

		#endregion

		#region Books

		/// <summary>
		/// Resolves the book in order: an already open book with the same full name is reused
		/// unless a copy is asked for, an existing file is opened, and otherwise a new book is
		/// created at that path.
		/// </summary>
		private Book LoadBook(string fileName, bool openCopy = false)
		{
			Book book;
			int index = 0;
			if (!openCopy && (index = IsOpenedBook(fileName)) != 0)
				book = Application.Books[index];
			else if (File.Exists(fileName))
				book = openCopy ? Application.Open(fileName, idOpenOptions.idOpenCopy) : Application.Open(fileName, idOpenOptions.idOpenOriginal);
			else
				book = Application.Books.Add(fileName);

			return book;
		}

		/// <summary>
		/// Book collections are 1-based, so 0 means no open book has this exact full name.
		/// </summary>
		private int IsOpenedBook(string fileName)
		{
			var books = Application.Books;
			var count = books.Count;
			for (int i = 1; i <= count; i++)
			{
				if ((books[i].FullName == fileName))
					return i;
			}
			return 0;
		}

		private void CloseBook(Book book, bool saveOnClose = false, string fileName = null)
		{
			if (book != null)
			{
				if (!saveOnClose)
					book.Close(idSaveOptions.idNo, Missing.Value, Missing.Value, false);
				else if (string.IsNullOrEmpty(fileName))
					book.Close(idSaveOptions.idYes, Missing.Value, Missing.Value, true);
				else
					book.Close(idSaveOptions.idYes, fileName, Missing.Value, true);
			}
		}

		public void MountBook(string xmlFile)
		{
			var doc = new XmlDocument();
			if (File.Exists(xmlFile))
			{
				try
				{
					doc.Load(xmlFile);
				}
				catch (Exception ex)
				{
					Log.ErrorException(string.Format("Could not load the xml file {0}", xmlFile), ex);
					throw;
				}
				// A missing file or book node is only logged, and the method returns without an
				// exception.
				XmlNode xmlBook = doc.SelectSingleNode("book");
				if (xmlBook == null)
				{
					Log.Error("The book node does not exist");
					return;
				}
				string bookAttribute = XML.GetAttribute("filename", xmlBook);
				string bookFilename = CombineWithinBase(BookPath, bookAttribute);
				// CombineWithinBase returns null both for an escaping path and for some empty
				// values. The non-empty check tells the two cases apart, so each gets its own
				// error.
				if (bookFilename == null && !string.IsNullOrEmpty(bookAttribute))
				{
					string errorMessage = string.Format("The book {0} is outside of the book folder", bookAttribute);
					Log.Error(errorMessage);
					throw new Exception(errorMessage);
				}
				if (string.IsNullOrEmpty(bookFilename))
				{
					string errorMessage = "The filename attribute does not exist or is empty";
					Log.Error(errorMessage);
					throw new Exception(errorMessage);
				}

				// Book stays set while documents are mounted, so plug-ins can reach it through
				// Host. If an exception escapes, Dispose later closes it unsaved.
				Book = LoadBook(bookFilename);
				MountBook(Book, xmlBook.SelectNodes("document"));
				// The book is saved to its own path and closed before the reference is cleared.
				CloseBook(Book, true);
				Book = null;
			}
			else
				Log.Error(string.Format("The xml file {0} does not exist", xmlFile));
		}

		private void MountBook(Book book, XmlNodeList xmlDocuments)
		{
			var docs = book.BookContents;
			// Keys are document paths and values are TOC style names. Hashtable.Add throws if the
			// same path is listed twice with a toc attribute. Enumeration order is not the XML
			// order.
			var tocDocuments = new Hashtable();
			foreach (XmlNode xmlDocument in xmlDocuments)
			{
				var docAttribute = XML.GetAttribute("filename", xmlDocument);
				var docFileName = CombineWithinBase(DocumentPath, docAttribute);
				if (docFileName == null)
				{
					Log.Error(string.Format("The document {0} is outside of the document folder", docAttribute));
					continue;
				}
				if (!File.Exists(docFileName))
				{
					Log.Error(string.Format("The document {0} does not exist", docFileName));
					continue;
				}
				string tocStyle = XML.GetAttribute("toc", xmlDocument);
				bool continueProcess = true;
				if (PlugIn != null)
				{
					try
					{
						// The plug-in may rewrite the file name and the TOC style through ref.
						// Returning false skips adding the document, but After_MountDocument_Book
						// still runs.
						continueProcess = PlugIn.Before_MountDocument_Book(book, ref docFileName, ref tocStyle);
					}
					catch (NotImplementedException ex)
					{
						Log.ErrorException(string.Format("The method Before_MountDocument_Book is not implemented"), ex);
					}
					catch (Exception ex)
					{
						Log.ErrorException(string.Format("Error in plugin for the method Before_MountDocument_Book"), ex);
						continueProcess = false;
						throw ex;
					}
				}
				if (continueProcess)
				{
					if (!string.IsNullOrEmpty(tocStyle))
						tocDocuments.Add(docFileName, tocStyle);
					var count = docs.Count;
					BookContent bookContent = null;
					for (int i = 1; i <= count; i++)
						if ((docs[i].FullName == docFileName))
						{
							bookContent = docs[i];
							break;
						}
					if (bookContent != null)
					{
						Log.Info(string.Format("The document {0} already exist in the book", docFileName));
						// Skipping here also skips After_MountDocument_Book for this document.
						continue;
					}
					docs.Add(docFileName, -1);
				}
				if (PlugIn != null)
				{
					try
					{
						PlugIn.After_MountDocument_Book(book);
					}
					catch (NotImplementedException ex)
					{
						Log.ErrorException(string.Format("The method After_MountDocument_Book is not implemented"), ex);
					}
					catch (Exception ex)
					{
						Log.ErrorException(string.Format("Error in plugin for the method After_MountDocument_Book"), ex);
						throw ex;
					}
				}
			}
			// TOCs are built only after every document has been added, so each TOC covers the
			// complete book.
			foreach (DictionaryEntry tocDocument in tocDocuments)
			{
				UpdateToc(book, tocDocument.Key.ToString(), tocDocument.Value.ToString());
			}
		}

		private void UpdateToc(Book book, string fileName, string style)
		{
			Document document = null;
			PreferencesDocument preferences;
			TOCStyle tocStyle = null;
			try
			{
				// A load failure is logged and returns before any plug-in hook runs. The document
				// is opened as the original, so the final close can save it in place.
				document = LoadDocument(fileName);
				preferences = SetPreferences(document);
			}
			catch (Exception ex)
			{
				Log.ErrorException(string.Format("The document {0} could not be load", fileName), ex);
				return;
			}
			try
			{
				bool continueProcess = true;
				if (PlugIn != null)
				{
					try
					{
						continueProcess = PlugIn.Before_UpdateToc_Book(book, document, ref style);
					}
					catch (NotImplementedException ex)
					{
						Log.ErrorException(string.Format("The method Before_UpdateToc_Book is not implemented"), ex);
					}
					catch (Exception ex)
					{
						Log.ErrorException(string.Format("Error in plugin for the method Before_UpdateToc_Book"), ex);
						continueProcess = false;
						throw ex;
					}
				}
				Story storyToc = null;
				if (continueProcess)
				{
					var indexTocStyle = IsTocStyleExists(document, style);
					// When the style is missing, the document is closed unsaved and
					// After_UpdateToc_Book is not called.
					if (indexTocStyle == 0)
					{
						Log.Error(string.Format("The TOCStyle {0} does not exist in the document {1}", style, fileName));
						CloseDocument(document);
						return;
					}
					tocStyle = document.TOCStyles[indexTocStyle];
					var stories = document.Stories;
					var countStories = stories.Count;
					bool wasFound = false;
					for (int i = 1; i <= countStories; i++)
					{
						Story story = stories[i];
						if (story.StoryType == idStoryTypes.idTocStory)
						{
							// If a TOC story already exists, no place point is given. frames[1] is the
							// first item of the 1-based result.
							var frames = document.CreateTOC(tocStyle, true, book, Missing.Value, true, Missing.Value);
							storyToc = frames[1];
							wasFound = true;
							break;
						}
					}
					if (!wasFound)
					{
						// Without an existing TOC, the new one is placed at the first page's left and
						// top margins, in points, because of SetPreferences.
						var placePoint = new double[2];
						placePoint[0] = document.Pages[1].MarginPreferences.Left;
						placePoint[1] = document.Pages[1].MarginPreferences.Top;
						var frames = document.CreateTOC(tocStyle, true, book, placePoint, true, Missing.Value);
						storyToc = frames[1];
					}
				}
				if (PlugIn != null)
				{
					try
					{
						// If Before_UpdateToc_Book returned false, tocStyle and storyToc are still
						// null here.
						PlugIn.After_UpdateToc_Book(book, document, tocStyle, storyToc);
					}
					catch (NotImplementedException ex)
					{
						Log.ErrorException(string.Format("The method After_UpdateToc_Book is not implemented"), ex);
					}
					catch (Exception ex)
					{
						Log.ErrorException(string.Format("Error in plugin for the method After_UpdateToc_Book"), ex);
						throw ex;
					}
				}
				RollBackPreferences(document, preferences);
			}
			catch
			{
				// A hook or the TOC that fails leaves no document open
				CloseDocument(document);
				throw;
			}
			// Saves to the document's full name only when its Saved flag is true; otherwise it
			// closes without saving.
			CloseDocument(document, true);
		}

		/// <summary>
		/// Returns the unnormalised Path.Combine result only when the fully resolved path lies
		/// under the base folder, compared without case. Example: base C:\docs with a\b.indd
		/// resolves to C:\docs\a\b.indd, which starts with C:\docs\, so C:\docs\a\b.indd is
		/// returned. With ..\x.indd it resolves to C:\x.indd, so the result is null. An empty base
		/// uses the current directory.
		/// </summary>
		private static string CombineWithinBase(string basePath, string fileName)
		{
			string combined = Path.Combine(basePath, fileName);
			string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
			string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(Path.Combine(root, fileName));
			return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? combined : null;
		}

		/// <summary>
		/// Returns the 1-based index of the first TOC style whose name matches exactly, or 0 if
		/// none does.
		/// </summary>
		private int IsTocStyleExists(Document document, string tocStyleName)
		{
			var tocStyles = document.TOCStyles;
			var count = tocStyles.Count;
			for (int i = 1; i <= count; i++)
			{
				if ((tocStyles[i].Name == tocStyleName))
					return i;
			}
			return 0;
		}
		#endregion
	}
}
