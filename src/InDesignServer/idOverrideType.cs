namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeIdentifier("1ad16367-2368-4bb7-a8d9-388cac9a844e", "InDesignServer.idOverrideType")]
    public enum idOverrideType
    {
        idAll = 1634495520,
        idCharacterOnly = 1667789423,
        idParagraphOnly = 1885434479,
    }
}
