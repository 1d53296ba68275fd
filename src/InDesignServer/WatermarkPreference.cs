/*
 * Exposes a COM object's watermark settings as properties. Each get or set is sent through
 * IDispatch by the DispId on that member, so every value crosses the interop boundary on each
 * access. Booleans, integers, a BSTR string and two position enums make up the surface.
 */
namespace InDesignServer
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// InterfaceIsIDispatch means no vtable layout is assumed, so member order here does not
    /// matter, but each DispId must match the server's.
    /// </summary>
    [ComImport()]
    [Guid("74DD09E5-8658-4C1B-A418-073ECF955393")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface WatermarkPreference
    {
        /// <summary>
        /// The three boolean switches are marshaled as plain bools with no extra conversion
        /// declared here.
        /// </summary>
        [DispId(1884711283)]
        bool WatermarkVisibility { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884711283)] get; [param: In()] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884711283)] set; }

        [DispId(1884320366)]
        bool WatermarkDoPrint { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884320366)] get; [param: In()] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884320366)] set; }

        [DispId(1883521643)]
        bool WatermarkDrawInBack { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1883521643)] get; [param: In()] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1883521643)] set; }

        /// <summary>
        /// WatermarkText is marshaled as a BSTR in both directions, so the runtime allocates and
        /// frees the native string during each call.
        /// </summary>
        [DispId(1884584052)]
        string WatermarkText { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884584052)] get; [param: In()] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884584052)] set; }

        /// <summary>
        /// Opacity and rotation travel as plain 32-bit integers; nothing on this side checks their
        /// range, so any bound is enforced only by the server.
        /// </summary>
        [DispId(1884254307)]
        int WatermarkOpacity { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884254307)] get; [param: In()] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884254307)] set; }

        [DispId(1884450676)]
        int WatermarkRotation { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884450676)] get; [param: In()] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884450676)] set; }

        /// <summary>
        /// Both position enums are sent as their underlying integer values.
        /// </summary>
        [DispId(1883795571)]
        idWatermarkHorizontalPositionEnum WatermarkHorizontalPosition { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1883795571)] get; [param: In()] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1883795571)] set; }

        [DispId(1884704883)]
        idWatermarkVerticalPositionEnum WatermarkVerticalPosition { [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884704883)] get; [param: In()] [MethodImpl(MethodImplOptions.PreserveSig)] [DispId(1884704883)] set; }
    }
}
