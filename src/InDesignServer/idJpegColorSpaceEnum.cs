namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idJpegColorSpaceEnum")]
    public enum idJpegColorSpaceEnum
    {
        idRGB = 1666336578,
        idCMYK = 1129142603,
        idGray = 1766290041,
    }
}
