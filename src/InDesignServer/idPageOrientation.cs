namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idPageOrientation")]
    public enum idPageOrientation
    {
        idLandscape = 2003395685,
        idPortrait = 1751738216,
    }
}
