/*
 * Names the nine anchor positions of a three-by-three grid as integer values that cross the
 * interop boundary unchanged, so every number must stay exactly as listed.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idAnchorPoint
    {
        idTopLeftAnchor = 1095660652,
        idTopCenterAnchor = 1095660643,
        idTopRightAnchor = 1095660658,
        idLeftCenterAnchor = 1095658595,
        idCenterAnchor = 1095656308,
        idRightCenterAnchor = 1095660131,
        idBottomLeftAnchor = 1095656044,
        idBottomCenterAnchor = 1095656035,
        idBottomRightAnchor = 1095656050,
    }
}
