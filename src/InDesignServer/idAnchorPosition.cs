namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idAnchorPosition")]
    public enum idAnchorPosition
    {
        idInlinePosition = 1095716969,
        idAboveLine = 1095716961,
        idAnchored = 1097814113,
    }
}
