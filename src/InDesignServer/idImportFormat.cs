/*
 * Style and grid categories an import can load, as server integer codes. The enum is not marked as
 * flags, and idTableAndCellStylesFormat has its own value, so members must not be OR-ed together.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idImportFormat
    {
        idCharacterStylesFormat = 1131565940,
        idParagraphStylesFormat = 1885885300,
        idTextStylesFormat = 1668305780,
        idTOCStylesFormat = 1415795572,
        idNamedGridsFormat = 1315394420,
        idObjectStylesFormat = 1332368244,
        idStrokeStylesFormat = 1817408620,
        idTableStylesFormat = 1700033396,
        idCellStylesFormat = 1698919284,
        idTableAndCellStylesFormat = 1700021107,
    }
}
