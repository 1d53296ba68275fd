/*
 * Unit choices read and written through ViewPreference's measurement-unit properties, kept as the
 * server's integer codes.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Values do not form a numeric sequence, so list members with Enum.GetValues rather than a
    /// counting loop.
    /// </summary>
    public enum idMeasurementUnits
    {
        idPoints = 2054188905,
        idPicas = 2054187363,
        idInches = 2053729891,
        idInchesDecimal = 2053729892,
        idMillimeters = 2053991795,
        idCentimeters = 2053336435,
        idCiceros = 2053335395,
        idCustom = 1131639917,
        idAgates = 2051106676,
        idU = 2051691808,
        idBai = 2051170665,
        idMils = 2051893612,
        idPixels = 2054187384,
        idQ = 2054255973,
        idHa = 1516790048,
        idAmericanPoints = 1514238068,
    }
}
