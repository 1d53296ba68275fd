/*
 * Reads border settings from attributes of an XML node and applies them to an InDesign object
 * through late-bound property sets. All attributes are parsed into locals first. Then one of three
 * branches picks property names that fit the object: frames, shapes and images get single stroke
 * properties and four corner options, tables get per-border properties, and cells, rows and
 * columns get per-edge properties. A missing or empty attribute leaves its property untouched. Any
 * parse or set failure stops the remaining steps and is logged with the object's Id.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using InDesignServer;
using DAJ_Library;
using NLog;


using System.Security.Principal;

namespace XmlImport4Indd
{
    /* This function sets the appearance and options of the border (only if it is possible)
     * It will try to set every attribute available in its corresponding XML node 
     */
    public partial class Indd : IDisposable
    {
        /// <summary>
        /// The container is matched by runtime type only, so an object of any other type has its
        /// attributes parsed but nothing set on it.
        /// </summary>
        public void FormatBorder(object container, XmlNode node)
        {
            try
            {
                // The corner option is only applied in the frame and shape branch, and tables and
                // cells ignore it. An unparsable value still aborts formatting for them, because
                // parsing happens here, before any branch.
                string strCorner = XML.GetAttribute("corneroption", node);
                idCornerOptions cornerOption = idCornerOptions.idNone;
                if (!string.IsNullOrEmpty(strCorner))
                {
                    // The text passes through ConvertOption and is parsed case-insensitively into
                    // idCornerOptions. A value that names no member makes Enum.Parse throw, which
                    // reaches the catch before any property has been set.
                    cornerOption = (idCornerOptions)Enum.Parse(cornerOption.GetType(), ConvertOption(strCorner), true);
                }

                // Holds one weight per side in the order top, left, bottom, right, matching how
                // the table and cell branches read indexes 0 to 3.
                double[] elementsCount = new double[4];

                string strokeWeights = XML.GetAttribute("strokeweight", node);
                if (!string.IsNullOrEmpty(strokeWeights))
                {
                    // Weights are dash-separated, and exactly four parts fill the array in order.
                    // Any other count copies the first part to all four sides: "1-2-3-4" gives 1,
                    // 2, 3, 4, while "0.5" or "2-3" gives the first value everywhere. Parsing uses
                    // the invariant culture, so a dot is the decimal separator whatever the server
                    // locale, and a non-numeric part throws into the catch.
                    string[] strokeWeight = strokeWeights.Split('-');
                    if (strokeWeight.Length == 4)
                    {
                        for (int s = 0; s < 4; s++)
                        {
                            elementsCount[s] = Convert.ToDouble(strokeWeight[s], System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        for (int s = 0; s < 4; s++)
                        {
                            elementsCount[s] = Convert.ToDouble(strokeWeight[0], System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                }

                // Get the stroke color
                object strokeColor = null;
                string colorOption = XML.GetAttribute("strokecolor", node);
                if (!string.IsNullOrEmpty(colorOption))
                {
                    // GetSwatch resolves the name to a swatch object, and only a non-null result
                    // is applied below.
                    strokeColor = GetSwatch(colorOption);
                }

                // Get the stroke tint
                double? strokeTint = XML.GetAttributeToDoubleNullable("stroketint", node);

                // Get the stroke style type
                object strokeType = null;
                string typeOption = XML.GetAttribute("stroketype", node);
                if (!string.IsNullOrEmpty(typeOption))
                {
                    // The style name goes through GetStrokeStyle, and a null result leaves
                    // StrokeType unchanged.
                    strokeType = GetStrokeStyle(typeOption);
                }

                /** Image layout and text formatting is same for different objects, the only difference is that some object 
                 * uses different names for the keywords.
                 **/
                if (container is TextFrame || container is Rectangle || container is Oval || container is Polygon || container is Image)
                {
                    // Set the corner options
                    if (!string.IsNullOrEmpty(strCorner))
                    {
                        ((dynamic)container).TopLeftCornerOption = cornerOption;
                        ((dynamic)container).TopRightCornerOption = cornerOption;
                        ((dynamic)container).BottomLeftCornerOption = cornerOption;
                        ((dynamic)container).BottomRightCornerOption = cornerOption;
                    }

                    // Set the stroke color
                    if (strokeColor != null)
                    {
                        ((dynamic)container).StrokeColor = strokeColor;
                    }

                    // Set the stroke tint
                    if (strokeTint != null)
                    {
                        ((dynamic)container).StrokeTint = strokeTint;
                    }

                    // Set the stroke style type
                    if (strokeType != null)
                    {
                        ((dynamic)container).StrokeType = strokeType;
                    }

                    // Frames and shapes take a single stroke weight, so only the first parsed
                    // value is used even when four were given.
                    if (!string.IsNullOrEmpty(strokeWeights))
                    {
                        ((dynamic)container).StrokeWeight = elementsCount[0];
                    }
                }
                else if (container is Table)
                {
                    // Set each border's stroke color
                    if (strokeColor != null)
                    {
                        ((dynamic)container).TopBorderStrokeColor = strokeColor;
                        ((dynamic)container).LeftBorderStrokeColor = strokeColor;
                        ((dynamic)container).BottomBorderStrokeColor = strokeColor;
                        ((dynamic)container).RightBorderStrokeColor = strokeColor;
                    }

                    // Set each border's stroke tint
                    if (strokeTint != null)
                    {
                        ((dynamic)container).TopBorderStrokeTint = strokeTint;
                        ((dynamic)container).LeftBorderStrokeTint = strokeTint;
                        ((dynamic)container).BottomBorderStrokeTint = strokeTint;
                        ((dynamic)container).RightBorderStrokeTint = strokeTint;
                    }

                    // Set each border's stroke type
                    if (strokeType != null)
                    {
                        ((dynamic)container).TopBorderStrokeType = strokeType;
                        ((dynamic)container).LeftBorderStrokeType = strokeType;
                        ((dynamic)container).BottomBorderStrokeType = strokeType;
                        ((dynamic)container).RightBorderStrokeType = strokeType;
                    }

                    // Set each border's stroke weight in points
                    if (!string.IsNullOrEmpty(strokeWeights))
                    {
                        ((dynamic)container).TopBorderStrokeWeight = elementsCount[0];
                        ((dynamic)container).LeftBorderStrokeWeight = elementsCount[1];
                        ((dynamic)container).BottomBorderStrokeWeight = elementsCount[2];
                        ((dynamic)container).RightBorderStrokeWeight = elementsCount[3];
                    }
                }

                else if (container is Cell || container is Row || container is Column)
                {
                    // Set each cell's stroke color
                    if (strokeColor != null)
                    {
                        ((dynamic)container).TopEdgeStrokeColor = strokeColor;
                        ((dynamic)container).LeftEdgeStrokeColor = strokeColor;
                        ((dynamic)container).BottomEdgeStrokeColor = strokeColor;
                        ((dynamic)container).RightEdgeStrokeColor = strokeColor;
                    }

                    // Set each cell's stroke tint
                    if (strokeTint != null)
                    {
                        ((dynamic)container).TopEdgeStrokeTint = strokeTint;
                        ((dynamic)container).LeftEdgeStrokeTint = strokeTint;
                        ((dynamic)container).BottomEdgeStrokeTint = strokeTint;
                        ((dynamic)container).RightEdgeStrokeTint = strokeTint;
                    }

                    // Set each cell's stroke type
                    if (strokeType != null)
                    {
                        ((dynamic)container).TopEdgeStrokeType = strokeType;
                        ((dynamic)container).LeftEdgeStrokeType = strokeType;
                        ((dynamic)container).BottomEdgeStrokeType = strokeType;
                        ((dynamic)container).RightEdgeStrokeType = strokeType;
                    }

                    // Set each cell's stroke weight in points
                    if (!string.IsNullOrEmpty(strokeWeights))
                    {
                        ((dynamic)container).TopEdgeStrokeWeight = elementsCount[0];
                        ((dynamic)container).LeftEdgeStrokeWeight = elementsCount[1];
                        ((dynamic)container).BottomEdgeStrokeWeight = elementsCount[2];
                        ((dynamic)container).RightEdgeStrokeWeight = elementsCount[3];
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is reported through a dynamic Id lookup on the container and not
                // rethrown, so the caller carries on with its next step.
                Log.ErrorException(string.Format("Could not format the border of this element : {0}", ((dynamic)container).Id.ToString()), ex);
            }
        }
    }
}
