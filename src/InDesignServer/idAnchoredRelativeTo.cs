/*
 * Reference edges an anchored object can be placed against, as integer codes; editing any number
 * breaks the match with the server.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idAnchoredRelativeTo
    {
        idColumnEdge = 1095787375,
        idTextFrame = 1954051174,
        idPageMargins = 1095789927,
        idPageEdge = 1095790695,
        idAnchorLocation = 1095786862,
    }
}
