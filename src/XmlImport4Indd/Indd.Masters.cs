/*
 * Handles master pages and article size. Items inherited from a master can be overridden onto a
 * target page, and a master spread can be found by name and applied to one page or to all pages.
 * The article width, height and column count are cached in backing fields. Each is computed on
 * demand from the first spread while its value is zero, and ResetArticleSize clears them so the
 * next read recalculates.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using System.Collections.Concurrent;

using NLog;



using InDesignServer;

namespace XmlImport4Indd {
    public partial class Indd : IDisposable {

        private bool OverridePageItems(InDesignServer.Page pageFrom, InDesignServer.Page pageTo) {

            dynamic pageItems = null;
            dynamic pageItem;

            try {
                // If MasterPageItems cannot be read or is null, there is nothing to override and
                // the call reports success.
                try {
                    pageItems = pageFrom.MasterPageItems;
                } catch {
                    Log.Info("No more Overriding");
                    return true;
                }

                if (pageItems == null) {
                    return true;
                }

                int count = pageItems.Count;
                bool success = true;

                for (int i = 1; i <= count; i++) {
                    pageItem = pageItems[i];
                    // The &= tries every item but makes the result false if any single override
                    // fails.
                    success &= OverrideItem(pageFrom, pageTo, pageItem);
                }

                return success;
            } catch {
                Log.Info("Catch while overriding");
            }

            return false;
        }

        public bool OverrideItem(InDesignServer.Page pageFrom, InDesignServer.Page pageTo, dynamic item) {
            bool result = true;

            // The override is attempted only when the item's master name equals pageFrom's applied
            // master. Otherwise the page at pageFrom.Index + 1 in that master's pages is tried
            // recursively.
            if (GetMasterNameOfItem(item).Equals(pageFrom.AppliedMaster.Name)) {
                try {
                    item.Override(pageTo);
                } catch {
                    Log.Info("Error while overriding");
                    result = false;
                }
            } else {
                InDesignServer.Page nextPageFrom = pageFrom.AppliedMaster.Pages[pageFrom.Index + 1];
                result = OverrideItem(nextPageFrom, pageTo, item);
            }

            return result;
        }

        /// <summary>
        /// pageNumber 0 means all pages; any other value is used as a 1-based page index. An empty
        /// name or an unknown master changes nothing.
        /// </summary>
        public void ApplyMaster(Document document, string masterName, int pageNumber = 0) {
            MasterSpread master = null;

            if (!string.IsNullOrEmpty(masterName)) {
                master = GetMasterFromName(document, masterName);

                if (master != null) {
                    if (pageNumber.Equals(0)) {
                        int count = document.Pages.Count;
                        for (int i = 1; i <= count; i++) {
                            document.Pages[i].AppliedMaster = master;
                        }
                    } else {
                        document.Pages[pageNumber].AppliedMaster = master;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first master spread whose Name matches exactly, or null when none does.
        /// </summary>
        public InDesignServer.MasterSpread GetMasterFromName(Document document, string masterName) {
            MasterSpreads masters = document.MasterSpreads;
            MasterSpread master = null;

            int numMasters = masters.Count, i;
            for (i = 1; i <= numMasters; i++) {
                master = masters[i];
                if (master.Name.Equals(masterName)) {
                    return master;
                }
            }

            return null;
        }

        public void ResetArticleSize() {
            ArticleWidth = 0d;
            ArticleHeight = 0d;
            ArticleColumn = 0;
        }

        public double ArticleWidth {
            get {
                // Zero marks the value as not yet computed, so a spread that truly measures zero
                // is recalculated on every read.
                if (_articleWidth == 0d && Document != null) {
                    CalculateArticleSize(Document.Spreads[1]);
                }

                return _articleWidth;
            }
            private set {
                _articleWidth = value;
            }
        }

        public double ArticleHeight {
            get {
                if (_articleHeight == 0d && Document != null) {
                    CalculateArticleSize(Document.Spreads[1]);
                }

                return _articleHeight;
            }
            private set {
                _articleHeight = value;
            }
        }

        public int ArticleColumn {
            get {
                if (_articleColumn == 0 && Document != null) {
                    CalculateArticleSize(Document.Spreads[1]);
                }

                return _articleColumn;
            }
            private set {
                _articleColumn = value;
            }
        }
    }
}
