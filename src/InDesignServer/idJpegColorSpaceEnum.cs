/*
 * Color space choices for JPEG export, as server integer codes.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idJpegColorSpaceEnum
    {
        idRGB = 1666336578,
        idCMYK = 1129142603,
        idGray = 1766290041,
    }
}
