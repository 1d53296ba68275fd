namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idRulerOrigin")]
    public enum idRulerOrigin
    {
        idSpreadOrigin = 1380143983,
        idPageOrigin = 1380143215,
        idSpineOrigin = 1380143984,
    }
}
