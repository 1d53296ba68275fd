/*
 * Chooses between exporting a page range and all pages, as server integers.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idExportRangeOrAllPages
    {
        idExportRange = 1785742674,
        idExportAll = 1785742657,
    }
}
