namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idJPEGOptionsQuality")]
    public enum idJPEGOptionsQuality
    {
        idLow = 1701727351,
        idMedium = 1701727588,
        idHigh = 1701726313,
        idMaximum = 1701727608,
    }
}
