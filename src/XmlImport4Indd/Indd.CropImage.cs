using System;
using Microsoft.Win32;
using System.Xml;
using System.Xml.XPath;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        private void CropImage(dynamic container, dynamic image, XmlNode node)
        {
            try
            {
                string[] a = XML.GetAttributes("crop", node, ';');
                if (a.Length == 0) return;
                var containerBounds = container.GeometricBounds;
                var imageBounds = image.GeometricBounds;
                Object[] actualPpi = image.ActualPpi;
                double x = (double)actualPpi[0];
                double X = Convert.ToDouble(ConvertUnit(a[0], 0, 0, 0, x));
                double y = (double)actualPpi[1];
                double Y = Convert.ToDouble(ConvertUnit(a[1], 0, 0, 0, y));
                double h = (double)(containerBounds[3] - containerBounds[1]);
                double w = (double)(containerBounds[2] - containerBounds[0]);
                double ah = (double)(imageBounds[3] - imageBounds[1]);
                double aw = (double)(imageBounds[2] - imageBounds[0]);
                double W = Convert.ToDouble(ConvertUnit(a[2], 0, 0, 0, x));
                double H = Convert.ToDouble(ConvertUnit(a[3], 0, 0, 0, y));
                if (W == 0 || H == 0)
                {
                    return;
                }
                double rapX = h / W;
                double rapY = w / H;
                double rap = 0;
                rap = rapX;
                aw = aw * rap;
                ah = ah * rap;
                X = X * rap;
                Y = Y * rap;
                W = W * rap;
                H = H * rap;
                double centerX = X + W / 2;
                double centerY = Y + H / 2;
                double centerContainerX = (double)(containerBounds[1] + h / 2);
                double centerContainerY = (double)(containerBounds[0] + w / 2);
                double deltaX = centerContainerX - centerX;
                double deltaY = centerContainerY - centerY;
                imageBounds[0] = deltaY;
                imageBounds[1] = deltaX;
                imageBounds[2] = deltaY + aw;
                imageBounds[3] = deltaX + ah;
                image.GeometricBounds = imageBounds;
            }
            catch (Exception ex)
            {
                Log.ErrorException("Error while croping the image", ex);
            }
        }
    }
}
