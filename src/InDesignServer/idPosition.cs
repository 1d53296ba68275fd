namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idPosition")]
    public enum idPosition
    {
        idNormal = 1852797549,
        idSuperscript = 1936749411,
        idSubscript = 1935831907,
        idOTSuperscript = 1884247155,
        idOTSubscript = 1884247138,
        idOTNumerator = 1884247150,
        idOTDenominator = 1884247140,
    }
}
