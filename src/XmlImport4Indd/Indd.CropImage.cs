/*
 * Repositions an image inside its frame so that the crop rectangle from the node's crop attribute
 * fills the frame width and is centred in the frame. The crop values go through ConvertUnit with
 * the image's actual resolution. They are then scaled, together with the image size, by frame
 * width over crop width, and the scaled image bounds are written back. Errors are logged.
 */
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
                // crop holds x;y;width;height. Fewer than four values makes an index access throw,
                // which the catch logs.
                string[] crop = XML.GetAttributes("crop", node, ';');
                if (crop.Length == 0) return;
                var containerBounds = container.GeometricBounds;
                var imageBounds = image.GeometricBounds;
                // ActualPpi gives the horizontal and then the vertical resolution, used for the
                // x/width values and the y/height values respectively.
                Object[] actualPpi = image.ActualPpi;
                double ppiX = (double)actualPpi[0];
                double cropX = Convert.ToDouble(ConvertUnit(crop[0], 0, 0, 0, ppiX));
                double ppiY = (double)actualPpi[1];
                double cropY = Convert.ToDouble(ConvertUnit(crop[1], 0, 0, 0, ppiY));
                double containerWidth = (double)(containerBounds[3] - containerBounds[1]);
                double containerHeight = (double)(containerBounds[2] - containerBounds[0]);
                double imageWidth = (double)(imageBounds[3] - imageBounds[1]);
                double imageHeight = (double)(imageBounds[2] - imageBounds[0]);
                double cropWidth = Convert.ToDouble(ConvertUnit(crop[2], 0, 0, 0, ppiX));
                double cropHeight = Convert.ToDouble(ConvertUnit(crop[3], 0, 0, 0, ppiY));
                // A zero crop width would make the ratio infinite, and a zero-sized crop selects
                // nothing, so the image is left as it is.
                if (cropWidth == 0 || cropHeight == 0)
                {
                    return;
                }
                // A single ratio, frame width over crop width, scales the image and the crop
                // alike. The aspect ratio is therefore preserved, and the crop exactly fills the
                // frame width.
                double ratio = containerWidth / cropWidth;
                imageHeight = imageHeight * ratio;
                imageWidth = imageWidth * ratio;
                cropX = cropX * ratio;
                cropY = cropY * ratio;
                cropWidth = cropWidth * ratio;
                cropHeight = cropHeight * ratio;
                double centerX = cropX + cropWidth / 2;
                double centerY = cropY + cropHeight / 2;
                double centerContainerX = (double)(containerBounds[1] + containerWidth / 2);
                double centerContainerY = (double)(containerBounds[0] + containerHeight / 2);
                // The offset moves the crop centre onto the frame centre. With frame bounds
                // 0,0,100,200 and crop 20,10,100,50, the ratio is 2 and the scaled crop centre is
                // 140,70. The frame centre is 100,50, so the image top-left lands at -40,-20 and
                // the crop's top-left at 0,0.
                double deltaX = centerContainerX - centerX;
                double deltaY = centerContainerY - centerY;
                imageBounds[0] = deltaY;
                imageBounds[1] = deltaX;
                imageBounds[2] = deltaY + imageHeight;
                imageBounds[3] = deltaX + imageWidth;
                // Assigning the array back is what applies the new bounds to the image.
                image.GeometricBounds = imageBounds;
            }
            catch (Exception ex)
            {
                Log.ErrorException("Error while croping the image", ex);
            }
        }
    }
}
