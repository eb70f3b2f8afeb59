using System;

/// <summary>
/// The names that Module1's callers use and Module1 itself does not declare: native functions
/// that do their work through valrarix or CoreNET, and the symbols of the C++ module start-up
/// block, declared so that it compiles. Nothing calls that block.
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
   internal static unsafe delegate*<void>* __onexitbegin_m;
   internal static unsafe delegate*<void>* __onexitend_m;
   internal static ulong __exit_list_size;

   internal static extern bool xa();
   internal static extern bool xb();
   internal static extern void xe();
   internal static extern void xv();
   internal static unsafe extern void xs(CrtImplementationDetails.LanguageSupport* languageSupport);
   internal static extern void yh(object value);
   internal static extern object yi();
   internal static extern void yj();
   internal static extern void _app_exit_callback();
   internal static extern void _exit_callback();
   internal static extern void vb(ulong value);

   #region PTL string: the RTCM fix shift
   internal static unsafe valrarix.CCoord* PTLString_GetRTCMFixShift(valrarix.CPTLString* p) => valrarix.CPTLString.Get(p).FixShift;
   #endregion

   #region Licence key check (tc) and WLAN scan
   /// <summary>Decodes a licence key text (Base64); null if it does not decode.</summary>
   internal static unsafe byte[] td(CoreNET.CGSSimpleRSA* rsaThis, string keyText) { return CoreNET.CGSSimpleRSA.DecodeKey(keyText); }
   /// <summary>Verifies the key as RSA signature of data with the public key the licence code holds.</summary>
   internal static unsafe bool te(CoreNET.CGSSimpleRSA* rsaThis, byte[] data, byte[] key) { return CoreNET.CGSSimpleRSA.Verify(data, key); }
   internal static unsafe bool WLanManager_ScanNetworks(CoreNET.CWLanManager* wlan, System.Collections.Generic.List<CoreNET.WLanNetwork> networks) { return CoreNET.CWLanManager.Scan(wlan, networks); }
   #endregion
}

internal enum __scrt_native_startup_state { uninitialized = 0, initializing = 1, initialized = 2 }

/// <summary>A slot holding a GCHandle to a string (Module1.StringHandle_*).</summary>
internal struct StringHandle { internal IntPtr Slot; }

/// <summary>A slot holding a GCHandle to a boxed value (Module1.ValueHandle_*).</summary>
internal struct ValueHandle { internal IntPtr Slot; }

/// <summary>A slot holding a GCHandle to the Licence that receives native callbacks (Module1.vr-vu).</summary>
internal struct LicenceGcHandle { internal IntPtr Slot; }

/// <summary>A slot holding a GCHandle to the IpcNMEAClient that receives server events (Module1.IpcClientHandle_*).</summary>
internal struct IpcClientHandle { internal IntPtr Slot; }

internal struct _GUID { internal uint Data1; internal ushort Data2; internal ushort Data3; internal ulong Data4; }
internal struct _EXCEPTION_POINTERS { internal IntPtr ExceptionRecord; internal IntPtr ContextRecord; }

namespace CrtImplementationDetails
{
    internal enum Progress { NotStarted = 0, Started = 1, Finished = 2 }

    /// <summary>The start-up block's error-message holder; its first 8 bytes are a StringHandle.</summary>
    internal struct LanguageSupport { internal IntPtr Slot; }

    /// <summary>Marks this module for Module1's metadata look-ups.</summary>
    internal class ThisModule { }
}

internal struct _WLAN_INTERFACE_INFO_LIST { internal uint dwNumberOfItems; internal uint dwIndex; }
internal struct _WLAN_AVAILABLE_NETWORK_LIST { internal uint dwNumberOfItems; internal uint dwIndex; }
