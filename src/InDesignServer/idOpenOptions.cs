namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idOpenOptions")]
    public enum idOpenOptions
    {
        idDefault = 1147563124,
        idOpenOriginal = 1332760434,
        idOpenCopy = 1332757360,
    }
}
