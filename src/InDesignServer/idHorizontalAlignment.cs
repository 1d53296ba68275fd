/*
 * Horizontal alignment choices as server integers; a zero value matches no member.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idHorizontalAlignment
    {
        idRightAlign = 1919379572,
        idLeftAlign = 1818584692,
        idCenterAlign = 1667591796,
        idTextAlign = 1954046316,
    }
}
