using System;
using System.Xml.XPath;
using InDesignServer;

namespace XmlImport4Indd 
{
	public partial class Indd : IDisposable
	{
        /// <summary>
        /// Fits the width of a text frame to fit the text
        /// </summary>
        /// <param name="textFrame">text frame to resize</param>
        /// <remarks>
        /// This function is a support function that fits the width of a text frame to fit the text of its content.
        /// Be warned that there are potential bugs in cases when the script creates a slightly smaller text box 
        /// than the text.
        /// </remarks>
        private void FitTextFrameHorizontally(TextFrame textFrame)
		{
			dynamic frameDimensions = textFrame.GeometricBounds;
			double spreadWidth = Document.DocumentPreferences.PageWidth - textFrame.ParentPage.MarginPreferences.Right;
			dynamic frameDimensionsCopy = frameDimensions.Clone();
            if (textFrame.Overflows)
            {
                if (frameDimensions[3] < spreadWidth)
                {
                    frameDimensionsCopy[3] = spreadWidth;
                    textFrame.GeometricBounds = frameDimensionsCopy;
                }
                if (textFrame.Overflows)
                {
                    return;
                }
            }
            else
            {
                frameDimensionsCopy[3] = frameDimensionsCopy[1] + textFrame.StrokeWeight * 2 + 1;
                textFrame.GeometricBounds = frameDimensionsCopy;
            }
			double conW = System.Math.Abs(frameDimensionsCopy[3] - frameDimensions[3]);
			while (conW > 1)
			{
				conW /= 2;
                if (textFrame.Overflows)
                {
                    frameDimensionsCopy[3] = frameDimensionsCopy[3] + conW;
                }
                else
                {
                    frameDimensionsCopy[3] = frameDimensionsCopy[3] - conW;
                }
				textFrame.GeometricBounds = frameDimensionsCopy;
			}
            if (textFrame.Overflows)
            {
                frameDimensionsCopy[3] = frameDimensionsCopy[3] + conW;
                textFrame.GeometricBounds = frameDimensionsCopy;
            }
			dynamic graphic;
			double graphicW, graphicW2;
			Objects topGraphics = textFrame.AllGraphics;
			int topCount = topGraphics.Count;
			if(topCount > 0)
			{
				graphicW = 0;
				for (int g = 1; g <= topCount; g++)
				{
					graphic = topGraphics[g].Parent;
					graphicW2 = graphic.GeometricBounds[3];
					graphicW2 += graphic.StrokeWeight;
					if(graphicW < graphicW2) graphicW = graphicW2; 
				}
				if(graphicW > spreadWidth) graphicW = spreadWidth;
				if(graphicW > frameDimensionsCopy[3]) 
				{
					frameDimensionsCopy[3] = graphicW;
					textFrame.GeometricBounds = frameDimensionsCopy;
				}
			}
		}
	}
}
