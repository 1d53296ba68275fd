/*
 * Save choice for _Application.Quit, whose Saving parameter defaults to idNo.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idSaveOptions
    {
        idNo = 1852776480,
        idYes = 2036691744,
    }
}
