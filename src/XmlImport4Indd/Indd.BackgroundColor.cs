/*
 * Applies the fill colour and tint from a node's backcolor and backcolortint attributes to a page
 * item or a table. A table gets the same values on its start and end row fills and its start and
 * end column fills; any other container gets them on its single fill. Failures are logged, not
 * thrown.
 */
using System;
using System.Xml;
using InDesignServer;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        #region custom method

        #region background color

        public void SetBackGroundColor(dynamic container, XmlNode node)
        {
            try
            {
                dynamic color = null;
                // An empty or missing backcolor leaves color null, so the container's current fill
                // colour is kept.
                var c = XML.GetAttribute("backcolor", node);
                if (!String.IsNullOrEmpty(c))
                {
                    color = GetSwatch(c);
                }

                // The tint is nullable: without the attribute, the existing tint stays untouched.
                var tint = XML.GetAttributeToDoubleNullable("backcolortint", node);

                // Tables have no single fill, so the colour goes to both the alternating row fill
                // settings and the alternating column fill settings, making the start and end
                // patterns identical.
                if (container is Table)
                {
                    if (color != null)
                    {
                        container.StartColumnFillColor = color;
                        container.EndColumnFillColor = color;
                        container.StartRowFillColor = color;
                        container.EndRowFillColor = color;
                    }
                    if (tint.HasValue)
                    {
                        container.StartColumnFillTint = tint;
                        container.EndColumnFillTint = tint;
                        container.StartRowFillTint = tint;
                        container.EndRowFillTint = tint;
                    }
                }
                else
                {
                    if (color != null)
                    {
                        container.FillColor = color;
                    }
                    if (tint.HasValue)
                    {
                        container.FillTint = tint;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a container that lacks these properties, is logged with the
                // container id and swallowed, so the import goes on.
                Log.ErrorException(String.Format("Error while setting the background color of container : {0}", container.Id.ToString()), ex);
            }
        }

        #endregion background color

        #endregion custom method
    }
}
