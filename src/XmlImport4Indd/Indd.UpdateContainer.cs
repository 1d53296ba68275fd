using System;
using System.Collections;
using DAJ_Library;
using InDesignServer;
using NLog;
using System.Xml;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        /// <summary>
        /// Returns the swatch with the given name
        /// </summary>
        /// <returns>A Swatch Object should be returned. However the type is IdSwatchColor, which is totally incompatible with Swatch, so Object is used </returns>
        public object GetSwatch(string swatchName)
        {
            // If swatchName is null or empty -> then swatch 1 (black) is returned :
            if (string.IsNullOrEmpty(swatchName)) return Document.Swatches[1];

            for (int count = Document.Swatches.Count, counter = 1; counter <= count; counter++)
            {
                // Parcours des couleurs pour  comparaison avec le Swatch string, if true then swatch i is set and returned :
                dynamic Swatch = Document.Swatches[counter];
                string Name = Swatch.Name;
                if (string.Equals(Name, swatchName))
                {
                    return Swatch;
                }
            }
            // if no match, by default, return black swatch :
            return Document.Swatches[1];
        }

        /// <summary>
        /// returns StrokeStyle Object
        /// </summary>
        /// <param name="strokeStyleName"></param>
        /// <returns> The StrokeStyle with the given name, or the first StrokeStyle of the document if none matches </returns>
        public object GetStrokeStyle(string strokeStyleName)
        {
            if (string.IsNullOrEmpty(strokeStyleName))  return Document.StrokeStyles[1];

            // InDesign object :
            for (int count = Document.StrokeStyles.Count, counter = 1; counter <= count; counter++)
            {
                object strokeStyle = Document.StrokeStyles[counter];
                string Name = null;
                if (strokeStyle is StrokeStyle) {
                    Name = (strokeStyle as StrokeStyle).Name;
                } else  {Name = string.Empty;}
                if (string.Equals(Name, strokeStyleName))
                {   
                    return strokeStyle;
                }
            }
            return Document.StrokeStyles[1];
        }

        
        private Hashtable GetParameters(string attributeName, XmlNode node)
        {
            var parameters = new Hashtable();
            var value = XML.GetAttribute(attributeName, node);
            if (string.IsNullOrEmpty(value)) return parameters;

            // Value is "Key:Field;Key:Field" :
            var Fields = value.Split(';');
            foreach (var Field in Fields)
            {
                var pts = Field.Split(':');
                if (pts.Length == 2)
                {
                    if (!parameters.ContainsKey(pts[0].Trim()))  parameters.Add(pts[0].Trim(), pts[1].Trim());
                }
            }
            return parameters;
        }

        private void UpdateContainer(dynamic container, XmlNode xmlNode, InsertionPoint point = null)
        {
            SetShape(container, xmlNode);
            SetAnchoredSettings(container, xmlNode);
            FormatBorder(container, xmlNode);
            SetBackGroundColor(container, xmlNode);
            SetDimensions(point, container, xmlNode);
            SetPosition(point, container, xmlNode);
            SetTextWrap(container, xmlNode);
        }

        private void SetShape(dynamic container, XmlNode xmlNode)
        {
            try
            {
                var AttributeValue = XML.GetAttribute("shape", xmlNode);
                switch (AttributeValue)
                {
                    case "oval":
                        container.ConvertShape(idConvertShapeOptions.idConvertToOval);
                        break;
                    case "polygon":
                        container.ConvertShape(idConvertShapeOptions.idConvertToPolygon);
                        break;
                    case "rectangle":
                        container.ConvertShape(idConvertShapeOptions.idConvertToRectangle);
                        break;
                }

            }
            catch (Exception e)
            {
                Log.ErrorException(string.Format("Error while setting the shape of container : {0}", container.Id.ToString()), e);
            }
        }
    }
}
