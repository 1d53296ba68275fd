/*
 * Baseline or progressive JPEG encoding, each passed to the server as its integer code.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idJPEGOptionsFormat
    {
        idBaselineEncoding = 1785751394,
        idProgressiveEncoding = 1785751408,
    }
}
