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
			double step = System.Math.Abs(frameDimensionsCopy[3] - frameDimensions[3]);
			while (step > 1)
			{
				step /= 2;
                if (textFrame.Overflows)
                {
                    frameDimensionsCopy[3] = frameDimensionsCopy[3] + step;
                }
                else
                {
                    frameDimensionsCopy[3] = frameDimensionsCopy[3] - step;
                }
				textFrame.GeometricBounds = frameDimensionsCopy;
			}
            if (textFrame.Overflows)
            {
                frameDimensionsCopy[3] = frameDimensionsCopy[3] + step;
                textFrame.GeometricBounds = frameDimensionsCopy;
            }
			dynamic graphic;
			double graphicsRight, graphicRight;
			Objects topGraphics = textFrame.AllGraphics;
			int topCount = topGraphics.Count;
			if(topCount > 0)
			{
				graphicsRight = 0;
				for (int g = 1; g <= topCount; g++)
				{
					graphic = topGraphics[g].Parent;
					graphicRight = graphic.GeometricBounds[3];
					graphicRight += graphic.StrokeWeight;
					if(graphicsRight < graphicRight) graphicsRight = graphicRight; 
				}
				if(graphicsRight > spreadWidth) graphicsRight = spreadWidth;
				if(graphicsRight > frameDimensionsCopy[3]) 
				{
					frameDimensionsCopy[3] = graphicsRight;
					textFrame.GeometricBounds = frameDimensionsCopy;
				}
			}
		}
	}
}
