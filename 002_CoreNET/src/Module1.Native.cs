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

   #region NMEA strings: NOVString_*, CoordWGS84_*, PTLString_* (each calls its short name; GetRTCMFixShift through valrarix)
   internal static unsafe bool NOVString_HasPosition(valrarix.CNOVString* p) => ahy(p);
   internal static unsafe valrarix.CCoordWGS84* NOVString_GetPosition(valrarix.CNOVString* p) => ahx(p);
   internal static unsafe double NOVString_GetVeloNorth(valrarix.CNOVString* p) => ahv(p);
   internal static unsafe double NOVString_GetVeloEast(valrarix.CNOVString* p) => ahu(p);
   internal static unsafe double NOVString_GetVeloUp(valrarix.CNOVString* p) => aht(p);
   internal static unsafe double NOVString_GetRoll(valrarix.CNOVString* p) => ahr(p);
   internal static unsafe double NOVString_GetPitch(valrarix.CNOVString* p) => ahq(p);
   internal static unsafe double NOVString_GetAzimuth(valrarix.CNOVString* p) => ahp(p);
   internal static unsafe float NOVString_GetDevLatitude(valrarix.CNOVString* p) => aho(p);
   internal static unsafe float NOVString_GetDevLongitude(valrarix.CNOVString* p) => ahn(p);
   internal static unsafe float NOVString_GetDevAltitude(valrarix.CNOVString* p) => ahm(p);
   internal static unsafe float NOVString_GetDevVeloNorth(valrarix.CNOVString* p) => ahl(p);
   internal static unsafe float NOVString_GetDevVeloEast(valrarix.CNOVString* p) => ahk(p);
   internal static unsafe float NOVString_GetDevVeloUp(valrarix.CNOVString* p) => ahj(p);
   internal static unsafe float NOVString_GetDevRoll(valrarix.CNOVString* p) => ahi(p);
   internal static unsafe float NOVString_GetDevPitch(valrarix.CNOVString* p) => ahh(p);
   internal static unsafe float NOVString_GetDevAzimuth(valrarix.CNOVString* p) => ahg(p);
   internal static unsafe uint NOVString_GetExtStatus(valrarix.CNOVString* p) => ahf(p);
   internal static unsafe uint NOVString_GetPosUpdTime(valrarix.CNOVString* p) => ahe(p);
   internal static unsafe uint NOVString_GetReceiverStatus(valrarix.CNOVString* p) => ahd(p);
   internal static unsafe double NOVString_GetSpeed(valrarix.CNOVString* p, bool horizontal) => ahs(p, horizontal);
   // the Error* flags are bits of the log header's receiver status word
   internal static unsafe bool NOVString_ErrorStatus(valrarix.CNOVString* p) => ahc(p);
   internal static unsafe bool NOVString_ErrorTemperature(valrarix.CNOVString* p) => ahb(p);
   internal static unsafe bool NOVString_ErrorVoltage(valrarix.CNOVString* p) => aha(p);
   internal static unsafe bool NOVString_ErrorAntennaPower(valrarix.CNOVString* p) => agz(p);
   internal static unsafe bool NOVString_ErrorLNA(valrarix.CNOVString* p) => agy(p);
   internal static unsafe bool NOVString_ErrorDisconnected(valrarix.CNOVString* p) => agx(p);
   internal static unsafe bool NOVString_ErrorShortCircuit(valrarix.CNOVString* p) => agw(p);
   internal static unsafe bool NOVString_ErrorOverloadCPU(valrarix.CNOVString* p) => agv(p);
   internal static unsafe bool NOVString_ErrorCOMOverrun(valrarix.CNOVString* p) => agu(p);
   internal static unsafe bool NOVString_ErrorLinkOverrun(valrarix.CNOVString* p) => agt(p);
   internal static unsafe bool NOVString_ErrorInputOverrun(valrarix.CNOVString* p) => ags(p);
   internal static unsafe bool NOVString_ErrorAuxOverrun(valrarix.CNOVString* p) => agr(p);
   internal static unsafe bool NOVString_ErrorOutOfRangeAGC(valrarix.CNOVString* p) => agq(p);
   internal static unsafe bool NOVString_ErrorJammerDetected(valrarix.CNOVString* p) => agp(p);
   internal static unsafe bool NOVString_ErrorResetINS(valrarix.CNOVString* p) => ago(p);
   internal static unsafe bool NOVString_ErrorIMUCommunication(valrarix.CNOVString* p) => agn(p);
   internal static unsafe bool NOVString_ErrorAlmanac(valrarix.CNOVString* p) => agm(p);
   internal static unsafe bool NOVString_ErrorPosition(valrarix.CNOVString* p) => agl(p);
   internal static unsafe bool NOVString_ErrorPositionFIX(valrarix.CNOVString* p) => agk(p);
   internal static unsafe bool NOVString_ErrorClockSteering(valrarix.CNOVString* p) => agj(p);
   internal static unsafe bool NOVString_ErrorClockModel(valrarix.CNOVString* p) => agi(p);
   internal static unsafe bool NOVString_ErrorOscillator(valrarix.CNOVString* p) => agh(p);

   internal static unsafe double CoordWGS84_GetLatitude(valrarix.CCoordWGS84* p) => yu(p);
   internal static unsafe double CoordWGS84_GetLongitude(valrarix.CCoordWGS84* p) => yw(p);
   internal static unsafe double CoordWGS84_GetAltitude(valrarix.CCoordWGS84* p) => abf(p);

   internal static unsafe valrarix.CGGAString* PTLString_GetGGAStringSource(valrarix.CPTLString* p) => aix(p);
   internal static unsafe valrarix.CCoord* PTLString_GetLocalCoord(valrarix.CPTLString* p) => aiw(p);
   internal static unsafe valrarix.RTCMEnums.FixModes PTLString_GetRTCMFixMode(valrarix.CPTLString* p) => aiv(p);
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
