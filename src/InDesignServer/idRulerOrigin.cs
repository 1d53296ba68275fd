/*
 * Ruler origin choices used by ViewPreference.RulerOrigin, as the server's integer codes.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idRulerOrigin
    {
        idSpreadOrigin = 1380143983,
        idPageOrigin = 1380143215,
        idSpineOrigin = 1380143984,
    }
}
