/*
 * Static helpers read one attribute from an XmlNode and convert it. Each helper picks its own
 * fallback when the attribute is absent: an empty string, null, an empty array, zero or false.
 * Doubles are parsed with the invariant culture, so a "." decimal point works under any machine
 * locale. Ints use Convert.ToInt32, which throws on bad text. A recursive search walks forward
 * through NextSibling.
 */
using System;
using System.Globalization;
using System.Xml;

namespace XmlImport4Indd
{
    public static class XML
    {
        public static string GetAttribute(string attributeName, XmlNode node)
        {
            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute == null)
                return string.Empty;
            else
                return attribute.Value;
        }

        /// <summary>
        /// Splits on ';' and returns null, not an empty array, when the attribute is missing, so
        /// callers must check for null; "a;b;" yields three items, the last one empty.
        /// </summary>
        public static string[] GetAttributes(string attributeName, XmlNode node)
        {
            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute == null)
                return null;
            else
                return attribute.Value.Split(';');
        }

        /// <summary>
        /// Unlike the semicolon overload, a missing attribute gives an empty array, so callers can
        /// iterate without a null check.
        /// </summary>
        public static string[] GetAttributes(string attributeName, XmlNode node, char separator)
        {
            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute == null)
                return new string[0];
            return attribute.Value.Split(separator);
        }

        /// <summary>
        /// A missing attribute and an explicit "0" both return 0; the nullable variant tells them
        /// apart.
        /// </summary>
        public static int GetAttributeToInt(string attributeName, XmlNode node)
        {
            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute == null)
                return 0;
            else
                return Convert.ToInt32(attribute.Value);
        }

        public static Nullable<int> GetAttributeToIntNullable(string attributeName, XmlNode node)
        {
            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute == null)
                return null;
            else
                return Convert.ToInt32(attribute.Value);
        }

        public static double GetAttributeToDouble(string attributeName, System.Xml.XmlNode node)
        {
            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute == null)
                return 0;
            else
                return Convert.ToDouble(attribute.Value, CultureInfo.InvariantCulture);
        }

        public static bool GetAttributeToBool(string attributeName, System.Xml.XmlNode node)
        {
            bool returnValue = false;
            XmlAttribute attribute = node.Attributes[attributeName];
            // Unparseable text such as "1" or "yes" leaves returnValue false instead of throwing.
            if (attribute == null)
                return false;
            else
                bool.TryParse(attribute.Value, out returnValue);
            return returnValue;
        }

        public static Nullable<double> GetAttributeToDoubleNullable(string attributeName, System.Xml.XmlNode node)
        {
            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute == null)
                return null;
            else
                return Convert.ToDouble(attribute.Value, CultureInfo.InvariantCulture);
        }

        public static bool HasSiblingNode(System.Xml.XmlNode startNode, string nodeName)
        {
            XmlNode node;
            if (startNode.NextSibling == null)
                return false;
            else
                node = startNode.NextSibling;
            // The name comparison is ordinal and case-sensitive; recursion checks every later
            // sibling, so call depth grows with the sibling count.
            if (string.Equals(node.Name, nodeName))
                return true;
            else
                return HasSiblingNode(node, nodeName);
        }
    }
}
