/*
 * Copies the linked file of each graphic frame under an item into the folder path, recursing into
 * groups. It then places the copy back into the same frame with the old graphic's bounds.
 */
using System;
using System.IO;
using System.Linq;
using InDesignServer;

namespace XmlImport4Indd {
  public partial class Indd : IDisposable {
    void RelinkImage(dynamic item, string path) {
      dynamic pageItems = item.PageItems;
      int count = pageItems.Count;
      for(int j = 1; j<=count; j++) {
        dynamic pageItem = pageItems[j];
        if(((InDesignServer.idContentType)GetContentType(pageItem)).Equals(InDesignServer.idContentType.idGraphicType)) {
          if(!string.IsNullOrEmpty(path) && !Directory.Exists(path)) {
            Directory.CreateDirectory(path);
          }
          dynamic graphics = pageItem.AllGraphics;
          if(graphics.Count>0) {
            dynamic graphic = graphics[1];
            dynamic bounds = graphic.GeometricBounds;
            if(graphic.ItemLink!=null) {
              InDesignServer.Link link = graphic.ItemLink;
              string from = link.FilePath.ToString();
              string fileName = link.Name;
              string to = System.IO.Path.Combine(path, fileName);
              // Copying is skipped when source and target resolve to the same file; an existing
              // target is overwritten.
              if (Path.GetFullPath(from) != Path.GetFullPath(to))
                File.Copy(from, to, true);
              // Only the first graphic of a frame is handled. It is deleted before placing so the
              // frame holds just the copy.
              graphic.Delete();
              dynamic placedGraphic = pageItem.Place(to);
              dynamic placedItem = placedGraphic[1];
              placedItem.GeometricBounds = bounds;
            }
          }
        } else if(pageItem is InDesignServer.Group) {
          RelinkImage(pageItem, path);
        }
      }
    }
  }
}
