namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idGlobalClashResolutionStrategy")]
    public enum idGlobalClashResolutionStrategy
    {
        idLoadAllWithOverwrite = 1279350607,
        idLoadAllWithRename = 1279350610,
        idDoNotLoadTheStyle = 1147495276,
    }
}
