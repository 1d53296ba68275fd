using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using DAJ_Library;
using InDesignServer;
using NLog;

namespace XmlImport4Indd
{
  public class InddImport : IDisposable
  {
    //use as a mark to let us how we inserted data
    private const string MelodyDocumentTag = "mld#";

    //name the indd preset used to generate PDF
    private const string DefaultPdfPresetName = "Xml2Indd";

    private Application _application;
    private PreferencesDocument _preferencesDocument;
    private bool _isDisposed;
    private string _inddConfiguration;

    private IPlugIn PlugIn { get; set; }												// Plugin to modify the behavior of the InDesign Server

    public string GabaritsPath { get; set; }											// Relative path to the template directory
    public string PagesWorkingPath { get; set; }										// Relative path to the pages directory
    public string ArticlesPath { get; set; }											// Relative path to the articles directory
    public string EditionsPath { get; set; }											// Relative path to the editions directory
    public string PagesPath { get; set; }												// Relative path to the pages directory
    public string ReferentPath { get; set; }											// Relative path to the referent document
    public string ReservePath { get; set; }												// Relative path to the reserves directory
    public string RelativeName { get; private set; }									// XML file without extension or foler (only used for debug)
    public Logger Log { get; set; }														// Log file see what happend
    public Document Document { get; private set; }										// Main Document, the document on which we are going to work

    /// <summary>
    /// Use to change the reference of the big point
    /// </summary>
    public struct PreferencesDocument
    {
      public idMeasurementUnits docHorizontalUnits;
      public idMeasurementUnits docVerticalUnits;
      public idRulerOrigin docRulerOrigine;
      public object zeroPoint;
    }

    public enum idMaster
    {
      idNone = 0,     // No use of master
      idImportMaster = 1,     // Import the master of the document
      idApplyMaster = 2      // Apply the master of the document 
    }

    public enum idMagnet
    {
      idForceMagnet = 0, // Forces the magnetism to the closest column
      idAutoMagnet = 1,  // Forces the magnetism to the closest column if you have at least two columns
      idNoMagnet = 2       // No magnetism
    }

    /// <summary>
    /// Event procedure for garbage collector
    /// </summary>
    ~InddImport()
    {
      Dispose(false);
    }

    /// <summary>
    /// Initialize the constructor
    /// </summary>
    /// <param name="inddConfiguration">Moniker of the InDesign Server used to connect to it</param>
    public InddImport(string inddConfiguration = null)
    {
      _isDisposed = false;

      //Get the current instance thread
      System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");     // Force the . decimal separator

      // Get Configuration log
      Log = LogManager.GetCurrentClassLogger();

      // Use the XML configuration
      _inddConfiguration = inddConfiguration;
    }

    /// <summary>
    /// Implement IDisposable
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose the object and all reference.
    /// </summary>
    /// <param name="disposing">Classroom</param>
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
        //Unload the application of the memory
        UnloadApplication();
      }
      _isDisposed = true;
    }

    #region Application

    /// <summary>
    /// Propriété de l'instance de l'application. Si elle est vide, elle sera chargée automatiquement lors du premier appel
    /// </summary>
    private Application Application
    {
      get
      {
        // Load the application if it's not
        if (_application == null)
          LoadApplication();

        return _application;
      }
      set { _application = value; }
    }

    /// <summary>
    /// Chargement de l'application si elle n'est pas déjà chargée
    /// </summary>
    private void LoadApplication()
    {
      try
      {
        // So we connect to it with a moniker.
        Application = (Application)COMInterface.BindToMoniker(_inddConfiguration);
      }
      catch (COMException comException)
      {
        Log.Error("Could not connect to InDesign Server configuration: " + _inddConfiguration);
        Log.Error("Exception: " + comException.ErrorCode + " : " + comException);
        Application = null;
        throw;
      }
      catch (Exception e)
      {
        Log.Error("Exception: " + e);
        Application = null;
        throw;
      }
    }

    /// <summary>
    /// Remet l'instance de l'application à nul
    /// </summary>
    private void UnloadApplication()
    {
      Application = null;
    }

    /// <summary>
    /// Close the instance of InDesign Server
    /// </summary>
    /// <param name="saveOnQuit"></param>
    private void CloseApplication(bool saveOnQuit = false)
    {
      if (!saveOnQuit)
        Application.Quit(idSaveOptions.idNo);
      else
        Application.Quit(idSaveOptions.idYes);

    }

    #endregion

    #region Document

    /// <summary>
    /// Load a indd document
    /// </summary>
    /// <param name="fileName">the full path of the document to import</param>
    /// <param name="openCopy">Open the document as a copy</param>
    /// <returns>the indd document</returns>
    public Document LoadDocument(string fileName, bool openCopy = false)
    {
      var doc = (openCopy) ? Application.Open(fileName, idOpenOptions.idOpenCopy) : Application.Open(fileName, idOpenOptions.idOpenOriginal);
      return doc;
    }

    /// <summary>
    /// Save and close a InDesign document
    /// </summary>
    /// <param name="document">the document to close as a indd Document type</param>
    /// <param name="saveOnClose">to save the file or not</param>
    /// <param name="fileName">the full file name other the document other wise the current document name</param>
    public void CloseDocument(Document document, bool saveOnClose = false, string fileName = null)
    {
      Log.Info("CloseDocument - fileName : " + fileName);
      if (document != null)
      {
        if (saveOnClose)
        {
          // Save the file only if the user want to save it.
          if (!string.IsNullOrEmpty(fileName))
          {
            // Save the file it has never been saved or want a specific location to write the file.
            var filePath = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(filePath))
            {
              Directory.CreateDirectory(filePath);
            }
            // The fourth option allows changing the document’s file location.
            document.Close(idSaveOptions.idYes, fileName, Type.Missing, true);
          }
          else
          {
            // Enregistre le fichier seulement s'il a déjà été enregistré une fois.
            if (document.Saved)
            {
              document.Close(idSaveOptions.idYes, document.FullName, Type.Missing, true);
            }
            else
            {
              document.Close(idSaveOptions.idNo, Missing.Value, Missing.Value, false);
            }
          }
        }
        else
        {
          document.Close(idSaveOptions.idNo, Missing.Value, Missing.Value, false);
        }
      }
    }

    /// <summary>
    /// Change important preference for the document. These parameters are set to simplify manipulations.
    /// </summary>
    /// <param name="document"></param>
    /// <returns></returns>
    public PreferencesDocument SetPreferences(Document document)
    {
      var preferences = new PreferencesDocument();
      if (document != null)
      {
        preferences.docHorizontalUnits = document.ViewPreferences.HorizontalMeasurementUnits;
        preferences.docVerticalUnits = document.ViewPreferences.VerticalMeasurementUnits;
        preferences.docRulerOrigine = document.ViewPreferences.RulerOrigin;
        preferences.zeroPoint = document.ZeroPoint;

        document.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idPoints;   // Horizontal points
        document.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idPoints;     // Vertical points
        document.ViewPreferences.RulerOrigin = idRulerOrigin.idPageOrigin;                                      // Top and left position of the page
        document.ZeroPoint = new object[] { 0, 0 };                                                             // Not used but why not?
      }
      return preferences;
    }

    /// <summary>
    /// Allow to restore default parameters
    /// </summary>
    /// <param name="document"></param>
    /// <param name="preferences"></param>
    public void RollBackPreferences(Document document, PreferencesDocument preferences)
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

    #region PlugIn

    /// <summary>
    /// Load a plugin
    /// </summary>
    /// <param name="plugInName">the plugin name you want to use or null to select the first one finded</param>
    public void LoadPlugIn(string plugInName = null)
    {
      var plugIns = new PlugIn(Log);
      plugIns.LoadPlugIns();
      //Select the first plugin find
      if (string.IsNullOrEmpty(plugInName))
      {
        PlugIn = plugIns.SetFirstPlugIn();
      }
      else
      {
        //or select the one the user ask for by the name
        PlugIn = plugIns.SetPlugIn(plugInName);
      }
      if (PlugIn != null)
      {
        //We need to host the class
        PlugIn.Host = this;
      }
    }

    #endregion

    #region Import InDesign Content From Declarative XML File

    /// <summary>
    /// main function that read the XML file see XMLImport4InDesign file to modify it according to your need 
    /// you have to tell which gabarit to use ????
    /// but the merge, the people has the modified the stanndard gabarit... stupid!
    /// </summary>
    /// <param name="xmlFile">the full name property of the XMLFile to read</param>
    ///             <param name="useMagnet">see idMagnet choose one according to the behavior you expect</param>
    /// <param name="useMargin">true :calcul the size of the article relative to the margin ; false : calcul the size relative to the page</param>
    /// <param name="inddFile">the document to open to read information of the page contained in xmlFile</param>
    public void ImportSnippetsFromFile(string xmlFile, idMagnet useMagnet = idMagnet.idAutoMagnet, bool useMargin = false, string inddFile = null)
    {
      if (File.Exists(xmlFile))
      {
        var doc = new System.Xml.XmlDocument();
        try
        {
          doc.Load(xmlFile);
        }
        catch (Exception e)
        {
          Log.ErrorException(string.Format("The file {0} could not be load", xmlFile), e);
          throw;
        }
        var node = doc.SelectSingleNode("//pages");
        var referentFile = ReferentPath;
        //Open the document to import node
        if (File.Exists(inddFile))
        {
          Document = LoadDocument(inddFile, true);
        }
        else
        {
          // Priority for the referent first
          inddFile = XML.GetAttribute("referent", node);
          if (!string.IsNullOrEmpty(inddFile))
          {
            if (Convert.ToBoolean(Win32.PathIsRelative(inddFile)))
            {
              inddFile = Path.Combine(ReferentPath, inddFile);
            }
            referentFile = inddFile;
            Log.Debug(String.Format("Using referent: {0}", inddFile));
          }
          else
          {
            // Then search for a gabarit, an empty document
            inddFile = XML.GetAttribute("gabarit", node);
            if (!string.IsNullOrEmpty(inddFile))
            {
              if (Convert.ToBoolean(Win32.PathIsRelative(inddFile)))
              {
                inddFile = Path.Combine(GabaritsPath, inddFile);
              }
              Log.Debug(String.Format("Using gabarit: {0}", inddFile));
            }
          }

          if (!string.IsNullOrEmpty(inddFile))
          {
            if (File.Exists(inddFile))
            {
              Document = LoadDocument(inddFile, true);
            }
            else
            {
              string error = string.Format("The file {0} does not exist", inddFile);
              Log.Error(error);
              throw new Exception(error);
            }
          }
          else
          {
            string error = string.Format("The file InDesign file is not setup");
            Log.Error(error);
            throw new Exception(error);
          }
        }

        // main preference file
        var preferences = SetPreferences(Document);    // Change the original parameter in order to make easier the positionning for snippets

        //load the referent file if exists to get the corresponding paragraph
        //styles for the content of this file.
        if (!string.IsNullOrEmpty(referentFile))
          ImportStyleFromReferent(referentFile);

        //max width and height of the document
        var docWidth = Convert.ToDouble(Document.DocumentPreferences.PageWidth);
        var docHeight = Convert.ToDouble(Document.DocumentPreferences.PageHeight);

        Document.Label = MelodyDocumentTag;
        // if PDF exported from Melody, the document can have a start page Number which is not 1
        var pageStart = XML.GetAttributeToInt("startPage", node);
        if (pageStart != 0)
          Document.DocumentPreferences.StartPageNumber = pageStart;

        // number of the page we are going to insert information. It has to be in the loop page of the XML file
        // not in the Document. Some document may contains some pages which are going to be modified and some other not 
        var currentPage = 1;

        //take only the page node
        foreach (System.Xml.XmlNode pageNode in node.SelectNodes("page"))
        {
          // Import the master page if the page node contains a gabarit attribute
          // gabarit is a relative or an absolute path
          var masterPageName = XML.GetAttribute("gabarit", pageNode);

          if (!string.IsNullOrEmpty(masterPageName))
          {
            if (Convert.ToBoolean(Win32.PathIsRelative(masterPageName)))
            {
              masterPageName = Path.Combine(GabaritsPath, masterPageName);
            }
            const idMaster useMaster = idMaster.idImportMaster;
            ImportExternalIndd(Document, masterPageName, currentPage, 1, 0, null, null, useMaster, false,
                               false, false);
          }

          var pageId = XML.GetAttributeToInt("id", pageNode);
          if (pageId != 0)
          {
            var markDoc = new EmbededInformation() { PageId = pageId.ToString(), PageName = XML.GetAttribute("output", pageNode) };
            if (markDoc.PageName.EndsWith(".indd"))
            {
              markDoc.PageName = markDoc.PageName.Substring(0, markDoc.PageName.Length - 5);
            }
            Document.Pages[currentPage].Label = MelodyDocumentTag + JsonHelper.JsonSerializer<EmbededInformation>(markDoc);
          }



          // calcul of the margin page
          var margin = GetMargin(Document, currentPage);
          // calcul of the position of each column. Indesign has the possibility to set columns.
          var columnPos = GetColumnPosition(Document, currentPage, margin[1]);

          foreach (System.Xml.XmlNode snippetNode in pageNode.SelectNodes("content"))
          {
            var fullfilename = XML.GetAttribute("filePath", snippetNode);

            // Take the left parameter of the content node relative to the page position
            var left = XML.GetAttribute("left", snippetNode);

            if (string.IsNullOrEmpty(left))
            {
              left = "0";
            }
            double xPosition;
            if (useMargin)
            {
              // if left = 5cm width document of 297mm then 5*297/100
              xPosition = ConvertPosition(left, docWidth, 0, 0);
            }
            else
            {
              // Left position of the document is setup, we add the margin to the page position which is relative to the page.
              xPosition = ConvertPosition(left, docWidth, margin[1], margin[3]);
            }

            if (useMagnet != idMagnet.idNoMagnet)
            {
              // Magnet the article to the nearest column.
              xPosition = MagnetArticleToColumn(xPosition, columnPos, useMagnet);
            }

            // Take the top parameter of the content node relative to the page position
            var top = XML.GetAttribute("top", snippetNode);

            if (string.IsNullOrEmpty(top))
            {
              top = "0";
            }
            double yPosition;
            if (useMargin)
            {
              yPosition = ConvertPosition(top, docHeight, 0, 0);
            }
            else
            {
              // here we don't care of column our hezder or foot page are not column
              yPosition = ConvertPosition(top, docHeight, margin[0], margin[2]);
            }

            if (Convert.ToBoolean(Win32.PathIsRelative(fullfilename)))
              fullfilename = Path.Combine(ArticlesPath, fullfilename);

            //now import the content by 
            if (File.Exists(fullfilename))
            {
              // NOW SEND TO IMPORT THE CONTEXT FILE (can be content, pictures, headers, footers...)
              ImportExternalItem(Document, fullfilename, currentPage, xPosition, yPosition);
            }
            else
            {
              string error = string.Format("The file {0} does not exist", fullfilename);
              Log.Error(error);
              throw new Exception(error);
            }

          }


          foreach (System.Xml.XmlNode reserveNode in pageNode.SelectNodes("reserve"))
          {
            var fullfilename = XML.GetAttribute("reference", reserveNode);
            var reserveId = XML.GetAttributeToInt("id", reserveNode);

            // Take the left parameter of the content node relative to the page position
            String left = XML.GetAttribute("left", reserveNode);

            if (string.IsNullOrEmpty(left))
            {
              left = "0";
            }
            double xPosition;
            if (useMargin)
            {
              // if left = 5cm width document of 297mm then 5*297/100
              xPosition = ConvertPosition(left, docWidth, 0, 0);
            }
            else
            {
              // Left position of the document is setup, we add the margin to the page position which is relative to the page.
              xPosition = ConvertPosition(left, docWidth, margin[1], margin[3]);
            }


            if (useMagnet != idMagnet.idNoMagnet)
            {
              // Magnet the reserve to the nearest column.
              xPosition = MagnetArticleToColumn(xPosition, columnPos, useMagnet);
            }
            // Take the top parameter of the content node relative to the page position
            var top = XML.GetAttribute("top", reserveNode);

            if (string.IsNullOrEmpty(top))
            {
              top = "0";
            }
            double yPosition;
            if (useMargin)
            {
              yPosition = ConvertPosition(top, docHeight, 0, 0);
            }
            else
            {
              // here we don't care of column our hezder or foot page are not column
              yPosition = ConvertPosition(top, docHeight, margin[0], margin[2]);
            }

            // Get the size of the reserve
            var width = XML.GetAttribute("width", reserveNode);
            if (string.IsNullOrEmpty(width))
            {
              width = "0";
            }
            double widthPosition = ConvertPosition(width, docWidth, 0, 0);
            var height = XML.GetAttribute("height", reserveNode);
            if (string.IsNullOrEmpty(height))
            {
              height = "0";
            }
            double heightPosition = ConvertPosition(height, docHeight, 0, 0);

            if (Convert.ToBoolean(Win32.PathIsRelative(fullfilename)))
              fullfilename = Path.Combine(ReservePath, fullfilename);

            //now import the content by 
            EmbededInformation infoReserve = new EmbededInformation
            {
              ArticleType = "res",
              ArticleId = reserveId.ToString(),
              Source = fullfilename
            };

            var label = MelodyDocumentTag + JsonHelper.JsonSerializer(infoReserve);

            if (File.Exists(fullfilename))
            {
              // NOW SEND TO IMPORT THE CONTEXT FILE (can be content, pictures, headers, footers...)
              ImportExternalItem(Document, fullfilename, currentPage, xPosition, yPosition, widthPosition, heightPosition, label: label);
            }
            else if (widthPosition != 0 && heightPosition != 0)
            {
              // Add a text frame as a placeholder for the missing reserve
              TextFrame textFrame = Document.Pages[currentPage].TextFrames.Add();
              textFrame.GeometricBounds = new double[] { yPosition, xPosition, (yPosition + heightPosition), (xPosition + widthPosition) };

              // We don't care about the path and extension, keep the name
              var fileName = XML.GetAttribute("name", reserveNode);
              textFrame.Contents = fileName + "\r\n" + fullfilename;
              textFrame.Label = label;
            }
          }


          currentPage++;
        }
        var outputFile = XML.GetAttribute("output", node);
        if (Convert.ToBoolean(Win32.PathIsRelative(outputFile)))
        {
          outputFile = Path.Combine(PagesWorkingPath, outputFile);
        }

        // close the document and save it to the new place
        // rollback to original settings
        RollBackPreferences(Document, preferences);
        CloseDocument(Document, true, outputFile);
        Document = null;
      }
      else
      {
        string error = string.Format("The xmlFile {0} does not exist", xmlFile);
        Log.Error(error);
        throw new Exception(error);
      }
    }

    /// <summary>
    /// Calcul current margin of the document for each page
    /// </summary>
    /// <param name="document"></param>
    /// <param name="pageNumber"></param>
    /// <returns></returns>
    private double[] GetMargin(Document document, int pageNumber)
    {
      // don't use object, here we use number
      double?[] marginEdge = new double?[4];

      //Find the margin for each page this done by the master Page ???
      InDesignServer.Page page = document.Pages[pageNumber];
      Guides guides = page.Guides;
      // calcul of the middle of the page
      double halfWidth = Convert.ToDouble(document.DocumentPreferences.PageWidth) / 2;
      double halfHeight = Convert.ToDouble(document.DocumentPreferences.PageHeight) / 2;
      //cache the value
      int count = guides.Count;
      //search for each guide
      for (int x = 1; x <= count; x++)
      {
        Guide guide = guides[x];

        // got the guide position on one axe
        double position = guide.Location;
        // depending on the guide orientation used
        if (guide.Orientation == idHorizontalOrVertical.idHorizontal)
        {
          //"Horizontal");
          //check if guide is on the top half or bottom half
          if (position < halfHeight)
          {
            // this margin is closer to the header
            //while there is not value set
            if (marginEdge[0] == null)
            {
              marginEdge[0] = position;
              // closer to the top border page than before
            }
            else if (marginEdge[0] > position && marginEdge[0] != null)
            {
              marginEdge[0] = position;
            }
          }
          else
          {
            // this margin is closer to the footer
            //while there is not value set
            if (marginEdge[2] == null)
            {
              marginEdge[2] = position;
              // closer to the bottom border page than before
            }
            else if (marginEdge[2] < position)
            {
              marginEdge[2] = position;
            }
          }
        }
        else
        {
          //"Vertical");
          //check if guide is on the left half or the right one
          if (position < halfWidth)
          {
            // this margin is closer to the left border page
            //while there is not value set
            if (marginEdge[1] == null)
            {
              marginEdge[1] = position;
              // closer to the left border page than before
            }
            else if (marginEdge[1] > position)
            {
              marginEdge[1] = position;
            }
          }
          else
          {
            // this margin is closer to the right border page
            //while there is not value set
            if (marginEdge[3] == null)
            {
              marginEdge[3] = position;
              // closer to the right border page than before
            }
            else if (marginEdge[3] < position)
            {
              marginEdge[3] = position;
            }
          }
        }
      }
      // end of the guides analyse
      //Now find the real margin from the MasterPage first
      double[] margin = new double[4];
      //fill the array with it value.
      if (marginEdge[0] == null)
      {
        margin[0] = Convert.ToDouble(page.MarginPreferences.Top);
      }
      else
      {
        margin[0] = Convert.ToDouble(marginEdge[0]);
      }

      if (marginEdge[1] == null)
      {
        margin[1] = Convert.ToDouble(page.MarginPreferences.Left);
      }
      else
      {
        margin[1] = Convert.ToDouble(marginEdge[1]);
      }

      if (marginEdge[2] == null)
      {
        margin[2] = Convert.ToDouble(page.MarginPreferences.Bottom);
      }
      else
      {
        margin[2] = Convert.ToDouble(document.DocumentPreferences.PageHeight - marginEdge[2]);
      }

      if (marginEdge[3] == null)
      {
        margin[3] = Convert.ToDouble(page.MarginPreferences.Right);
      }
      else
      {
        margin[3] = Convert.ToDouble(document.DocumentPreferences.PageWidth - marginEdge[3]);
      }
      return margin;
    }

    /// <summary>
    /// Calcul the position of the current column
    /// </summary>
    /// <param name="document">current document</param>
    /// <param name="pageNumber">page number to check</param>
    /// <param name="margin">the default margin</param>
    /// <returns></returns>
    private double[] GetColumnPosition(Document document, int pageNumber, double margin)
    {
      Page page = document.Pages[pageNumber];
      MarginPreference pageMargin = page.MarginPreferences;

      object[] columnsPositions = pageMargin.ColumnsPositions;
      double[] columns = new double[columnsPositions.Length / 2];

      for (int y = 0; y < columnsPositions.Length; y = y + 2)
      {
        columns[y / 2] = Convert.ToDouble(columnsPositions[y]) + margin;
      }
      return columns;
    }

    /// <summary>
    /// Used the magnet to the closest column of the current page relative to the default margin document. It's a post traitment!
    /// </summary>
    /// <param name="position">the current position of the article.</param>
    /// <param name="columnPositions">Array of position relative to page.</param>
    /// <param name="useMagnet">Use autile magnet, force magnet ... 
    //                              Auto Magnet force the magnet to any columns if you have more than 1 and not in the other case
    //                              Force Magnet force the magnet to the closest column.
    //                              No Magnet do noting</param>
    /// <returns>the new position snaped to the closest column.</returns>
    private double MagnetArticleToColumn(double position, double[] columnPositions, idMagnet useMagnet)
    {

      // No Magnetism we respect the XML file. It has been calculated by the server.
      if (useMagnet == idMagnet.idNoMagnet)
        return position;

      // if you don't have more than 1 column then you cannot apply magnet return position
      // we do not force magnet you have to setup the header or the foot of the page
      // to a one column and the other part to another
      if (useMagnet == idMagnet.idAutoMagnet && columnPositions.Length < 2) return position;

      double value = position;
      double? smallestResult = null;
      double result = 0;

      foreach (double col in columnPositions)
      {
        double current = col;
        result = (position - current) * (position - current);

        if (smallestResult == null)
        {
          smallestResult = result;
          value = current;
        }
        else
        {
          if (smallestResult > result && smallestResult != null)
          {
            smallestResult = result;
            value = current;
          }
          else
          {
            // minimum calculate this is the closer value
            break;
          }
        }
      }
      return value;
    }

    /// <summary>
    /// Convert the position to unit of InDesign Server
    /// exemple 100% is converted to the weight of the Document minus the margin page + the margin page
    /// </summary>
    /// <param name="position">the position we need to convert</param>
    /// <param name="pageWidthOrHeight">the size of the page width our height we need to enter one of them</param>
    /// <param name="marginTopOrLeft">the top our left margin of the page</param>
    /// <param name="marginBottomOrRight">the bottom our right margin of the page</param>
    /// <returns>the new measure as a temporary system</returns>
    private double ConvertPosition(string position, double pageWidthOrHeight, double marginTopOrLeft = 0, double marginBottomOrRight = 0)
    {
      double positionDouble = Convert.ToDouble(Regex.Replace(position, "[^0-9.-]", ""), System.Globalization.CultureInfo.InvariantCulture);
      if (position.Contains("%"))
      {
        // if left = 5% width document of 297mm then 5*297/100
        positionDouble = positionDouble * (pageWidthOrHeight - marginTopOrLeft - marginBottomOrRight) / 100;
      }
      else if (position.Contains("mm"))
      {
        positionDouble = positionDouble * 2.83464566929;
      }
      else if (position.Contains("pt") || position.Contains("px"))
      {
      }
      else if (position.Contains("in"))
      {
        positionDouble = positionDouble * 72;
      }

      // add the margin of the page.
      return positionDouble + marginTopOrLeft;
    }

    #endregion

    #region Import InDesign Content

    /// <summary>
    /// main function that read the XML file see XMLImInddIndesign file to modify it according to your need 
    /// you have to tell which gabarit to use ????
    /// but the merge, the people has the modified the stanndard gabarit... stupid!
    /// </summary>
    /// <param name="xmlFile">the full name property of the XMLFile to read</param>
    /// <param name="useMaster">choose to use the document master for each page. The putput document keep it original master.</param>
    /// <param name="keepAppliedMaster">the applied master is defined by the page rather than the document. 
    /// If you want to keep the output page master use this information. If you use the document master
    /// it will be use. If you don't ask using the master the specific one of the page will still be
    /// applied.</param>
    ///             <param name="inddFile">the full path of the document to take</param>
    public void ImportInddFromFile(string xmlFile, idMaster useMaster = idMaster.idNone, bool keepAppliedMaster = false, string inddFile = null)
    {
      if (File.Exists(xmlFile))
      {
        var doc = new System.Xml.XmlDocument();
        try
        {
          doc.Load(xmlFile);
        }
        catch (Exception e)
        {
          Log.ErrorException(string.Format("The file {0} could not be load", xmlFile), e);
          throw;
        }
        var node = doc.SelectSingleNode("//pages");

        //Open the document to import node
        if (File.Exists(inddFile))
        {
          Document = LoadDocument(inddFile, true);
        }
        else
        {
          inddFile = XML.GetAttribute("referent", node);
          if (!string.IsNullOrEmpty(inddFile))
          {
            if (Convert.ToBoolean(Win32.PathIsRelative(inddFile)))
            {
              inddFile = Path.Combine(ReferentPath, inddFile);
            }
            if (File.Exists(inddFile))
            {
              Document = LoadDocument(inddFile, true);
            }
            else
            {
              string error = string.Format("The file {0} could not be load", inddFile);
              Log.Error(error);
              throw new Exception(error);
            }
          }
          else
          {
            string error = string.Format("The file InDesign file is not setup");
            Log.Error(error);
            throw new Exception(error);
          }
        }

        // main preference file
        var preferences = SetPreferences(Document); // Change the original parameter in order to make easier the positionning for snippets

        // if PDF exported from Melody, the document can have a start page Number which is not 1
        var pageStart = XML.GetAttributeToInt("startPage", node);
        if (pageStart != 0)
          Document.DocumentPreferences.StartPageNumber = pageStart;

        //use it to set up the len of the document.
        var nbPages = XML.GetAttributeToInt("nbPages", node);
        // trick those lines are used when the user want to add page to the document according to the number of pages of 
        // each render document.
        InDesignServer.Page firstPage = Document.Pages[1];
        while (Document.Pages.Count < nbPages)
        {
          firstPage.Duplicate();
        }
        foreach (System.Xml.XmlNode pageNode in node.SelectNodes("page"))
        {
          var pageNumber = XML.GetAttributeToInt("pageNumber", pageNode);
          var filename = XML.GetAttribute("filePath", pageNode);
          if (Convert.ToBoolean(Win32.PathIsRelative(filename)))
          {
            filename = Path.Combine(PagesPath, filename);
          }

          var isPano = XML.GetAttributeToBool("pano", pageNode);

          ImportExternalIndd(Document, filename, pageNumber, 1, 0, null, null, useMaster, keepAppliedMaster, pano: isPano);
        }
        var outputFile = XML.GetAttribute("output", node);

        if (Convert.ToBoolean(Win32.PathIsRelative(outputFile)))
        {
          outputFile = Path.Combine(EditionsPath, outputFile);
        }

        // close the document and save it to the new place
        // rollback to original settings
        RollBackPreferences(Document, preferences);

        CloseDocument(Document, true, outputFile);

        Document = null;
      }
      else
      {
        string error = string.Format("The xmlFile {0} does not exist", xmlFile);
        Log.Error(error);
        throw new Exception(error);
      }
    }

    /// <summary>
    /// method we are going to use to unmerge an edition
    /// we are going to use the indd file name
    /// </summary>
    /// <param name="xmlFile">the path and name of the XML file</param>
    /// <param name="isFolio">the page number ask inside the doc or inside the book.</param>
    /// <param name="inddFile">the optional input file name</param>
    public void UnMergeInddFile(string xmlFile, bool isFolio = false, string inddFile = null)
    {
      Log.Info("UnMerging file");
      if (File.Exists(xmlFile))
      {
        var doc = new System.Xml.XmlDocument();
        try
        {
          doc.Load(xmlFile);
        }
        catch (Exception e)
        {
          Log.ErrorException(string.Format("The file {0} could not be load", xmlFile), e);
          throw;
        }
        var node = doc.SelectSingleNode("//pages");

        //Open the document to import node
        if (!File.Exists(inddFile))
        {
          inddFile = XML.GetAttribute("source", node);
          if (!string.IsNullOrEmpty(inddFile))
          {
            if (Convert.ToBoolean(Win32.PathIsRelative(inddFile)))
            {
              inddFile = Path.Combine(PagesPath, inddFile);
            }
            if (!File.Exists(inddFile))
            {
              string error = string.Format("The file {0} could not be load", inddFile);
              Log.Error(error);
              throw new Exception(error);
            }
          }
        }

        // take all the page that we need to export
        foreach (System.Xml.XmlNode pageNode in node.SelectNodes("page"))
        {
          // Open the indesign Document
          Document = LoadDocument(inddFile, true);

          // take the page to export
          var pageNumber = XML.GetAttributeToInt("pageNumber", pageNode);
          Log.Info("Extracting page {0}", pageNumber);

          // take the path where to save the file
          var filepath = XML.GetAttribute("output", pageNode);
          if (Convert.ToBoolean(Win32.PathIsRelative(filepath)))
            filepath = Path.Combine(PagesWorkingPath, filepath);

          ExtractPage(Document, filepath, new[] { pageNumber }, isFolio);

        }
        Document = null;

      }
      else
      {
        string error = string.Format("The xmlFile {0} does not exist", xmlFile);
        Log.Error(error);
        throw new Exception(error);
      }
      Log.Info("File UnMerged");
    }

    /// <summary>
    /// Import InDesign document inside another document
    /// </summary>
    /// <param name="targetDocument">the indd document we want to add content</param>
    /// <param name="fileName">the indd document we want to add to the other indd document</param>
    ///                         <param name="targetPageNumber"></param>
    ///                         <param name="sourcePageNumber">which page of the source document to copy from. Copy the content of the source page into the target page</param>
    ///                         <param name="numberOfPage">how many page we are going to copy</param>
    ///                         <param name="left">the adjust of the document to the left of the targeted document</param>
    ///                         <param name="top">the adjust of the document to the top of the targeted document</param>                             
    /// <param name="useMaster">choose to use the document master for each page. The putput document keep it original master.</param>
    /// <param name="keepAppliedMaster">the applied master is defined by the page rather to the document. 
    /// If you want to keep the output page master use this information. If you use the document master
    /// it will be use. If you don't ask using the master the specific one of the page will still be
    /// applied.</param>
    ///                         <param name="groupElement">group all element on a special are to avoid a wrong detail</param>
    ///                         <param name="pano">if the document is pano</param>
    public void ImportExternalIndd(Document targetDocument, string fileName,
                                   int targetPageNumber = 1,
                                   int sourcePageNumber = 1, int numberOfPage = 0,
                                   double? left = null,
                                   double? top = null,
                                   InddImport.idMaster useMaster = idMaster.idNone,
                                   bool keepAppliedMaster = false,
                                   bool groupElement = false,
                                   bool pano = false)
    {
      if (File.Exists(fileName))
      {
        // could lock the file ?
        Document doc = LoadDocument(fileName, true);
        string baseName = Path.GetFileNameWithoutExtension(fileName);

        // main preference file
        PreferencesDocument preferences = SetPreferences(doc);

        try
        {
          // call a plugin ?
          var useImport = true;
          if (PlugIn != null)
          {
            try
            {
              useImport = PlugIn.Before_ImportExternalIndd(doc);
            }
            catch (NotImplementedException e)
            {
              Log.ErrorException("The method Before_ImportExternalIndd is not implemented", e);
            }
            catch (Exception e)
            {
              Log.ErrorException("Error in plugin for the method Before_ImportExternalIndd", e);
              useImport = false;
              throw;
            }
          }

          if (!useImport) return;


          //take the number of pages of the document we want to copy
          var pages = doc.Pages;
          var count = pages.Count;
          int endPageNumber;
          if (numberOfPage == 0)
          {
            //copy the entire doc
            endPageNumber = count;
          }
          else
          {
            endPageNumber = sourcePageNumber + numberOfPage - 1;
          }
          // take the start page
          var currentSourcePageNumber = sourcePageNumber;
          //for each page
          while ((currentSourcePageNumber <= count) && (currentSourcePageNumber <= endPageNumber))
          {
            //check that the target document has the good number of page ?
            while (targetDocument.Pages.Count < targetPageNumber)
            {
              // CAREFULL: The insert Of Pages's method can add more than 1 page
              targetDocument.Pages.Add();
            }

            #region Document Master

            // 1. Use the master!
            if (useMaster == idMaster.idImportMaster)
            {
              ImportMaster(doc, targetDocument, currentSourcePageNumber, targetPageNumber, baseName, false);

              // if the page is pano use the next master page
              if (pano && targetPageNumber != 0)
              {
                ImportMaster(doc, targetDocument, currentSourcePageNumber, targetPageNumber + 1, baseName, false);
              }
            }
            InDesignServer.Page sourcePage = doc.Pages[currentSourcePageNumber];

            // 2. set the appliedMaster and the targetPage
            if (useMaster == idMaster.idApplyMaster)
            {
              MasterSpread masterSpreadToApply = sourcePage.AppliedMaster;
              if (masterSpreadToApply != null)
              {
                var masterName = masterSpreadToApply.Name;
                // take only the name that the document contain
                masterSpreadToApply = GetMasterFromName(targetDocument, masterName);
                ApplyMaster(targetDocument, masterSpreadToApply, targetPageNumber, keepAppliedMaster);
              }
            }
            #endregion

            #region Copy/Paste content and modify Label and position

            //AND MOVE THEM AT THE CORRECT PAGE NUMBER

            dynamic pageItems;
            if (!pano)
              pageItems = sourcePage.PageItems;
            else
              pageItems = sourcePage.Parent.PageItems;
            dynamic pageItem = null;

            // Check if there is one element at least in the PageItem list
            if (pageItems.Count == 0)
              Log.Info("The page does not contains anything to import");
            else
            {
              // group the elements to copy them all at once
              if (pageItems.Count > 1)
                pageItem = doc.Groups.Add(pageItems);
              else
                pageItem = pageItems[1];

              var copiedItem = pageItem.Duplicate(targetDocument.Pages[targetPageNumber]);

              targetDocument.Pages[targetPageNumber].Label = sourcePage.Label;

              // copy only the article is it is different than 0 
              // other wise we have the base position of the object we copy.
              if ((left.HasValue && top.HasValue))
              {
                copiedItem.Move(new[] { Convert.ToDouble(left), Convert.ToDouble(top) });
              }
              else if ((left.HasValue || top.HasValue))
              {
                var bounds = copiedItem.GeometricBounds;
                if (left.HasValue)
                {
                  copiedItem.Move(new[] { Convert.ToDouble(left), (double)bounds[0] });
                }
                else
                {
                  copiedItem.Move(new[] { (double)bounds[1], Convert.ToDouble(top) });
                }
              }

              if (!groupElement)
              {
                if (copiedItem is InDesignServer.Group)
                  copiedItem.Ungroup();
              }
            }

            #endregion

            // update counters
            currentSourcePageNumber++;
            targetPageNumber++;
          }

          #region Plugin

          if (PlugIn != null)
          {
            try
            {
              PlugIn.After_ImportExternalIndd(doc);
            }
            catch (NotImplementedException e)
            {
              Log.ErrorException("The method After_ImportExternalIndd is not implemented", e);
            }
            catch (Exception e)
            {
              Log.ErrorException("Error in plugin for the method After_ImportExternalIndd", e);
              throw;
            }
          }

          #endregion

          RollBackPreferences(doc, preferences);

          Log.Info("ImportFile : " + fileName);
        }
        finally
        {
          CloseDocument(doc);
        }
      }
      else
      {
        Log.Error(String.Format("The file {0} does not exist", fileName));
      }
    }

    /// <summary>
    /// import the master from the source document to the target document that we can have the good
    /// mapping. If you don't need the entire master change the source page number for the
    /// number of master pages that you need at the beginning of the target document. If you want
    /// to keep all the masterspread to user, and avoid to lock, it's better to create a preset
    /// before to apply a masterspread to a page. Please choose preset that we are going to be abel
    /// to create onces and then we are going to duplicate it.
    /// </summary>
    /// <param name="sourceDocument">document source we extract master</param>
    /// <param name="targetDocument">document target we apply master</param>
    /// <param name="sourcePageNumber">number page where to extract master</param>
    /// <param name="targetPageNumber">number of page or to apply master</param>
    /// <param name="targetBaseNameMaster">name of the Masterspread as it will be copy on the new document</param>
    /// <param name="keepAppliedMaster">Keep the original master</param>
    public void ImportMaster(Document sourceDocument, Document targetDocument, int sourcePageNumber, int targetPageNumber = 0, string targetBaseNameMaster = null, bool keepAppliedMaster = false)
    {
      if (targetPageNumber > targetDocument.Pages.Count)
      {
        // Permit to specify to use the targetPage == 0 to use the Document Master
        // if specify another targetpage, this page is going to be adde if not here.
        targetPageNumber = targetDocument.Pages.Count;
      }
      InDesignServer.Page sourcePage = sourceDocument.Pages[sourcePageNumber];

      var masterSpread = new ArrayList();
      GetMaster(sourcePage, masterSpread);

      // change the base name of the masterspread to the given name or to the name of the source document
      for (int x = masterSpread.Count - 1; x >= 0; x--)
      {
        MasterSpread ms = (MasterSpread)masterSpread[x];
        if (!string.IsNullOrEmpty(targetBaseNameMaster))
        {
          ms.BaseName = targetBaseNameMaster;
        }
        else
        {
          ms.BaseName = sourceDocument.Name;
        }
      }

      if (masterSpread.Count > 0)
      {
        //search if this masterspread already exist.
        MasterSpread targetSpread;
        targetSpread = GetMasterFromName(targetDocument, ((MasterSpread)masterSpread[0]).Name);
        // if already contained DO NOTHING else Duplicate masterSpread
        if (targetSpread == null)
        {
          targetSpread = ((MasterSpread)masterSpread[0]).Duplicate(idLocationOptions.idAtEnd, targetDocument);
        }
        ApplyMaster(targetDocument, targetSpread, targetPageNumber, keepAppliedMaster);
      }
    }
    /// <summary>
    /// use recursivity to get all masterSpreadfrom the masterspread
    /// </summary>
    /// <param name="item">parent item we lis the masterspread</param>
    /// <param name="masterSpreadList">list of MasterSpread we found</param>
    private void GetMaster(object item, ArrayList masterSpreadList)
    {
      if (masterSpreadList == null)
        masterSpreadList = new ArrayList();
      MasterSpread parentMaster = ((dynamic)item).AppliedMaster;
      if (parentMaster != null)
      {
        //then check if it has any other master then return
        masterSpreadList.Add(parentMaster);
        GetMaster(parentMaster, masterSpreadList);
      }
    }

    /// <summary>
    /// Find the masterspread in the document by its full name.
    /// </summary>
    /// <param name="document"></param>
    /// <param name="masterName"></param>
    /// <returns></returns>
    public MasterSpread GetMasterFromName(Document document, string masterName)
    {
      MasterSpreads masterSpreads = document.MasterSpreads;
      MasterSpread masterspread = null;
      for (int count = masterSpreads.Count, i = 1; i <= count; i++)
      {
        masterspread = masterSpreads[i];
        if (masterspread.Name.Equals(masterName))
        {
          return masterspread;
        }
      }
      return null;
    }

    /// <summary>
    /// Change the master for a specific page. Test with the link property we need.
    /// </summary>
    /// <param name="document">current document we have to import the master</param>
    /// <param name="masterName">to apply to the new document</param>
    /// <param name="pageNumber">number of pages, it's possible to progressive apply master. Default value 0 for entire document</param>
    public void ApplyMaster(Document document, string masterName, int pageNumber = 0)
    {
      MasterSpread masterToApply = null;
      if ((masterToApply = GetMasterFromName(document, masterName)) != null)
      {
        //for whole document
        if (pageNumber.Equals(0))
        {
          for (int count = document.Pages.Count, i = 1; i <= count; i++)
          {
            document.Pages[i].AppliedMaster = masterToApply;
          }
        }
        else //for only one page
        {
          document.Pages[pageNumber].AppliedMaster = masterToApply;
        }
      }
    }


    /// <summary>
    /// Change the master for a specific page. Test with the link property we need.
    /// </summary>
    /// <param name="document">current document we have to change the applied master</param>
    /// <param name="masterToApply">the master we have to apply to the document or for one page</param>
    /// <param name="pageNumber">number of pages to change masterspread</param>
    /// <param name="keepAppliedMaster">for one page don't change the entire parentmaster</param>
    public void ApplyMaster(Document document, MasterSpread masterToApply, int pageNumber = 0, bool keepAppliedMaster = false)
    {
      MasterSpread appliedMasterBefore = null;

      //for whole document
      if (masterToApply != null)
      {
        if (pageNumber.Equals(0))
        {
          for (int count = document.Pages.Count, i = 1; i <= count; i++)
          {
            appliedMasterBefore = null;
            // then check if it has any other master then change it
            if (keepAppliedMaster)
            {
              appliedMasterBefore = document.Pages[i].AppliedMaster;
            }
            document.Pages[i].AppliedMaster = masterToApply;
            MasterSpread masterSpread = masterToApply;
            // go to the last master of the chain
            while (null != masterSpread.AppliedMaster)
            {
              masterSpread = masterSpread.AppliedMaster;
            }

            // keep original applied master
            try
            {
              masterSpread.AppliedMaster = appliedMasterBefore;
            }
            catch (Exception e)
            {
              Log.InfoException(String.Format("The master {0} is already applied", appliedMasterBefore?.Name), e);
            }
          }
        }
        else
        {
          //for only the page only
          if (keepAppliedMaster)
          {
            appliedMasterBefore = document.Pages[pageNumber].AppliedMaster;
          }
          document.Pages[pageNumber].AppliedMaster = masterToApply;
          MasterSpread masterSpread = masterToApply;
          // go to the last master of the chain
          while (null != masterSpread.AppliedMaster)
          {
            masterSpread = masterSpread.AppliedMaster;
          }

          // keep original applied master needed when import back
          if (appliedMasterBefore != null)
          {
            try
            {
              masterSpread.AppliedMaster = appliedMasterBefore;
            }
            catch (Exception e)
            {
              Log.InfoException(String.Format("The master {0} is already applied", appliedMasterBefore.Name), e);
            }
          }
        }
      }
    }

    /// <summary>
    /// Import a native InDesign file inside a InDesign document
    /// </summary>
    /// <param name="targetDocument"></param>
    /// <param name="fileName"></param>
    /// <param name="pageNumber">which page the file we import, start at page 1</param>
    /// <param name="left">maybe we can lock if the size of the article is bigger than the document</param>
    /// <param name="top">if equals to -1 then take the top and left of the document setup else use both</param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <param name="label">permit to set a tag for the document imported.</param>
    /// <param name="isFolio">if numbering start a page number different than 0 we are asking if we are asking for relative to the document or relative to the numbered page.</param>
    public void ImportExternalItem(Document targetDocument, string fileName, int pageNumber = 1, double left = 0, double top = 0, double width = 0, double height = 0, string label = null, bool isFolio = false)
    {
      Log.Info(String.Format("Mounting {0}", fileName));
      var useImport = true;
      if (PlugIn != null)
      {
        try
        {
          useImport = PlugIn.Before_ImportExternalItems(ref fileName);
        }
        catch (NotImplementedException e)
        {
          Log.ErrorException("The method Before_ImportExternalItems is not implemented", e);
        }
        catch (Exception e)
        {
          Log.ErrorException("Error in plugin for the method Before_ImportExternalItems", e);
          useImport = false;
          throw;
        }
      }


      dynamic item = null;
      if (useImport)
      {
        // First, check that the page that we are specifying exist in the document
        var startPageNumber = targetDocument.DocumentPreferences.StartPageNumber;
        if (isFolio)
        {
          // the start page number is not 0, we need to change the targetPageNumber.
          // + /-
          var diff = startPageNumber - 1;
          pageNumber -= diff;
        }

        // Get the number of pages in the current Document
        var numberOfPages = targetDocument.Pages.Count;
        if (pageNumber > numberOfPages)
        {
          pageNumber = numberOfPages;
        }

        item = targetDocument.Pages[pageNumber].Place(fileName, new[] { left, top });

        if (width != 0 && height != 0)
        {
          // resize the frame of the placed item
          var frame = item[1].Parent;
          var bounds = frame.GeometricBounds;
          bounds[2] = bounds[0] + height;
          bounds[3] = bounds[1] + width;
          frame.GeometricBounds = bounds;
          frame.Fit(idFitOptions.idProportionally);

          frame.Label = label;
        }
      }
      if(PlugIn != null)
      {
        try
        {
          PlugIn.After_ImportExternalItems(item);
        }
        catch (NotImplementedException e)
        {
          Log.ErrorException("The method After_ImportExternalItems is not implemented", e);
        }
        catch (Exception e)
        {
          Log.ErrorException("Error in plugin for the method After_ImportExternalItems", e);
          throw;
        }
      }

    }

    /// <summary>
    /// Extract the requested pages of the document into a new document
    /// </summary>
    /// <param name="document"></param>
    /// <param name="targetDocument"></param>
    /// <param name="pageToExtract"></param>
    /// <param name="isFolio">the page reference we ask is a reference to the document.</param>
    public void ExtractPage(Document document, string targetDocument, int[] pageToExtract, bool isFolio = false)
    {
      //Use the save function for save as other file of just the current page
      //this is done as a service.
      document.Save(targetDocument, false, Missing.Value, true);

      var startPageNumber = document.DocumentPreferences.StartPageNumber;
      if (isFolio)
      {
        // the start page number is not 0, we need to change the targetPageNumber.
        // + /-
        var diff = startPageNumber - 1;
        for (int i = 0, ilen = pageToExtract.Length; i < ilen; i++)
        {
          pageToExtract[i] = pageToExtract[i] - diff;
        }
      }

      Array.Sort(pageToExtract);
      startPageNumber = startPageNumber + pageToExtract[0] - 1;

      //remove all page that we don.t want.
      Pages pagelist = document.Pages;
      // Need this elegant loop
      for (int x = pagelist.Count; x > 0; x--)
      {
        bool found = false;
        foreach (int y in pageToExtract)
        {
          // use this function for int to improve performances
          if (x.Equals(y))
          {
            found = true;
            break;
          }
        }
        if (!found)
        {
          pagelist[x].Delete();
        }
      }
      //don't forget to save before cloing
      document.DocumentPreferences.StartPageNumber = startPageNumber;
      CloseDocument(document, true, targetDocument);
    }

    /// <summary>
    /// Extract the styles from the referent file to the target document. This function must be called
    /// before any document objects that use the styles are imported.
    /// </summary>
    /// <param name="referentDocumentName">the Indesign referent file that contains desired styles</param>
    /// <param name="importExistingStyles">bool value to indicate whether to import the styles that already exist in the target document. If set to true, the existing styles will be overwitten by the incoming styles with the same name.</param>
    public bool ImportStyleFromReferent(string referentDocumentName, bool importExistingStyles = true)
    {
      try
      {
        Log.Info(String.Format("Importing style from {0}", referentDocumentName));
        if (!File.Exists(referentDocumentName))
        {
          Log.Error(String.Format("Document {0} does not exists", referentDocumentName));
          return false;
        }
        if (Document == null)
        {
          Log.Error("Could not import the styles as the Document is not loaded");
          return false;
        }
        IEnumerable<idImportFormat> idTypes = EnumUtil.GetValues<idImportFormat>();
        foreach (var i in idTypes)
        {
          if (importExistingStyles)
          {
            Document.ImportStyles(i, referentDocumentName, idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);
          }
          else
          {
            Document.ImportStyles(i, referentDocumentName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
          }
        }
        Document.LoadSwatches(referentDocumentName); // load the swatches of the referent document
        return true;
      }
      catch (Exception e)
      {
        Log.ErrorException(String.Format("Unable to import the style from the document {0}", referentDocumentName), e);
        return false;
      }
    }

    #endregion
  }
}
