/*
 * Writes a label onto an item and onto each page item inside it whose content type is graphic or
 * text, recursing into groups so nested frames are labelled too.
 */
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
            var index = 1;
            dynamic pageItem;

            while (true)
            {
                if (index > count)
                    break;

                pageItem = pageItems[index];
                // Items whose content type cannot be read get the enum's default value from
                // GetContentType.
                var contentType = (idContentType)this.GetContentType(pageItem);

                if ((contentType == idContentType.idGraphicType) || (contentType == idContentType.idTextType))
                {
                    pageItem.Label = label;
                }
                else
                {
                    // Only groups are descended into; other item kinds stay unlabelled.
                    if (pageItem is Group)
                        this.InsertLabel(pageItems[index], label);
                }


                index++;
            }
        }

        #endregion
    }


}
