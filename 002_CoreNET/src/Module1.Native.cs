using System;

/// <summary>
/// The names that Module1's callers use and Module1 itself does not declare: the long names of
/// native functions (each calls the short name that does the work, or does it through valrarix),
/// and the symbols of the C++ module start-up block, declared so that it compiles. Nothing calls
/// that block.
/// </summary>
internal partial class Module1
{
   // ---- the C++ module start-up block's own symbols (declared only) ----
   internal static uint __scrt_native_dllmain_reason;
   internal static __scrt_native_startup_state __scrt_current_native_startup_state;
   internal static bool StartupRunning;
   internal static bool ManagedStartupDone;
   internal static bool NativeStartupDone;
   internal static bool Ready;
   internal static int PendingCount;
   internal static unsafe delegate*<void>* rw;
   internal static unsafe delegate*<void>* sa;
   internal static ulong rx;

   internal static extern bool xa();
   internal static extern bool xb();
   internal static extern void xe();
   internal static extern void xv();
   internal static unsafe extern void xs(b.LanguageSupport* languageSupport);
   internal static extern void yh(object value);
   internal static extern object yi();
   internal static extern void yj();
   internal static extern void _app_exit_callback();
   internal static extern void _exit_callback();
   internal static extern void vb(ulong value);

   #region NMEA strings: NOVString_*, CoordWGS84_*, PTLString_* (through valrarix)
   internal static unsafe bool NOVString_HasPosition(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).HasPosition;
   internal static unsafe valrarix.CCoordWGS84* NOVString_GetPosition(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).Position;
   internal static unsafe double NOVString_GetVeloNorth(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).VeloNorth;
   internal static unsafe double NOVString_GetVeloEast(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).VeloEast;
   internal static unsafe double NOVString_GetVeloUp(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).VeloUp;
   internal static unsafe double NOVString_GetRoll(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).Roll;
   internal static unsafe double NOVString_GetPitch(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).Pitch;
   internal static unsafe double NOVString_GetAzimuth(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).Azimuth;
   internal static unsafe float NOVString_GetDevLatitude(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).DevLatitude;
   internal static unsafe float NOVString_GetDevLongitude(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).DevLongitude;
   internal static unsafe float NOVString_GetDevAltitude(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).DevAltitude;
   internal static unsafe float NOVString_GetDevVeloNorth(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).DevVeloNorth;
   internal static unsafe float NOVString_GetDevVeloEast(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).DevVeloEast;
   internal static unsafe float NOVString_GetDevVeloUp(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).DevVeloUp;
   internal static unsafe float NOVString_GetDevRoll(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).DevRoll;
   internal static unsafe float NOVString_GetDevPitch(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).DevPitch;
   internal static unsafe float NOVString_GetDevAzimuth(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).DevAzimuth;
   internal static unsafe uint NOVString_GetExtStatus(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).ExtStatus;
   internal static unsafe uint NOVString_GetPosUpdTime(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).PosUpdTime;
   internal static unsafe uint NOVString_GetReceiverStatus(valrarix.CNOVString* p) => valrarix.CNOVString.Get(p).ReceiverStatus;
   internal static unsafe double NOVString_GetSpeed(valrarix.CNOVString* p, bool horizontal) => valrarix.CNOVString.GetSpeed(p, horizontal);
   // the Error* flags are bits of the log header's receiver status word
   internal static unsafe bool NOVString_ErrorStatus(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 0);
   internal static unsafe bool NOVString_ErrorTemperature(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 1);
   internal static unsafe bool NOVString_ErrorVoltage(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 2);
   internal static unsafe bool NOVString_ErrorAntennaPower(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 3);
   internal static unsafe bool NOVString_ErrorLNA(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 4);
   internal static unsafe bool NOVString_ErrorDisconnected(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 5);
   internal static unsafe bool NOVString_ErrorShortCircuit(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 6);
   internal static unsafe bool NOVString_ErrorOverloadCPU(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 7);
   internal static unsafe bool NOVString_ErrorCOMOverrun(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 8);
   internal static unsafe bool NOVString_ErrorLinkOverrun(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 11);
   internal static unsafe bool NOVString_ErrorInputOverrun(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 12);
   internal static unsafe bool NOVString_ErrorAuxOverrun(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 13);
   internal static unsafe bool NOVString_ErrorOutOfRangeAGC(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 14);
   internal static unsafe bool NOVString_ErrorJammerDetected(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 15);
   internal static unsafe bool NOVString_ErrorResetINS(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 16);
   internal static unsafe bool NOVString_ErrorIMUCommunication(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 17);
   internal static unsafe bool NOVString_ErrorAlmanac(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 18);
   internal static unsafe bool NOVString_ErrorPosition(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 19);
   internal static unsafe bool NOVString_ErrorPositionFIX(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 20);
   internal static unsafe bool NOVString_ErrorClockSteering(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 21);
   internal static unsafe bool NOVString_ErrorClockModel(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 22);
   internal static unsafe bool NOVString_ErrorOscillator(valrarix.CNOVString* p) => valrarix.CNOVString.StatusBit(p, 23);

   internal static unsafe double CoordWGS84_GetLatitude(valrarix.CCoordWGS84* p) => valrarix.CCoordWGS84.Latitude(p);
   internal static unsafe double CoordWGS84_GetLongitude(valrarix.CCoordWGS84* p) => valrarix.CCoordWGS84.Longitude(p);
   internal static unsafe double CoordWGS84_GetAltitude(valrarix.CCoordWGS84* p) => valrarix.CCoordWGS84.Altitude(p);

   internal static unsafe valrarix.CGGAString* PTLString_GetGGAStringSource(valrarix.CPTLString* p) => valrarix.CPTLString.GetGGAStringSource(p);
   internal static unsafe valrarix.CCoord* PTLString_GetLocalCoord(valrarix.CPTLString* p) => valrarix.CPTLString.Get(p).LocalCoord;
   internal static unsafe valrarix.RTCMEnums.FixModes PTLString_GetRTCMFixMode(valrarix.CPTLString* p) => valrarix.CPTLString.Get(p).FixMode;
   internal static unsafe valrarix.CCoord* PTLString_GetRTCMFixShift(valrarix.CPTLString* p) => valrarix.CPTLString.Get(p).FixShift;
   #endregion

   #region Licence key check (tc) and WLAN scan
   /// <summary>Decodes a licence key text (Base64); null if it does not decode.</summary>
   internal static unsafe byte[] td(CoreNET.CGSSimpleRSA* rsaThis, string keyText) { return CoreNET.CGSSimpleRSA.DecodeKey(keyText); }
   /// <summary>Verifies the key as RSA signature of data with the public key the licence code holds.</summary>
   internal static unsafe bool te(CoreNET.CGSSimpleRSA* rsaThis, byte[] data, byte[] key) { return CoreNET.CGSSimpleRSA.Verify(data, key); }
   internal static unsafe bool ws(CoreNET.CWLanManager* wlan, System.Collections.Generic.List<CoreNET.WLanNetwork> networks) { return CoreNET.CWLanManager.Scan(wlan, networks); }
   #endregion
}

internal enum __scrt_native_startup_state { uninitialized = 0, initializing = 1, initialized = 2 }

/// <summary>A slot holding a GCHandle to a string (Module1.tg/th).</summary>
internal struct StringHandle { internal IntPtr Slot; }

/// <summary>A slot holding a GCHandle to a boxed value (Module1.ti/tj/tk).</summary>
internal struct ValueHandle { internal IntPtr Slot; }

/// <summary>A slot holding a GCHandle to the Licence that receives native callbacks (Module1.vr-vu).</summary>
internal struct LicenceGcHandle { internal IntPtr Slot; }

/// <summary>A slot holding a GCHandle to the IpcNMEAClient that receives server events (Module1.uu/uv).</summary>
internal struct IpcClientHandle { internal IntPtr Slot; }

internal struct _GUID { internal uint Data1; internal ushort Data2; internal ushort Data3; internal ulong Data4; }
internal struct _EXCEPTION_POINTERS { internal IntPtr ExceptionRecord; internal IntPtr ContextRecord; }

namespace b
{
    internal enum Progress { NotStarted = 0, Started = 1, Finished = 2 }

    /// <summary>The start-up block's error-message holder; its first 8 bytes are a StringHandle.</summary>
    internal struct LanguageSupport { internal IntPtr Slot; }

    /// <summary>Marks this module for Module1's metadata look-ups.</summary>
    internal class ThisModule { }
}

internal struct _WLAN_INTERFACE_INFO_LIST { internal uint dwNumberOfItems; internal uint dwIndex; }
internal struct _WLAN_AVAILABLE_NETWORK_LIST { internal uint dwNumberOfItems; internal uint dwIndex; }
