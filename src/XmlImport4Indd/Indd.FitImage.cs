/*
 * Resizes an image frame to match its image, or scales an image to fill its frame along one axis
 * while keeping its aspect ratio.
 */
using System;

namespace XmlImport4Indd
{
    /// <summary>
    /// Class to support Indd functions
    /// </summary>
    public partial class Indd : IDisposable
    {
        /// <summary>
        /// The image's parent is taken to be its frame. Vertical and horizontal fit move only the
        /// frame's bottom or right edge to the image's edge. Any other fit option leaves both
        /// unchanged.
        /// </summary>
        private void FitImage(dynamic image, idFitSpecial fitOption)
        {
            dynamic frame = image.Parent;
            dynamic frameBounds = frame.GeometricBounds;
            dynamic imageBounds = image.GeometricBounds;
            switch (fitOption)
            {
                case idFitSpecial.idVerticalFit:
                    {
                        frameBounds[2] = imageBounds[2];
                        frame.GeometricBounds = frameBounds;
                        break;
                    }
                case idFitSpecial.idHorizontalFit:
                    {
                        frameBounds[3] = imageBounds[3];
                        frame.GeometricBounds = frameBounds;
                        break;
                    }
                case idFitSpecial.idProportionallyWidth:
                    {
                        // Example: a frame 200 wide and an image 100 wide and 50 tall give a ratio
                        // of 2. The image takes the frame's left and right edges, and its bottom
                        // moves to top + 100. The height case mirrors this on the other axis.
                        double ratio = (frameBounds[3] - frameBounds[1]) / (imageBounds[3] - imageBounds[1]);
                        imageBounds[1] = frameBounds[1];
                        imageBounds[3] = frameBounds[3];
                        imageBounds[2] = imageBounds[0] + (imageBounds[2] - imageBounds[0]) * ratio;
                        image.GeometricBounds = imageBounds;
                        break;
                    }
                case idFitSpecial.idProportionallyHeight:
                    {
                        double ratio = (frameBounds[2] - frameBounds[0]) / (imageBounds[2] - imageBounds[0]);
                        imageBounds[0] = frameBounds[0];
                        imageBounds[2] = frameBounds[2];
                        imageBounds[3] = imageBounds[1] + (imageBounds[3] - imageBounds[1]) * ratio;
                        image.GeometricBounds = imageBounds;
                        break;
                    }
            }
        }
    }
}
