/*
 * Text position choices, with the OT-prefixed variants listed alongside normal, superscript and
 * subscript, each as a distinct server integer.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idPosition
    {
        idNormal = 1852797549,
        idSuperscript = 1936749411,
        idSubscript = 1935831907,
        idOTSuperscript = 1884247155,
        idOTSubscript = 1884247138,
        idOTNumerator = 1884247150,
        idOTDenominator = 1884247140,
    }
}
