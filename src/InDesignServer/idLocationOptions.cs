namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idLocationOptions")]
    public enum idLocationOptions
    {
        idBefore = 1650812527,
        idAfter = 1634104421,
        idAtEnd = 1701733408,
        idAtBeginning = 1650945639,
        idUnknown = 1433299822,
    }
}
