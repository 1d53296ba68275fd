/*
 * Builds an InDesign table at the end of a story or text container from an XML table element whose
 * tr children hold td cells. A plugin may redirect or cancel the insertion beforehand and is
 * notified afterwards. The table width comes from the element's width attribute; a percentage is
 * resolved against the usable width of the frame or column that receives the table. The grid size
 * comes from counting rows and colspans, then cells are merged for colspan and rowspan, column
 * widths are solved from per-cell widths, and each cell is filled with its paragraphs and
 * formatted. The XML rows are walked several times in the same order, so row and cell indexes must
 * line up between passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using NLog;
using InDesignServer;

namespace XmlImport4Indd
{
    public partial class Indd: IDisposable
    {
        /// <summary>
        /// containerText is passed to StoryOf to find where the table goes, and it is also the
        /// measuring container for percentage widths when it is not a Story. The method returns
        /// without a table when the plugin cancels, and deletes the new table again when the
        /// element has no tr with td children.
        /// </summary>
        private void AddTableElement(dynamic containerText, XmlNode nodeTable)
        {
            // The table is appended after the story's current last insertion point, unless the
            // plugin replaces that point.
            InsertionPoint oTxtPoint = StoryOf(containerText).InsertionPoints.LastItem();
            bool bContinue = true;
            if (this.PlugIn != null)
            {
                try
                {
                    dynamic oTmp = oTxtPoint;
                    // The insertion point goes through a dynamic local because it is passed by
                    // ref. The plugin may swap it for another point, which is cast back and used
                    // for the table. The return value decides whether the table is built at all.
                    bContinue = PlugIn.Before_InsertTable(ref oTmp, containerText, nodeTable);
                    oTxtPoint = (InsertionPoint)oTmp;
                }
                catch (NotImplementedException ex)
                { Log.ErrorException("The method Before_InsertTable is not implemented", ex); }
                catch (Exception ex)
                {
                    // A plugin that does not implement the hook is only logged and the import goes
                    // on. Any other plugin failure is logged and rethrown, so no table is created.
                    Log.ErrorException("Error in plugin for the method Before_InsertTable", ex);
                    bContinue = false;
                    throw ex;
                }
            }
            if (!bContinue) return;
            // The table is created before its size is known, so border and background formatting
            // apply right away. Rows and columns are set only after the XML has been counted.
            InDesignServer.Table oTable = oTxtPoint.Tables.Add(idLocationOptions.idUnknown);
            FormatBorder(oTable, nodeTable);
            SetBackGroundColor(oTable, nodeTable);
            String strTableW = XML.GetAttribute("width", nodeTable);
            // A missing or empty width means the full available width, so the check that follows
            // always passes.
            if (string.IsNullOrEmpty(strTableW)) strTableW = "100%";
            double iTableW = 0;
            if (!string.IsNullOrEmpty(strTableW))
            {
                if (strTableW.Contains("%"))
                {
                    // The last character is dropped on the assumption that the percent sign ends
                    // the value, e.g. "50%" becomes "50".
                    strTableW = strTableW.Substring(0, strTableW.Length - 1);
                    dynamic oContainer = null;
                    // For a story, the width is measured on the first frame holding the insertion
                    // point. When the point lies in no frame, the story's text container at index
                    // Count is used instead.
                    if (containerText is InDesignServer.Story)
                    {
                        if (oTxtPoint.ParentTextFrames.Count > 0)
                        {
                            oContainer = oTxtPoint.ParentTextFrames.FirstItem();
                        }
                        else
                        {
                            dynamic oParentStory = oTxtPoint.ParentStory.TextContainers;
                            int iStoryId = oParentStory.Count;
                            oContainer = oParentStory[iStoryId];

                        }
                    }
                    else oContainer = containerText;
                    dynamic oBounds = oContainer.GeometricBounds;
                    // GeometricBounds are [top, left, bottom, right], so index 3 minus index 1
                    // gives the container's outer width.
                    iTableW = oBounds[3] - oBounds[1];

                    int iColumnCount = oContainer.TextFramePreferences.TextColumnCount;
                    // With one column, the left and right insets (InsetSpacing indexes 1 and 3)
                    // are taken off. For example, a 500-wide frame with insets of 10 on each side
                    // leaves 480.
                    if (iColumnCount == 1)
                    {
                        iTableW = iTableW - oContainer.TextFramePreferences.InsetSpacing[1] - oContainer.TextFramePreferences.InsetSpacing[3];
                    }
                    else
                    {
                        // With several columns, each column gets an equal share of the width less
                        // the gutters. For example, 500 wide with 2 columns and a gutter of 20
                        // gives 500/2 − 20/2 = 240.
                        iTableW = iTableW / iColumnCount - ((iColumnCount - 1) * oContainer.TextFramePreferences.TextColumnGutter) / iColumnCount;
                        // Only one inset is then subtracted. The right inset is removed when the
                        // point is in the frame's last column, or has no column while the frame
                        // has some. Otherwise the left inset is removed when the point is in the
                        // first column, and a middle column keeps its full share.
                        if ((oContainer.TextColumns.Count > 0 && oTxtPoint.TextColumns.Count == 0) || oTxtPoint.TextColumns.LastItem().Index == oContainer.TextColumns.LastItem().Index)
                        {
                            iTableW = iTableW - oContainer.TextFramePreferences.InsetSpacing[3];
                        }
                        else if (oTxtPoint.TextColumns.FirstItem().Index == oContainer.TextColumns.FirstItem().Index)
                        {
                            iTableW = iTableW - oContainer.TextFramePreferences.InsetSpacing[1];
                        }
                    }
                    // The percentage is applied to the usable width, e.g. 480 at "50%" gives 240.
                    iTableW = iTableW * Convert.ToDouble(strTableW) / 100;
                }
                else
                {
                    // A value without a percent sign is used as an absolute width. A non-numeric
                    // value throws here.
                    iTableW = Convert.ToDouble(strTableW);
                }
                // A zero or negative result keeps the width InDesign gave the new table.
                if (iTableW <= 0)
                {
                    iTableW = oTable.Width;
                }
            }
            int iTableRow = 0;
            int iTableColCount = 0;
            // The grid is sized by counting tr children and taking the widest row. Each td counts
            // as its colspan, or 1 without one, so a row of td plus td colspan=3 needs 4 columns.
            foreach (XmlNode nTR in nodeTable)
            {
                if (nTR.Name.Equals("tr"))
                {
                    iTableRow += 1;
                    int col = 0;
                    foreach (XmlNode nTD in nTR)
                    {
                        if (nTD.Name.Equals("td"))
                        {
                            String strColSpan = XML.GetAttribute("colspan", nTD);
                            if (!string.IsNullOrEmpty(strColSpan))
                            {
                                col += Convert.ToInt32(strColSpan);
                            }
                            else
                            {
                                col++;
                            }
                        }
                    }
                    if (col > iTableColCount) iTableColCount = col;
                }
            }

            // With no rows or no columns, the empty table is removed and nothing else runs, not
            // even the after-hook.
            if (iTableRow == 0 || iTableColCount == 0)
            {
                oTable.Delete();
                return;
            }

            oTable.BodyRowCount = iTableRow;
            oTable.ColumnCount = iTableColCount;
            oTable.Width = iTableW;

            {
                int iRow;
                {
                    int iCol;
                    {
                        InDesignServer.Row oRow = null;
                        {
                            InDesignServer.Column oCol = null;
                            {
                                InDesignServer.Cell oMC = null;
                                // Rows and cells are addressed from index 1, as InDesign
                                // collections are.
                                iRow = 1;
                                foreach (XmlNode nTR in nodeTable.SelectNodes("./tr"))
                                {
                                    oRow = oTable.Rows[iRow];
                                    // MinimumHeight is reset to 0, so the height attribute or the
                                    // content alone decides the row height.
                                    oRow.MinimumHeight = 0;

                                    String strVAlign = XML.GetAttribute("verticaljustification", nTR);
                                    if (!string.IsNullOrEmpty(strVAlign))
                                    {
                                        oRow.VerticalJustification = this.GetVerticalJustification(strVAlign);
                                    }
                                    double dHeight = XML.GetAttributeToDouble("height", nTR);
                                    if (dHeight > 0)
                                    {
                                        oRow.Height = dHeight;
                                    }

                                    iCol = 1;
                                    foreach (XmlNode nTD in nTR.SelectNodes("./td"))
                                    {

                                        // iCol counts td elements, not grid columns. This relies
                                        // on a merged cell occupying a single index in the row's
                                        // Cells, so the next td reads the next index.
                                        oMC = (InDesignServer.Cell)oRow.Cells[iCol];

                                        int iColSpan = XML.GetAttributeToInt("colspan", nTD);
                                        if (iColSpan > 1)
                                        {
                                            // A colspan of n merges the cell with the one n−1
                                            // places to its right, e.g. colspan 3 at index 2
                                            // merges through index 4.
                                            oMC.Merge((InDesignServer.Cell)oRow.Cells[iCol + iColSpan - 1]);
                                        }
                                        int iRowSpan = XML.GetAttributeToInt("rowspan", nTD);
                                        if (iRowSpan > 1)
                                        {
                                            // For a rowspan, the cell's position in its first
                                            // column's Cells is found by comparing Ids from the
                                            // top. The cell is then merged with the cell rowspan−1
                                            // below it, and oMC becomes the merged cell for the
                                            // justification that follows.
                                            oCol = (InDesignServer.Column)oMC.Columns[1];

                                            int iRw = 1;
                                            while (!(oMC.Id == ((InDesignServer.Cell)oCol.Cells[iRw]).Id))
                                            {
                                                iRw++;
                                            }

                                            oMC = oMC.Merge((InDesignServer.Cell)oCol.Cells[iRw + iRowSpan - 1]);
                                        }

                                        strVAlign = XML.GetAttribute("verticaljustification", nTD);
                                        if (!string.IsNullOrEmpty(strVAlign))
                                        {
                                            oMC.VerticalJustification = this.GetVerticalJustification(strVAlign);
                                        }

                                        iCol += 1;
                                    }

                                    iRow += 1;
                                }

                                // calcul de la largeur des colonnes
                                System.Collections.Hashtable oTabCellWidth = new Hashtable();
                                // Widths are kept in a Hashtable keyed by 1-based column index. A
                                // double value is a settled width; a string value is read as
                                // "span:total" for a spanning cell whose own share is still
                                // unknown. iCountCol counts columns still lacking a width and is
                                // lowered both through ref by UpdateColumnWidth and by the span
                                // resolution below.
                                int iCountCol = iTableColCount;
                                {
                                    int iAutoCount = 0;
                                    {
                                        int iAutoCountOld = 0;
                                        // Passes repeat until one leaves both the unresolved count
                                        // and the entry count unchanged. The first pass always
                                        // runs, because iAutoCountOld starts at 0 and the table
                                        // has at least one column.
                                        while (iCountCol != iAutoCountOld | oTabCellWidth.Count != iAutoCount)
                                        {
                                            iAutoCount = oTabCellWidth.Count;
                                            iAutoCountOld = iCountCol;

                                            iRow = 1;
                                            foreach (XmlNode nTR in nodeTable.SelectNodes("./tr"))
                                            {
                                                iCol = 1;
                                                // Once no column is left unresolved, the remaining
                                                // rows and cells are skipped.
                                                if (iCountCol <= 0)
                                                    break;
                                                foreach (XmlNode nTD in nTR.SelectNodes("./td"))
                                                {
                                                    if (iCountCol <= 0)
                                                        break;

                                                    int iColSpan = XML.GetAttributeToInt("colspan", nTD);

                                                    // Only cells whose width comes out above 0
                                                    // contribute. Their colspan is passed along so
                                                    // spanning cells can be recorded.
                                                    double td_w = this.GetWidth(nTD, iTableW, 0);

                                                    if (td_w > 0)
                                                    {
                                                        UpdateColumnWidth(oTable, oTabCellWidth, iRow, iCol, td_w, iColSpan, ref iCountCol);
                                                    }

                                                    iCol += 1;
                                                }

                                                iRow += 1;
                                            }

                                            for (int i = 1; i <= iTableColCount; i++)
                                            {
                                                if (iCountCol <= 0)
                                                    break;

                                                // A pending span is resolved once every other column
                                                // it covers has a numeric width; its first column
                                                // gets the total minus those widths. For example,
                                                // "3:300" at column 2 with 80 and 100 in columns 3
                                                // and 4 gives column 2 a width of 120. A result of 0
                                                // or less leaves the entry pending.
                                                if (oTabCellWidth.ContainsKey(i) && oTabCellWidth[i] is string)
                                                {
                                                    string[] vw = ((string)oTabCellWidth[i]).Split(':');
                                                    double v = 0;
                                                    bool bSuccess = true;
                                                    for (int y = i + 1; y <= i + Convert.ToInt32(vw[0]) - 1; y++)
                                                    {
                                                        if (oTabCellWidth.ContainsKey(y) & oTabCellWidth[y] is double)
                                                        {
                                                            v += (double)oTabCellWidth[y];
                                                        }
                                                        else
                                                        {
                                                            bSuccess = false;
                                                            break;
                                                        }
                                                    }
                                                    if (bSuccess)
                                                    {
                                                        v = Convert.ToDouble(vw[1]) - v;
                                                        if (v > 0)
                                                        {
                                                            oTabCellWidth[i] = v;
                                                            iCountCol -= 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Spans still unresolved after the passes are dropped, so
                                        // only numeric widths remain.
                                        for (int i = 1; i <= iTableColCount; i++)
                                        {
                                            if (oTabCellWidth.ContainsKey(i) && oTabCellWidth[i] is string)
                                            {
                                                oTabCellWidth.Remove(i);
                                            }
                                        }

                                        // Widths are applied only when at least one column got a
                                        // width from the XML; otherwise InDesign's column layout
                                        // is left as it is.
                                        if (oTabCellWidth.Count > 0)
                                        {
                                            if (oTabCellWidth.Count < iTableColCount)
                                            {
                                                double v = 0;
                                                foreach (var vw in oTabCellWidth.Values)
                                                {
                                                    v += (double)vw;
                                                }
                                                // Columns without a width share the rest of the
                                                // table width equally. For example, a 600-wide table
                                                // with 4 columns and known widths of 100 and 200
                                                // gives the other two 150 each. If nothing is left,
                                                // those columns keep their current width.
                                                v = iTableW - v;
                                                v /= (iTableColCount - oTabCellWidth.Count);
                                                if (v > 0)
                                                {
                                                    for (int i = 1; i <= iTableColCount; i++)
                                                    {
                                                        if (!oTabCellWidth.ContainsKey(i))
                                                        {
                                                            oTabCellWidth.Add(i, v);
                                                        }
                                                    }
                                                }
                                            }

                                            for (int i = 1; i <= iTableColCount; i++)
                                            {
                                                if (oTabCellWidth.ContainsKey(i))
                                                {
                                                    oTable.Columns[i].Width = oTabCellWidth[i];
                                                }
                                            }
                                        }

                                        // The last pass fills the cells using the same td-position
                                        // indexing as the merge pass, so a merged cell receives
                                        // its td's content.
                                        iRow = 1;

                                        foreach (XmlNode nTR in nodeTable.SelectNodes("./tr"))
                                        {
                                            oRow = oTable.Rows[iRow];

                                            iCol = 1;
                                            foreach (XmlNode nTD in nTR.SelectNodes("./td"))
                                            {
                                                oMC = oRow.Cells[iCol];

                                                // Only p children are imported; any other child of a
                                                // td is ignored.
                                                foreach (XmlNode child in nTD.ChildNodes)
                                                {
                                                    switch (child.Name)
                                                    {
                                                        case "p":
                                                            this.AddParagraph(oMC, child);
                                                            // When XML.HasSiblingNode finds another p beside
                                                            // this one, a "\r" is written at the end of the
                                                            // cell, which InDesign treats as a paragraph break.
                                                            if (XML.HasSiblingNode(child, "p"))
                                                            {
                                                                InsertionPoint oCellPoint = (InsertionPoint)oMC.InsertionPoints.LastItem();
                                                                oCellPoint.Contents = "\r";
                                                            }
                                                            break;
                                                    }
                                                }

                                                // Anchoring, border, background and text wrap are
                                                // applied to each cell after its contents.
                                                this.SetAnchoredSettings(oMC, nTD);
                                                FormatBorder(oMC, nTD);
                                                SetBackGroundColor(oMC, nTD);
                                                SetTextWrap(oMC, nTD);

                                                iCol += 1;
                                            }

                                            iRow += 1;

                                        }

                                        if (this.PlugIn != null)
                                        {
                                            try
                                            {
                                                Object oTmp = oTxtPoint;
                                                // The after-hook runs only once the whole table is
                                                // built and filled, and it receives the same
                                                // insertion point, containerText and table element.
                                                // Failures other than NotImplementedException are
                                                // logged and rethrown.
                                                PlugIn.After_InsertTable(ref oTmp, containerText, nodeTable);
                                                oTxtPoint = (InsertionPoint)oTmp;
                                            }
                                            catch (NotImplementedException ex)
                                            { Log.ErrorException("The method After_InsertTable is not implemented", ex); }
                                            catch (Exception ex)
                                            {
                                                Log.ErrorException("Error in plugin for the method After_InsertTable", ex);
                                                throw ex;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
