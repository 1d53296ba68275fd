namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idExportRangeOrAllPages")]
    public enum idExportRangeOrAllPages
    {
        idExportRange = 1785742674,
        idExportAll = 1785742657,
    }
}
