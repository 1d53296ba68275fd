namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idContentType")]
    public enum idContentType
    {
        idUnassigned = 1970168179,
        idGraphicType = 1735553140,
        idTextType = 1952412773,
    }
}
