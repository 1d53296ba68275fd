/*
 * Target shapes for a shape conversion, held as integers the server expects. Each member is passed
 * as its raw value, so the order of this list carries no meaning.
 */
namespace InDesignServer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    public enum idConvertShapeOptions
    {
        idConvertToRectangle = 1129534021,
        idConvertToRoundedRectangle = 1129534034,
        idConvertToBeveledRectangle = 1129529938,
        idConvertToInverseRoundedRectangle = 1129531730,
        idConvertToOval = 1129533270,
        idConvertToTriangle = 1129534546,
        idConvertToPolygon = 1129533519,
        /// <summary>
        /// Lines and open or closed paths sit alongside the closed shapes, and a straight line has
        /// its own distinct value.
        /// </summary>
        idConvertToLine = 1129532489,
        idConvertToStraightLine = 1129534284,
        idConvertToOpenPath = 1129533296,
        idConvertToClosedPath = 1129530224,
    }
}
