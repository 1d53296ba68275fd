using System;
using System.Drawing;

using NLog;

using System.Xml;

namespace XmlImport4Indd
{
	public interface IPlugIn
	{
		/// <summary>
		/// Sets the host.
		/// </summary>
		/// <value>
		/// The host.
		/// </value>
		Object Host { set; }
		/// <summary>
		/// Called once plug-in is fully loaded.
		/// </summary>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean OnLoadPlugIn();
		/// <summary>
		/// Event triggered BEFORE opening an idml/indt/indd file.
		/// </summary>
		/// <param name="fileName">full path file name</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_LoadTemplate(ref string fileName);
		/// <summary>
		/// Event triggered AFTER opening an idml/indt/indd file.
		/// </summary>
		/// <param name="fileName">full path file name</param>
		/// <param name="document">InDesign's Document Object</param>
		void After_LoadTemplate(string fileName, Object document);
		/// <summary>
		/// Event triggered BEFORE importing an xml file.
		/// </summary>
		/// <param name="xmlFileName">The XML full path file name.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_ImportXML(ref string xmlFileName);
		/// <summary>
		/// Event triggered AFTER importing an xml file.
		/// </summary>
		/// <param name="xmlDoc">The XmlDocument.</param>
		/// <param name="document">The InDesign's Document Object.</param>
		void After_ImportXML(XmlDocument xmlDoc, Object document);
		/// <summary>
		/// Event triggered BEFORE importing a story.
		/// </summary>
		/// <param name="currentStory">The current story.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_ImportStory(Object currentStory, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered AFTER importing a story.
		/// </summary>
		/// <param name="currentStory">The current story.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		void After_ImportStory(Object currentStory, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered BEFORE importing an image.
		/// </summary>
		/// <param name="source">The image full path file name.</param>
		/// <param name="container">The InDesign's Overset Text Frame Object.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_ImportImage(ref string source, Object container, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered AFTER importing an image.
		/// </summary>
		/// <param name="container">The InDesign's Overset Text Frame Object.</param>
		/// <param name="image">The InDesign's (Rectangle | Oval | Polygon | ...) Object.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		void After_ImportImage(Object container, Object image, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered BEFORE inserting an new inline/anchored image Frame.
		/// </summary>
		/// <param name="source">The image full path file name.</param>
		/// <param name="insertionPoint">The InDesign's Insertion Point Object.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_InsertNewImage(ref string source, ref Object insertionPoint, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered AFTER inserting an new inline/anchored image Frame.
		/// </summary>
		/// <param name="insertionPoint">The InDesign's Insertion Point Object.</param>
		/// <param name="container">The InDesign's Story Object.</param>
		/// <param name="image">The InDesign's (Rectangle | Oval | Polygon | ...) Object.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		void After_InsertNewImage(ref Object insertionPoint, Object container, Object image, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered BEFORE inserting an new inline/anchored empty Text Frame.
		/// </summary>
		/// <param name="insertionPoint">The InDesign's Insertion Point Object.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_InsertNewTextFrame(ref Object insertionPoint, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered AFTER inserting an new inline/anchored empty Text Frame.
		/// </summary>
		/// <param name="insertionPoint">The InDesign's Insertion Point Object.</param>
		/// <param name="container">The InDesign's Story Object.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		void After_InsertNewTextFrame(ref Object insertionPoint, Object container, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered BEFORE inserting an MSWord special character mark.
		/// </summary>
		/// <param name="insertionPoint">The InDesign's Insertion Point Object.</param>
		/// <param name="container">The InDesign's Story Object.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_InsertCharacter(ref Object insertionPoint, Object container, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered AFTER inserting an MSWord special character mark.
		/// </summary>
		/// <param name="insertionPoint">The InDesign's Insertion Point Object.</param>
		/// <param name="container">The InDesign's Story Object.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		void After_InsertCharacter(ref Object insertionPoint, Object container, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered BEFORE inserting an MSWord table.
		/// </summary>
		/// <param name="insertionPoint">The InDesign's Insertion Point Object.</param>
		/// <param name="container">The InDesign's Overset Text Frame Object.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_InsertTable(ref Object insertionPoint, Object container, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered AFTER inserting an MSWord table.
		/// </summary>
		/// <param name="insertionPoint">The InDesign's Insertion Point Object.</param>
		/// <param name="container">The InDesign's Story Object.</param>
		/// <param name="currentXmlNode">The current XML node.</param>
		void After_InsertTable(ref Object insertionPoint, Object container, XmlNode currentXmlNode);
		/// <summary>
		/// Event triggered BEFORE importing external items as inline/anchored.
		/// </summary>
		/// <param name="fileName">The external IDML/XML file full path file name.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_ImportExternalItems(ref string fileName);
		/// <summary>
		/// Event triggered AFTER importing external items as inline/anchored.
		/// </summary>
		/// <param name="items">The internal items imported into current document.</param>
		void After_ImportExternalItems(Object items);
		/// <summary>
		/// Event triggered BEFORE reserving an image space.
		/// </summary>
		/// <param name="source">The image full path file name.</param>
		/// <param name="xmlNode">The XML node.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_ImportReserve(ref string source, XmlNode xmlNode);
		/// <summary>
		/// Event triggered AFTER importing a reserved image.
		/// </summary>
		/// <param name="container">The InDesign's Overset Text Frame Object.</param>
		/// <param name="image">The InDesign's (Rectangle | Oval | Polygon | ...) Object.</param>
		/// <param name="xmlNode">The XML node.</param>
		void After_ImportReserve(Object container, Object image, XmlNode xmlNode);
		/// <summary>
		/// Event triggered BEFORE importing an existing InDesign document.
		/// </summary>
		/// <param name="document">The InDesign Document Object.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_ImportExternalIndd(Object document);
		/// <summary>
		/// Event triggered AFTER importing an existing InDesign document.
		/// </summary>
		/// <param name="document">The InDesign Document Object.</param>
		void After_ImportExternalIndd(Object document);
		/// <summary>
		/// Event triggered BEFORE adding a document to the book.
		/// </summary>
		/// <param name="book">The InDesign's Book Object.</param>
		/// <param name="documentPath">The document full path file name.</param>
		/// <param name="tocStyle">The table of contents style.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		/// <remarks>To do not use tocstyle for one document, a new attibut must be added in the XML :
		/// <code>&lt;document path="[Book Folder]\Tuto_02.indd" NoTableOfContent="true" />&lt;/document></code>
		/// </remarks>
		Boolean Before_MountDocument_Book(Object book, ref string documentPath, ref string tocStyle);
		/// <summary>
		/// Event triggered AFTER adding a document to the book.
		/// </summary>
		/// <param name="book">The InDesign's Book Object.</param>
		void After_MountDocument_Book(Object book);
		/// <summary>
		/// Event triggered BEFORE updating book table of contents.
		/// </summary>
		/// <param name="book">The InDesign's Book Object.</param>
		/// <param name="document">The InDesign's Document Object.</param>
		/// <param name="tocStyle">The table of contents style.</param>
		/// <returns>true if process succeed, false otherwise</returns>
		Boolean Before_UpdateToc_Book(Object book, Object document, ref string tocStyle);
		/// <summary>
		/// Event triggered AFTER updating book table of contents.
		/// </summary>
		/// <param name="book">The InDesign's Book Object.</param>
		/// <param name="document">The InDesign's Document Object.</param>
		/// <param name="tocStyle">The table of contents style.</param>
		/// <param name="story">The InDesign's Toc-Story Object.</param>
		void After_UpdateToc_Book(Object book, Object document, Object tocStyle, Object story);
	}
}
