/*
 * Declares the export target flags and the special fit modes nested in Indd.
 */
using System;

namespace XmlImport4Indd
{
    public partial class Indd : IDisposable
    {
        #region Enumeration
        /// <summary>
        /// Flags make idBoth equal 3 (idPDF | idJPEG). Callers test each bit with a bitwise AND, so
        /// idBoth runs both exports.
        /// </summary>
        [Flags]
        public enum idExport
        {
            idPDF = 1,
            idJPEG = 2,
            idBoth = idPDF | idJPEG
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
