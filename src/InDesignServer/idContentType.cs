/*
 * Content kinds as server integer codes; idTextType has the same value as
 * idExportFormat.idTextType.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idContentType
    {
        idUnassigned = 1970168179,
        idGraphicType = 1735553140,
        idTextType = 1952412773,
    }
}
