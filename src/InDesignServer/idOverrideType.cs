/*
 * Scope of the overrides to act on (all, character only or paragraph only), as server integers.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idOverrideType
    {
        idAll = 1634495520,
        idCharacterOnly = 1667789423,
        idParagraphOnly = 1885434479,
    }
}
