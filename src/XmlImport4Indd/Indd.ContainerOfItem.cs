/*
 * Finds the text frame on the same spread that best encloses a given item. Every other text frame
 * is measured against the item with ComputeRectDistance, and the frame with the lowest
 * non-positive score is kept.
 */
using System;
using InDesignServer;
using NLog;

namespace XmlImport4Indd
{
    /// <summary>
    /// Zajišťuje komunikaci s InDesignem. Pokrývá veškerou problematiku, jako je globalní 
    /// propojení dat s InDesignem, import a propojení jednotlivých obrázků, nodů a atributů.
    /// </summary>
    public partial class Indd : IDisposable
    {
        private int GetContainerOfItem(dynamic item)
        {
            // 0 is returned when no text frame scores at or below zero.
            int containerId = 0;
            double? minDist = null;

            var bloc = new CBloc();
            bloc.Id = item.Id;

            dynamic geo = item.GeometricBounds;

            // GeometricBounds are ordered top, left, bottom, right, so X is index 1, Y is index 0,
            // and the size comes from the differences.
            bloc.X = geo[1];
            bloc.Y = geo[0];
            bloc.Height = geo[2] - geo[0];
            bloc.Width = geo[3] - geo[1];

            // Zatím získáváme pouze vnitřní prvky.
            Spread spread = item.ParentPage.Parent;

            var allPageItems = spread.AllPageItems;
            int count = allPageItems.Count;

            // One candidate object is reused for every frame; only its Id leaves the loop, through
            // containerId.
            CBloc candidate = new CBloc();
            for(int i = 1; i <= count; i++)
            {
                dynamic pageItem = allPageItems[i];

                // Only text frames qualify, and the item itself is skipped so it cannot be its own
                // container.
                if (pageItem is TextFrame)
                {
                    if (pageItem.Id == bloc.Id) continue;                    

                    candidate.Id = pageItem.Id;
                    
                    dynamic candidateGeo = pageItem.GeometricBounds;
                    candidate.X = candidateGeo[1];
                    candidate.Y = candidateGeo[0];
                    candidate.Height = candidateGeo[2] - candidateGeo[0];
                    candidate.Width = candidateGeo[3] - candidateGeo[1];

                    double dist = ComputeRectDistance(candidate.X, candidate.Y, candidate.Width, candidate.Height,
                        bloc.X, bloc.Y, bloc.Width, bloc.Height);

                    // Only non-positive distances are kept, and the lowest of them wins: scores of
                    // -5 and -12 pick the -12 frame. A positive score is ignored even when no
                    // other frame qualifies.
                    if(dist <= 0)
                    {
                        if (!minDist.HasValue || dist< minDist) {
                            minDist = dist;
                            containerId = candidate.Id;
                        }
                    }

                }
            }

            return containerId;
        }
    }
}
