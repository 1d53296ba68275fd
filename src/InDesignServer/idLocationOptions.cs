/*
 * Insertion points relative to a reference object; idUnknown is a listed value of its own,
 * distinct from zero.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idLocationOptions
    {
        idBefore = 1650812527,
        idAfter = 1634104421,
        idAtEnd = 1701733408,
        idAtBeginning = 1650945639,
        idUnknown = 1433299822,
    }
}
