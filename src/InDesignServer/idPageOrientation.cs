/*
 * Landscape or portrait, passed to the server as its integer code.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idPageOrientation
    {
        idLandscape = 2003395685,
        idPortrait = 1751738216,
    }
}
