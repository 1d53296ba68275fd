namespace XmlImport4Indd
{
    #region Using

    using System;
    using DAJ_Library;
    using InDesignServer;

    #endregion

    public partial class Indd : IDisposable
    {
        #region Methods

        private void InsertLabel(object item, string label)
        {
            ((dynamic)item).Label = label;

            PageItems pageItems = ((dynamic)item).PageItems;
            var count = pageItems.Count;
            var count_indices = 1;
            dynamic o;

            while (true)
            {
                int last = count;
                int current = count_indices;

                if (current > last)
                    break;

                o = pageItems[count_indices];
                var contentType = (idContentType)this.GetContentType(o);

                if ((contentType == idContentType.idGraphicType) || (contentType == idContentType.idTextType))
                {
                    o.Label = label;
                }
                else
                {
                    if (o is Group)
                        this.InsertLabel(pageItems[count_indices], label);
                }


                count_indices++;
            }
        }

        #endregion
    }


}
