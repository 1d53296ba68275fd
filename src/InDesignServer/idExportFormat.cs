/*
 * Output formats an export call can target, as server integer codes sent unchanged.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idExportFormat
    {
        idTaggedText = 1416066168,
        idPDFType = 1952403524,
        idEPSType = 1952400720,
        idRTF = 1381254688,
        /// <summary>
        /// idTextType repeats the value of idContentType.idTextType, so casting between the two
        /// enums keeps its meaning.
        /// </summary>
        idTextType = 1952412773,
        idXML = 1481460768,
        idJPG = 1246775072,
        idInteractivePDF = 1952409936,
        idPackagedXFL = 1702389356,
        idSWF = 1702066022,
        idInDesignSnippet = 1936617588,
        idInDesignMarkup = 1768189292,
        idInCopyMarkup = 1768123756,
        idPNGFormat = 1699761735,
        idHTML = 1213484364,
        idEPUB = 1701868898,
    }
}
