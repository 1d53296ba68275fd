using System;
using System.Xml.Schema;

namespace XmlImport4Indd
{
    public partial class Indd: IDisposable
    {
        #region FitTextFrameVertically
        private void FitTextFrameVertically(InDesignServer.TextFrame textFrame, Magnet magnet = null)
        {
            // Fit Text Frame Height to Text

            dynamic Frame = textFrame.GeometricBounds;
            double VerRef = Document.DocumentPreferences.PageHeight - textFrame.ParentPage.MarginPreferences.Bottom;
            dynamic newFrame = Frame.Clone(); // Work on a copy and give it to textFrame later.

            double moveBy = 0;
            double step;

            if (textFrame.Overflows)
            {
                // Grow the text frame down to the bottom margin.
                if (Frame[2] < VerRef)
                {
                    moveBy = newFrame[2];
                    newFrame[2] = VerRef;
                    textFrame.GeometricBounds = newFrame;
                    moveBy = newFrame[2] - moveBy;
                    MoveMagnetItem(magnet, moveBy); // Move magnetized items.
                }
                if (textFrame.Overflows)
                {
                    return;
                }
            }
            else
            {
                // Shrink the text frame down to its smallest height.
                moveBy = newFrame[2];
                newFrame[2] = newFrame[0] + textFrame.StrokeWeight * 2 + 1;
                textFrame.GeometricBounds = newFrame;
                moveBy = newFrame[2] - moveBy;
                MoveMagnetItem(magnet, moveBy); // Move magnetized items.
            }

            // Halve the step each time to find the height where the text just fits.
            step = Math.Abs(newFrame[2] - Frame[2]);
            while (step > 1)
            {
                moveBy = newFrame[2];
                step /= 2;
                if (textFrame.Overflows)
                {
                    newFrame[2] = newFrame[2] + step;
                }
                else
                {
                    newFrame[2] = newFrame[2] - step;
                }
                textFrame.GeometricBounds = newFrame;
                moveBy = newFrame[2] - moveBy;
                MoveMagnetItem(magnet, moveBy); // Move magnetized items.
            }

            if (textFrame.Overflows)
            {
                moveBy = newFrame[2];
                newFrame[2] = newFrame[2] + step;
                textFrame.GeometricBounds = newFrame;
                moveBy = newFrame[2] - moveBy;
                MoveMagnetItem(magnet, moveBy); // Move magnetized items.
            }

            MoveMagnetItem(magnet, moveBy, newFrame[0]);
        }
        #endregion
    }
}
