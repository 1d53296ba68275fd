namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idCornerOptions")]
    public enum idCornerOptions
    {
        idNone = 1852796517,
        idRoundedCorner = 1667592804,
        idInverseRoundedCorner = 1667591798,
        idInsetCorner = 1667591795,
        idBevelCorner = 1667588726,
        idFancyCorner = 1667589742,
    }
}
