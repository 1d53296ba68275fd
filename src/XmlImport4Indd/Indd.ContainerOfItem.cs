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
            int containerId = 0;
            double? minDist = null;

            var item2 = new CBloc();
            item2.Id = item.Id;

            dynamic geo = item.GeometricBounds;

            item2.X = geo[1];
            item2.Y = geo[0];
            item2.Height = geo[2] - geo[0];
            item2.Width = geo[3] - geo[1];

            // Zatím získáváme pouze vnitřní prvky.
            Spread pageItem = item.ParentPage.Parent;

            var allPageItems = pageItem.AllPageItems;
            int what = allPageItems.Count;

            CBloc item3 = new CBloc();
            for(int cWhat = 1; cWhat <= what; cWhat++)
            {
                dynamic pgi = allPageItems[cWhat];

                if (pgi is TextFrame)
                {
                    if (pgi.Id == item2.Id) continue;                    

                    item3.Id = pgi.Id;
                    
                    dynamic geo2 = pgi.GeometricBounds;
                    item3.X = geo2[1];
                    item3.Y = geo2[0];
                    item3.Height = geo2[2] - geo2[0];
                    item3.Width = geo2[3] - geo2[1];

                    double dist = ComputeRectDistance(item3.X, item3.Y, item3.Width, item3.Height,
                        item2.X, item2.Y, item2.Width, item2.Height);

                    if(dist <= 0)
                    {
                        if (!minDist.HasValue || dist< minDist) {
                            minDist = dist;
                            containerId = item3.Id;
                        }
                    }

                }
            }

            return containerId;
        }
    }
}
