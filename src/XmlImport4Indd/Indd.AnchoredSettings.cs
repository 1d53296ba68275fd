/*
 * Applies anchored-object settings to an InDesign object, read from the anchoredsettings attribute
 * of its XML node. Options missing from the parameters fall back to fixed defaults, and any error
 * is logged with the container's Id rather than thrown.
 */
using System;
using System.Xml;
using InDesignServer;
using NLog;
namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        private void SetAnchoredSettings(dynamic container, XmlNode node)
        {
            try
            {
                var s = XML.GetAttribute("anchoredsettings", node);

                if (string.IsNullOrEmpty(s))
                    return;
                var param = GetParameters("anchoredsettings", node);
                // Defaults for absent keys are an anchored position, a top-left anchor point, text
                // frame as the horizontal reference, cap height as the vertical reference, and
                // offsets of 0.
                var anchoredPosition = idAnchorPosition.idAnchored;
                if (param.ContainsKey("anchoredposition"))
                    anchoredPosition = (idAnchorPosition)Enum.Parse(anchoredPosition.GetType(), ConvertOption((string)param["anchoredposition"]), true);
                var anchorPoint = idAnchorPoint.idTopLeftAnchor;
                if (param.ContainsKey("anchorpoint"))
                    anchorPoint = (idAnchorPoint)Enum.Parse(anchorPoint.GetType(), ConvertOption((string)param["anchorpoint"]), true);
                var horizontalReferencePoint = idAnchoredRelativeTo.idTextFrame;
                if (param.ContainsKey("horizontalreferencepoint"))
                    horizontalReferencePoint = (idAnchoredRelativeTo)Enum.Parse(horizontalReferencePoint.GetType(), ConvertOption((string)param["horizontalreferencepoint"]), true);
                var verticalReferencePoint = idVerticallyRelativeTo.idCapHeight;
                if (param.ContainsKey("verticalreferencepoint"))
                    verticalReferencePoint = (idVerticallyRelativeTo)Enum.Parse(verticalReferencePoint.GetType(), ConvertOption((string)param["verticalreferencepoint"]), true);
                var anchorXoffset = 0d;
                if (param.ContainsKey("anchorxoffset"))
                    anchorXoffset = Convert.ToDouble((string)param["anchorxoffset"]);
                var anchorYoffset = 0d;
                if (param.ContainsKey("anchoryoffset"))
                    anchorYoffset = Convert.ToDouble((string)param["anchoryoffset"]);

                // All values are parsed before any assignment, so a parse failure leaves the
                // settings unchanged. A failure among these assignments can leave them partly set.
                container.AnchoredObjectSettings.AnchoredPosition = anchoredPosition;
                container.AnchoredObjectSettings.AnchorPoint = anchorPoint;
                container.AnchoredObjectSettings.HorizontalReferencePoint = horizontalReferencePoint;
                container.AnchoredObjectSettings.VerticalReferencePoint = verticalReferencePoint;
                container.AnchoredObjectSettings.AnchorXoffset = anchorXoffset;
                container.AnchoredObjectSettings.AnchorYoffset = anchorYoffset;
            }
            catch (Exception ex)
            {Log.ErrorException(string.Format("Error while setting the Anchored of container : {0}", container.Id.ToString()), ex);
            }
        }
    }
}
