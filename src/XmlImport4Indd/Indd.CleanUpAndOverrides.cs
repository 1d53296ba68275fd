/*
 * Walks documents, pages and nested page items recursively, reads the markup tag name of a tagged
 * item, and chains page overrides from spread down to page. The RemoveEmptyElements overloads
 * visit children from the last index to the first. OverrideSpread stops at the first page whose
 * override reports failure.
 */
using System;
using System.Linq;
using NLog;
using InDesignServer;
using XmlImport4Indd;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        public void RemoveEmptyElements(dynamic item)
        {
            try
            {
                // Count is read once before the loop. When an item's PageItems cannot be read, the
                // exception goes to the catch below, which logs it and ends that branch of the
                // recursion.
                int nbrOfPageItems = item.PageItems.Count;
                var pageItems = item.PageItems;
                // Visiting from the highest index down keeps the lower indexes valid if a child is
                // removed along the way.
                for (var i = nbrOfPageItems; i > 0; i--)
                {
                    var currentPageItem = pageItems[i];
                    RemoveEmptyElements(currentPageItem);
                }
            }
            catch (Exception e)
            {
                Log.ErrorException(string.Concat("Could not remove the current item, it's not managed by now: ", item.ToString()), e);
            }

        }

        public void RemoveEmptyElements(InDesignServer.Document doc)
        {
            var pages = doc.Pages;
            var nbrOfPages = pages.Count;
            for (var i = nbrOfPages; i > 0; i--)
            {
                var currentPage = pages[i];
                // A Page is not a Document, so this call binds to the dynamic overload and
                // recurses into the page's items.
                RemoveEmptyElements(currentPage);
            }
        }

        public string MarkupTagName(dynamic item)
        {
            var elem = item.AssociatedXMLElement;
            if (elem != null)
            {
                var markupTag = elem.MarkupTag;
                if (markupTag != null)
                {
                    // An XMLTag yields its Name, and any other non-null tag value is returned as
                    // it is. Null comes back when the item has no associated element or no tag.
                    if (markupTag is InDesignServer.XMLTag)
                    {
                        return markupTag.Name;
                    }
                    return markupTag;
                }
            }
            return null;
        }

        public bool OverrideSpread(InDesignServer.Spread spread)
        {
            var overridden = true;
            var pages = spread.Pages;
            var nbrOfPages = pages.Count;
            // Pages are overridden in order, and the loop stops at the first false. A spread with
            // no pages returns true.
            for (var i = 1; i <= nbrOfPages; i++)
            {
                overridden = OverridePage(pages[i]);
                if (!overridden) break;
            }
            return overridden;
        }

        public bool OverridePage(InDesignServer.Page page)
        {
            // The page is passed as both arguments of OverridePageItems.
            return OverridePageItems(page, page);
        }
    }
}
