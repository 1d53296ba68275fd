/*
 * Measures the combined extent of everything on a spread and expresses its width as a number of
 * page columns. CalculateArticleSize unions the geometric bounds of the spread's page items and
 * stores the resulting width and height in the article properties. It then divides the width by
 * the column width of the document's first page to set ArticleColumn.
 */
using System;
using System.Linq;
using InDesignServer;

using System.Drawing.Drawing2D;

namespace XmlImport4Indd
{
    /// <summary>
    /// Main class to work on Indd document
    /// </summary>
    public partial class Indd : IDisposable
    {
        
        /// <summary>
        /// Make new composite article
        /// 
        /// </summary>
        /// All page items of the spread are included.
        /// 
        private void CalculateArticleSize(Spread spread)
        {
            // Resetting first means a spread with no page items ends with zero width, height and
            // columns.
            ArticleWidth = 0;
            ArticleHeight = 0;
            ArticleColumn = 0;

            double[] bounds = new double[4];
            // flag marks the first item, whose bounds seed the union; comparing against the
            // zero-filled array instead would pin the top-left corner to 0,0.
            var flag = true;

            var pageItems = spread.PageItems;
            // InDesign collections are 1-based, so the loop runs from 1 to Count inclusive.
            for (int count = pageItems.Count, i = 1; i <= count; i++)
            {
                var b = pageItems[i].GeometricBounds;
                if (flag)
                {
                    bounds[0] = b[0];
                    bounds[1] = b[1];
                    bounds[2] = b[2];
                    bounds[3] = b[3];
                    flag = false;
                }
                else
                {
                    // The union grows this way: indexes 0 and 1 (top, left) keep the smallest
                    // value, and indexes 2 and 3 (bottom, right) keep the largest.
                    if (bounds[0] > b[0])
                    {
                        bounds[0] = b[0];
                    }
                    if (bounds[1] > b[1])
                    {
                        bounds[1] = b[1];
                    }
                    if (bounds[2] < b[2])
                    {
                        bounds[2] = b[2];
                    }
                    if (bounds[3] < b[3])
                    {
                        bounds[3] = b[3];
                    }
                }
            }

            // Width is right minus left and height is bottom minus top of the union, so items
            // spanning left 20 to right 180 give a width of 160.
            ArticleWidth = bounds[3] - bounds[1];
            ArticleHeight = bounds[2] - bounds[0];

            int pageColumnCount;
            // The column grid is taken from the first page of the document, whatever pages the
            // spread holds.
            pageColumnCount = Document.Pages[1].MarginPreferences.ColumnCount;

            var margin = GetMargin(Document, 1);

            double pageInnerWidth = Document.DocumentPreferences.PageWidth - margin[3] - margin[1];
            var colWidth = pageInnerWidth / pageColumnCount;
            // The column span is the width divided by one column's share of the inner page width,
            // rounded by Convert.ToInt32 to the nearest integer with halves going to even. A page
            // width of 210, less margins of 10 and 10, over 4 columns gives 47.5, so a width of
            // 160 yields 3.37, which becomes 3.
            ArticleColumn = Convert.ToInt32(_articleWidth / colWidth);
        }
    }
}
