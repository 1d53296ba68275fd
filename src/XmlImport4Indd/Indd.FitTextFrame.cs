/*
 * Converts position strings with units to points and routes a text frame fit option to vertical or
 * horizontal fitting; only vertical fitting receives a magnet.
 */
using InDesignServer;
using System;
using System.Linq;
using DAJ_Library;
using NLog;

namespace XmlImport4Indd
{
    using System.Text.RegularExpressions;

    public partial class Indd : IDisposable
    {
        #region private functions

        /// <summary>
        /// All characters except digits, '.' and '-' are stripped before parsing. The unit is found
        /// by substring, checked in the order %, mm, pt, px, in, and a string with none of them
        /// keeps its number. The top or left margin is then always added as an offset. Example:
        /// '50%' with a page width of 600 and margins of 50 and 50 gives 50 * 500 / 100 = 250,
        /// returned as 300. '10mm' with no margins gives about 28.35.
        /// </summary>
        double ConvertUnit(string position, double pageWidthOrHeight = 0, double marginTopOrLeft = 0, double marginBottomOrRight = 0, double ppi = 96)
        {
            var value = Convert.ToDouble(Regex.Replace(position, "[^0-9.-]", ""), System.Globalization.CultureInfo.InvariantCulture);

            if (position.Contains("%"))
                value = value * (pageWidthOrHeight - marginTopOrLeft - marginBottomOrRight) / 100;
            else if (position.Contains("mm"))
                value *= 2.83464566929;
            else if (position.Contains("pt"))
                value *= 1;
            else if (position.Contains("px"))
                value = value * 72 / ppi;
            else if (position.Contains("in"))
                value *= 72;

            return value + marginTopOrLeft;
        }

        public void FitTextFrame(TextFrame textFrame, idFitSpecial fitOption)
        {
            FitTextFrame(textFrame, fitOption, null);
        }

        /// <summary>
        /// Stretch options act only when the text overflows, and shrink options act only when it
        /// fits. The plain fit options always refit, and any other option does nothing.
        /// </summary>
        void FitTextFrame(TextFrame textFrame, idFitSpecial fitOption, Magnet magnet = null)
        {
            switch (fitOption)
            {
                case idFitSpecial.idVerticalStretch:
                    if (textFrame.Overflows)
                        FitTextFrameVertically(textFrame, magnet);
                    break;
                case idFitSpecial.idVerticalShrink:
                    if (!textFrame.Overflows)
                        FitTextFrameVertically(textFrame, magnet);
                    break;
                case idFitSpecial.idVerticalFit:
                    FitTextFrameVertically(textFrame, magnet);
                    break;
                case idFitSpecial.idHorizontalStretch:
                    if (textFrame.Overflows)
                        FitTextFrameHorizontally(textFrame);
                    break;
                case idFitSpecial.idHorizontalShrink:
                    if (!textFrame.Overflows)
                        FitTextFrameHorizontally(textFrame);
                    break;
                case idFitSpecial.idHorizontalFit:
                    FitTextFrameHorizontally(textFrame);
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
