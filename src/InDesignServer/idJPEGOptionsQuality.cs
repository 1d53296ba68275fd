/*
 * Four JPEG quality levels. Their numbers do not follow quality order (idHigh is the smallest), so
 * never compare them with < or >.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idJPEGOptionsQuality
    {
        idLow = 1701727351,
        idMedium = 1701727588,
        idHigh = 1701726313,
        idMaximum = 1701727608,
    }
}
