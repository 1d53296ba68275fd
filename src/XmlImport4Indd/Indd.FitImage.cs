using System;

namespace XmlImport4Indd
{
    /// <summary>
    /// Class to support Indd functions
    /// </summary>
    public partial class Indd : IDisposable
    {
        private void FitImage(dynamic image, idFitSpecial fitOption)
        {
            dynamic frame = image.Parent;
            dynamic frameBounds = frame.GeometricBounds;
            dynamic pathPoints = image.GeometricBounds;
            switch (fitOption)
            {
                case idFitSpecial.idVerticalFit:
                    {
                        frameBounds[2] = pathPoints[2];
                        frame.GeometricBounds = frameBounds;
                        break;
                    }
                case idFitSpecial.idHorizontalFit:
                    {
                        frameBounds[3] = pathPoints[3];
                        frame.GeometricBounds = frameBounds;
                        break;
                    }
                case idFitSpecial.idProportionallyWidth:
                    {
                        double ratio = (frameBounds[3] - frameBounds[1]) / (pathPoints[3] - pathPoints[1]);
                        pathPoints[1] = frameBounds[1];
                        pathPoints[3] = frameBounds[3];
                        pathPoints[2] = pathPoints[0] + (pathPoints[2] - pathPoints[0]) * ratio;
                        image.GeometricBounds = pathPoints;
                        break;
                    }
                case idFitSpecial.idProportionallyHeight:
                    {
                        double ratio = (frameBounds[2] - frameBounds[0]) / (pathPoints[2] - pathPoints[0]);
                        pathPoints[0] = frameBounds[0];
                        pathPoints[2] = frameBounds[2];
                        pathPoints[3] = pathPoints[1] + (pathPoints[3] - pathPoints[1]) * ratio;
                        image.GeometricBounds = pathPoints;
                        break;
                    }
            }
        }
    }
}
