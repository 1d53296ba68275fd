/*
 * Fit commands between a frame and its content, as server integer codes. Each member is sent
 * unchanged, and default(idFitOptions), zero, matches none of them.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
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
