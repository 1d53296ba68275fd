/*
 * Resizes a container from the node's height and width attributes while keeping its magnet
 * placement. The magnet position is read before the bounds change and reapplied after them. A
 * width ending in % is taken as a share of a base width. That base runs from the insertion point
 * to the right text edge of the enclosing text frame, plus the container's current width.
 */
using DAJ_Library;
using NLog;
using System;
using System.Xml;
using System.Xml.XPath;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        private void SetDimensions(InDesignServer.InsertionPoint point, dynamic container, XmlNode node)
        {
            try
            {
                // Bounds are ordered top, left, bottom, right. Only bottom and right change, so
                // the top-left corner stays put.
                dynamic bounds = container.GeometricBounds;

                // The magnet position is captured before resizing and restored with
                // SetMagnetPosition once the new bounds are applied.
                Magnet magnet = GetMagnetPosition(container, node);
                
                string heightStr = XML.GetAttribute("height", node);
                if (!string.IsNullOrEmpty(heightStr))
                {
                    // Height is absolute: the bottom becomes the top plus the value, so a top of
                    // 40 and a height of 60 give a bottom of 100.
                    bounds[2] = Convert.ToDouble(bounds[0]) + Convert.ToDouble(heightStr);
                }
                
                string widthStr = XML.GetAttribute("width", node);
                if (!string.IsNullOrEmpty(widthStr))
                {
                    double width = 0;
                    // Is the width a percentage?
                    if (widthStr.EndsWith("%"))
                    {
                        // Get the first parent text frame, or else the last text frame of the story
                        widthStr = widthStr.TrimEnd('%');
                        InDesignServer.TextFrame textFrame = null;
                        // The first frame holding the insertion point is used. If the point lies
                        // in no frame, the story's last text container is used instead.
                        if (point.ParentTextFrames.Count > 0) textFrame = point.ParentTextFrames.FirstItem();
                        else
                        {
                            dynamic textFrames = point.ParentStory.TextContainers;
                            int count = textFrames.Count;
                            textFrame = textFrames[count];
                        }

                        // Get the frame bounds and the inset spacing
                        object[] frameBounds = (object[])textFrame.GeometricBounds;
                        InDesignServer.TextFramePreference tfPref = textFrame.TextFramePreferences;

                        object[] insets;
                        // InsetSpacing can come back as a single value or as four values. A single
                        // value is copied to all four sides, so insets[3], the right inset, is
                        // always available.
                        if (!(tfPref.InsetSpacing is object[]))
                        {
                            insets = new object[] { tfPref.InsetSpacing, tfPref.InsetSpacing, tfPref.InsetSpacing, tfPref.InsetSpacing };
                        }
                        else insets = (object[])tfPref.InsetSpacing;

                        double containerWidth = Convert.ToDouble(bounds[3]) - Convert.ToDouble(bounds[1]);

                        InDesignServer.TextColumn column = null;
                        if (tfPref.TextColumnCount == 1)
                        {
                            // For a single column, the base runs from the point's horizontal
                            // offset to the frame's right edge less its right inset, plus the
                            // container's current width. A right edge of 200, an inset of 5, an
                            // offset of 50 and a container width of 30 give 175.
                            width = Convert.ToDouble(frameBounds[3]) - Convert.ToDouble(insets[3]) - Convert.ToDouble(point.HorizontalOffset) + containerWidth;
                        }
                        else
                        {
                            // With several columns, the right edge is the last column's horizontal
                            // offset plus the fixed column width. All three branches below apply
                            // this same formula.
                            dynamic textColumns = point.TextColumns;
                            int columnCount = textFrame.TextColumns.Count;
                            column = (InDesignServer.TextColumn)textFrame.TextColumns[columnCount];
                            if (columnCount == 1)
                            {
                                width = Convert.ToDouble(column.HorizontalOffset) + Convert.ToDouble(tfPref.TextColumnFixedWidth) - Convert.ToDouble(point.HorizontalOffset) + containerWidth;
                            }
                            else if (columnCount == tfPref.TextColumnCount)
                            {
                                width = Convert.ToDouble(column.HorizontalOffset) + Convert.ToDouble(tfPref.TextColumnFixedWidth) - Convert.ToDouble(point.HorizontalOffset) + containerWidth;
                            }
                            else
                            {
                                width = Convert.ToDouble(column.HorizontalOffset) + Convert.ToDouble(tfPref.TextColumnFixedWidth) - Convert.ToDouble(point.HorizontalOffset) + containerWidth;
                            }
                        }

                        // The percentage then scales the base, so 50% of 175 gives 87.5.
                        width = width * Convert.ToDouble(widthStr) / 100;
                    }
                    else
                    {
                        // Plain widths, like heights, are parsed with the current culture's number
                        // format.
                        width = Convert.ToDouble(widthStr);
                    }
                    
                    // A zero or negative width leaves the right edge unchanged.
                    if (width > 0)
                    {
                        bounds[3] = Convert.ToDouble(bounds[1]) + width;
                    }
                }
                
                container.GeometricBounds = bounds;                
                SetMagnetPosition(container, node, magnet);
            }
            catch (Exception e)
            {
                // Errors are logged with the container id and not rethrown. An error raised after
                // the bounds are set leaves the magnet position unrestored.
                Log.ErrorException(string.Format("Error while setting the dimension of the container : {0}", container.Id.ToString()), e);
            }
        }

    }
}
