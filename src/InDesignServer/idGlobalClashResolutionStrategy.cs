/*
 * How a style load handles name clashes, overwriting, renaming or skipping, each given as the
 * integer the server reads.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idGlobalClashResolutionStrategy
    {
        idLoadAllWithOverwrite = 1279350607,
        idLoadAllWithRename = 1279350610,
        idDoNotLoadTheStyle = 1147495276,
    }
}
