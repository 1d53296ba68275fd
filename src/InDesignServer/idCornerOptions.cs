/*
 * Corner effect choices as server integer codes. The enum's default, zero, matches no member, so
 * idNone must be set explicitly.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idCornerOptions
    {
        idNone = 1852796517,
        idRoundedCorner = 1667592804,
        idInverseRoundedCorner = 1667591798,
        idInsetCorner = 1667591795,
        idBevelCorner = 1667588726,
        idFancyCorner = 1667589742,
    }
}
