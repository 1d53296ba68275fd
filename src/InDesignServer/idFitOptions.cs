namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idFitOptions")]
    public enum idFitOptions
    {
        idContentToFrame = 1668575078,
        idCenterContent = 1667591779,
        idProportionally = 1668247152,
        idFrameToContent = 1718906723,
        idFillProportionally = 1718185072,
        idApplyFrameFittingOptions = 1634100847,
    }
}
