/*
 * Imports the child nodes of an XML node into the open document in two passes. The first pass
 * walks the XML elements under rootTag and stores a Status per element id in a hashtable.
 * Master-spread items, elements with neither page items nor a parent story, and elements whose
 * checks throw all get Status(false, false). The second pass dispatches each child node by name to
 * the image, text frame, resource, reserve or story importer. Any other name is matched to the
 * first element with that tag that is still tagged and unused, and that element is then marked
 * used so it is never filled twice.
 */
using System;
using System.Collections;
using System.Xml;
/*** INDESIGN SERVER LIB ***/
using InDesignServer;
using NLog;

namespace XmlImport4Indd
{
	public partial class Indd : IDisposable
	{
		#region Fonctions auxiliaires
		private void ImportElements(XmlNode importNode, XMLElement rootTag)
		{
         /*** INITIALISATION ***/
         Hashtable statusHash = new Hashtable();

         // XMLElements is 1-based, so both loops read index i + 1 or j + 1.
         int compteur = rootTag.XMLElements.Count;
         XMLElement xEl = null;

         /*** ON VA TAGUER TOUS LES ELEMENTS DE LA MISE EN PAGE ***/
         for (int i = 0; i < compteur; i++)
         {
            xEl = rootTag.XMLElements[i + 1];
            
            try
            {
               /*** LES ELEMENTS DES GABARITS NE DOIVENT PAS ETRE PRIS EN COMPTE ***/
               if (xEl.XMLContent is Story)
               {
                  // Items on a spread whose IDML component name contains "MasterSpread" are
                  // recorded but never filled; a story is judged by the page of its first frame.
                  if (xEl.XMLContent.TextContainers[1].ParentPage.Parent.IDMLComponentName.Contains("MasterSpread"))
                  {
                     statusHash.Add(xEl.Id, new Status(false, false));
                     continue;
                  }
               }
               else if (xEl.XMLContent is Image)
               {
                  if (xEl.XMLContent.ParentPage.Parent.IDMLComponentName.Contains("MasterSpread"))
                  {
                     statusHash.Add(xEl.Id, new Status(false, false));
                     continue;
                  }
               }

               // Elements with page items or a parent story get Status(true, false); every other
               // outcome stores Status(false, false).
               if (xEl.PageItems.Count > 0 || xEl.ParentStory != null)
               {
                  statusHash.Add(xEl.Id, new Status(true, false));
               }
               else
                  statusHash.Add(xEl.Id, new Status(false, false));
            }
            catch
            {
               // Any property read in the checks above that throws lands here, and the element is
               // recorded as Status(false, false).
               Log.Info("The bloc is not a a Text Bloc");
               statusHash.Add(xEl.Id, new Status(false, false));
            }
         }

			/*** ON IMPORTE TOUS LES ELEMENTS ***/
			XmlNodeList lstNodes = importNode.SelectNodes("*");
			int nbNodes = lstNodes.Count;
			// Child nodes are handled in document order, and each node's name picks exactly one
			// importer.
			for (int i = 0; i < nbNodes; i++)
			{
				XmlNode node = lstNodes[i];
				if (node.Name.Equals("image"))
				{
					int id = XML.GetAttributeToInt("id", node);

					// An id of 0 creates a new image from the node. Otherwise the existing item
					// with that id is filled, and an id with no item is only logged.
					if (!id.Equals(0))
					{
						dynamic item = ItemFromId(Document, id);
                  if (item != null)
                     ImportImage(item, node);
                  else
                     Log.Info(string.Format("The image {0} is not found", id));
					}
					else
					{
						AddNewImage(node);
					}
				}
            else if (node.Name.Equals("textframe"))
            {
               // A null frame from AddNewTextFrame skips text import for that node.
               TextFrame tFrame = AddNewTextFrame(node);

               if (tFrame != null)
               {
                  Story story = tFrame.ParentStory;
                  ImportTextDatas(story, node);
               }
            }
            else if (node.Name.Equals("resource"))
            {
               // Resource nodes without a source attribute are ignored; page, left and top may
               // each be null.
               string source = XML.GetAttribute("source", node);
               if (!string.IsNullOrEmpty(source))
               {
                  int? page = XML.GetAttributeToIntNullable("page", node);
                  double? left = XML.GetAttributeToDoubleNullable("left", node);
                  double? top = XML.GetAttributeToDoubleNullable("top", node);

                  /*** IMPORTE DES IMAGES ***/
                  ImportExternalItems(source, page, left, top);
               }
            }
            else if (node.Name.Equals("reserve"))
            {
               ImportReserve(node);
            }
            else if (node.Name.Equals("bloc"))
            {
               /*** IMPORT DES TEXTES ***/
               int storyId = XML.GetAttributeToInt("id", node);
               // Bloc ids of 0 or less are ignored, and a positive id that matches no story is
               // only logged.
               if (storyId > 0)
               {
                  Story story = StoryFromId(Document, storyId);

                  if (story != null)
                     ImportTextDatas(story, node, null);
                  else
                     Log.Info(string.Format("The Story {0} could not be found", storyId));
               }
            }
            else
            {
               /*** PLACE LE RESTE ***/

               /*** DETERMINE LA CLASSE DU XMLELEMENT ***/
               XMLTag xTag = null;
               // Stops at the first element whose tag name equals the node name and that is tagged
               // and not yet used. With two "title" nodes and two title-tagged frames, the first
               // node fills the first frame and the second node fills the second.
               for (int j = 0; j < compteur; j++)
               {
                  xEl = rootTag.XMLElements[j + 1];

                  xTag = xEl.MarkupTag;
                  if (string.Equals(node.Name, xTag.Name) && ((Status)statusHash[xEl.Id]).Tagged && !((Status)statusHash[xEl.Id]).Used)
                     break;
               }

               // The test is repeated because the loop can end without a match, leaving xEl and
               // xTag on the last element. xTag stays null only when rootTag has no elements.
               if (xTag != null && string.Equals(node.Name, xTag.Name) && ((Status)statusHash[xEl.Id]).Tagged && !((Status)statusHash[xEl.Id]).Used)
               {
                  (statusHash[xEl.Id] as Status).Used = true;

                  /*** IMPORTE LE TEXTE ***/
                  Story story = null;
                  // Only elements without page items are tried as text. ParentStory is read inside
                  // a try because that read can throw.
                  if (xEl.PageItems.Count == 0)
                  {
                     try
                     {
                        story = xEl.ParentStory;
                     }
                     catch
                     {
                        Log.Info("The bloc is not a Story");
                     }
                  }

                  if (story != null)
                     ImportTextDatas(story, node, xEl);
                  else
                  {
                     /*** IMPORTE LES IMAGES ***/
                     PageItems pageItems = xEl.PageItems;
                     // When no story was found, the element's first page item receives the image.
                     object obj = pageItems.FirstItem();
                     ImportImage(obj, node);
                  }
               }
            }
			}
		}

      /// <summary>
      /// Linear scan of the 1-based stories collection; returns null when no story has that id.
      /// </summary>
      public static Story StoryFromId(Document document, int storyId)
      {
         Story story = null;
         Stories stories = document.Stories;
         for (int i = 0, cnt = stories.Count; i < cnt; i++)
         {
            story = stories[i + 1];
            if (story.Id.Equals(storyId))
               return story;
         }
         return null;
      }
		#endregion

	}
}
