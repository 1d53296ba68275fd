using System;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        #region Enumeration
        public enum idExport
        {
            idPDF = 1,
            idJPG = 2
        }

        public enum idFitSpecial
        {
            idVerticalStretch,
            idHorizontalStretch,
            idVerticalShrink,
            idHorizontalShrink,
            idVerticalFit,
            idHorizontalFit,
            idProportionallyWidth,
            idProportionallyHeight
        }
        #endregion Enumeration
    }
}
