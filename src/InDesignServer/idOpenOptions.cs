/*
 * Opening modes for _Application.Open; idDefault is what Open sends when the option is omitted.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idOpenOptions
    {
        idDefault = 1147563124,
        idOpenOriginal = 1332760434,
        idOpenCopy = 1332757360,
    }
}
