/*
 * Writes one Item element per text or image frame, descending into groups so that nested frames
 * appear directly under their page.
 */
using InDesignServer;
using DAJ_Library;
using System;
using System.Globalization;
using System.Xml;

namespace XmlImport4Indd
{
   public partial class Indd: IDisposable
   {
      void FitArticleItem(dynamic pageItem, XmlWriter writer)
      {
         string contentType;
         switch ((idContentType)GetContentType(pageItem))
         {
            case idContentType.idGraphicType:
               contentType = "Image";
               break;
            case idContentType.idTextType:
               contentType = "Text";
               break;
            // Any other content type yields no element. A group contributes only its members,
            // visited recursively, so nested groups are flattened too.
            default:
               if (pageItem is Group)
               {
                  PageItems items = pageItem.PageItems;
                  int count = items.Count;
                  for (int i = 1; i <= count; i++)
                     FitArticleItem(items[i], writer);
               }
               return;
         }
         writer.WriteStartElement("Item");
         writer.WriteAttributeString("Id", pageItem.Id.ToString());
         writer.WriteAttributeString("Kind", contentType);
         // GeometricBounds is ordered top, left, bottom, right. Invariant culture keeps '.' as the
         // decimal separator so later XPath comparisons and attribute parsing can read the
         // numbers. Example: bounds [10, 20, 110, 70] give a Width of 50 and a Height of 100.
         dynamic bounds = pageItem.GeometricBounds;
         writer.WriteAttributeString("Top", bounds[0].ToString(CultureInfo.InvariantCulture));
         writer.WriteAttributeString("Left", bounds[1].ToString(CultureInfo.InvariantCulture));
         writer.WriteAttributeString("Bottom", bounds[2].ToString(CultureInfo.InvariantCulture));
         writer.WriteAttributeString("Right", bounds[3].ToString(CultureInfo.InvariantCulture));
         writer.WriteAttributeString("Width", (bounds[3] - bounds[1]).ToString(CultureInfo.InvariantCulture));
         writer.WriteAttributeString("Height", (bounds[2] - bounds[0]).ToString(CultureInfo.InvariantCulture));
         writer.WriteEndElement();
      }

   }
}
