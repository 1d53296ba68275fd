/*
 * Integer codes for where an anchored object sits; they are sent to the server unchanged.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idAnchorPosition
    {
        idInlinePosition = 1095716969,
        idAboveLine = 1095716961,
        idAnchored = 1097814113,
    }
}
