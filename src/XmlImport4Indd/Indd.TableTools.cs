/*
 * Helpers for building tables and frames from XML. They track column widths across spanned cells,
 * read absolute or percentage widths, map alignment names to InDesign enum values, and do small
 * string conversions.
 */
using System;
using System.Collections;
using System.Xml;
using DAJ_Library;
using InDesignServer;
using NLog;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        /// <summary>
        /// colWidth maps each column key either to a double (a known width) or to a string
        /// "span:width" that holds a spanned cell's total until single cells resolve it.
        /// columnToCalculate drops by one each time a column receives a width. Returns 1 for single
        /// cells and the span otherwise.
        /// </summary>
        private int UpdateColumnWidth(Table table, Hashtable colWidth, int indexRow, int indexColumn,
                                      double width, int colSpan, ref int columnToCalculate)
        {
            // The key is the number before the colon in the cell's name.
            int key = Convert.ToInt32(table.Rows[indexRow].Cells[indexColumn].Name.Split(':')[0]);
            if (colSpan > 1)
            {
                if (!colWidth.ContainsKey(key))
                {
                    // A spanned cell on an unseen column only records its span and total for later
                    // splitting.
                    colWidth.Add(key, colSpan + ":" + width);
                }
                else
                {
                    // When the column already has a width, the stored width minus width is passed
                    // to the next column with the span reduced by one. A pending string entry is
                    // left as it is.
                    if (colWidth[key] is double)
                    {
                        width = (double) colWidth[key] - width;
                        UpdateColumnWidth(table, colWidth, indexRow, indexColumn + 1, width, colSpan-1, ref columnToCalculate);
                    }
                }
            }
            else
            {
                colSpan = 1; 
                if (!colWidth.ContainsKey(key))
                {
                    colWidth.Add(key, width);
                    columnToCalculate = columnToCalculate - colSpan;
                }
                else if (colWidth[key] is string)
                {
                    // A single cell resolves a pending span. For example, "2:100" followed by a
                    // cell of width 40 sets the column to 40 and passes the remaining 60 to the
                    // next column as a single cell. A column already holding a double keeps its
                    // first width.
                    string[] split = ((string) colWidth[key]).Split(':');
                    colWidth[key] = width;
                    columnToCalculate = columnToCalculate - colSpan;
                    width = Convert.ToDouble(split[1]) - width;

                    if (width > 0)
                    {
                        UpdateColumnWidth(table, colWidth, indexRow, indexColumn + 1, width, Convert.ToInt32(split[0])-1,
                                          ref columnToCalculate);
                    }
                }    
            }
            return colSpan;
        }

        private double GetWidth(XmlNode node, double parentWidth, double defaultWidth = 0)
        {
            string widthStr = XML.GetAttribute("width", node);
            double res;
            if (!string.IsNullOrEmpty(widthStr))
            {
                // value in pourcent
                // ex. width="50%"
                if (widthStr.EndsWith("%"))
                {
                    widthStr = widthStr.Substring(0, widthStr.Length - 1);
                    // Percentages are taken of parentWidth, so "50%" with a parent of 300 gives
                    // 150. Without the attribute, defaultWidth is returned.
                    return parentWidth*Convert.ToDouble(widthStr)/100;
                }
                // value in number
                // ex. width="80"
                res = Convert.ToDouble(widthStr);
            }
            else
            {
                res = defaultWidth;
            }
            return res;
        }

        private idVerticalJustification GetVerticalJustification(string verticalJustification)
        {
            switch (verticalJustification)
            {
                case "topalign":
                    return idVerticalJustification.idTopAlign;
                case "bottomalign":
                    return idVerticalJustification.idBottomAlign;
                case "centeralign":
                    return idVerticalJustification.idCenterAlign;
                case "justifyalign":
                    return idVerticalJustification.idJustifyAlign;
                default:
                    // Unknown or null names fall back to top alignment.
                    return idVerticalJustification.idTopAlign;
            }
        }

        private idVerticalAlignment GetVerticalAlignment(string verticalAlignment)
        {
            switch (verticalAlignment)
            {
                case "topalign":
                    return idVerticalAlignment.idTopAlign;
                case "bottomalign":
                    return idVerticalAlignment.idBottomAlign;
                case "centeralign":
                    return idVerticalAlignment.idCenterAlign;
                // "justifyalign" has no case here and falls back to top alignment.
                default:
                    return idVerticalAlignment.idTopAlign;
            }
        }

        private idHorizontalAlignment GetHorizontalAlignment(string horizontalAlignment)
        {
            switch (horizontalAlignment)
            {
                case "textalign":
                    return idHorizontalAlignment.idTextAlign;
                case "leftalign":
                    return idHorizontalAlignment.idLeftAlign;
                case "rightalign":
                    return idHorizontalAlignment.idRightAlign;
                case "centeralign":
                    return idHorizontalAlignment.idCenterAlign;
                // Unknown names fall back to text alignment.
                default:
                    return idHorizontalAlignment.idTextAlign;
            }
        }

        #region Tools

        private string FormatNodeValue(string value)
        {
            // Only CRLF pairs become "<000A>". Lone line feeds stay, and every tab is removed.
            value = value.Replace("\r\n", "<000A>");
            value = value.Replace("\t", string.Empty);
            return value;
        }

        private string ConvertOption(string option)
        {
            // Null and empty options come back unchanged. "Left" becomes "idLeft", while "idLeft"
            // stays as it is.
            if (option != null)
            {
                if (!String.IsNullOrEmpty(option))
                {
                    if (!option.StartsWith("id"))
                    {
                        option = "id" + option;
                    }
                }
            }
            return option;
        }

        /// <summary>
        /// The story that text written into a container goes to: a text frame's story, or the container itself
        /// </summary>
        private static dynamic StoryOf(object containerText)
        {
            // Anything that is not a TextFrame at run time, including null, is returned unchanged.
            return containerText is InDesignServer.TextFrame ? ((dynamic)containerText).ParentStory : containerText;
        }

        #endregion
    }
}
