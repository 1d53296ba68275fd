/*
 * Declares the late-bound COM view of the server's view preferences. Reading or writing either
 * measurement-unit property or the ruler origin becomes an IDispatch call keyed by that member's
 * DispId. Values cross as the integers declared in idMeasurementUnits and idRulerOrigin.
 */
namespace InDesignServer
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The GUID is the interface identity the runtime checks when a COM object is cast to this
    /// type, so it must match the server's.
    /// </summary>
    [ComImport()]
    [Guid("EE964077-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ViewPreference
    {
        /// <summary>
        /// Getter, setter and property all carry the same DispId, so a get and a set reach the same
        /// server property.
        /// </summary>
        [DispId(1752526452)]
        idMeasurementUnits HorizontalMeasurementUnits { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1752526452)] get; [param: In()] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1752526452)] set; }

        [DispId(1987407476)]
        idMeasurementUnits VerticalMeasurementUnits { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1987407476)] get; [param: In()] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1987407476)] set; }

        [DispId(1380152432)]
        idRulerOrigin RulerOrigin { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1380152432)] get; [param: In()] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1380152432)] set; }
    }
}
