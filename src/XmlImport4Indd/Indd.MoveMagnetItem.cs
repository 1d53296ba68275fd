/*
 * Moves the page items held by a magnet vertically, either by a fixed amount or just far enough to
 * reach a given top line, and walks up an item's parents to find the name of its master spread.
 */
using System;
using System.Linq;



namespace XmlImport4Indd
{
    /// <summary>
    /// This class manages the DOM of the InDesign IDML files
    /// </summary>
    public partial class Indd : IDisposable
    {
        private void MoveMagnetItem(Magnet magnet, double resized, double? top = null)
        {
            if (magnet != null)
            {
                if (top != null)
                {
                    // Starting at 0 means nothing moves when every item already sits at or below
                    // top. For example, top 100 with item tops 80 and 90 moves every item down 20.
                    double max = 0;
                    foreach (dynamic item in magnet.ContainingItem)
                    {
                        var geo = item.GeometricBounds;
                        double val = top - geo[0];
                        if (val > max)
                        {
                            max = val;
                        }
                    }

                    foreach (dynamic item in magnet.ContainingItem)
                    {
                        // The By array is [x, y], so every item moves down by the same amount and
                        // keeps its spacing.
                        item.Move(By: new double[] { 0, max });
                    }
                }
                else
                {
                    foreach (dynamic item in magnet.ContainingItem)
                    {
                        item.Move(By: new double[] { 0, resized });
                    }
                }
            }
        }


        private string GetMasterNameOfItem(dynamic item)
        {
            dynamic curr = item.Parent;
            // Stops at the first ancestor whose IDML component name contains "MasterSpread" and
            // returns that ancestor's Name.
            while (!curr.IDMLComponentName.Contains("MasterSpread"))
            {
                curr = curr.Parent;
            }
            return curr.Name;
        }
    }
}
