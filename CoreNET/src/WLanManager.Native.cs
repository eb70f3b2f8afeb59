/*
 * Lists visible wireless networks through the Windows WLAN API. WLanManagerBase owns a heap object
 * for CWLanManager and frees it the same way as the other native wrappers. Scan opens a WLAN
 * client handle, enumerates the interfaces and asks each one for its available networks. It reads
 * SSID, signal quality, authentication and cipher straight out of the returned buffers at fixed
 * offsets and appends one WLanNetwork per entry. Both buffers are freed with WlanFreeMemory and
 * the handle is closed before returning.
 */
using System;
using System.Collections.Generic;

namespace CoreNET
{
  public partial class WLanManagerBase
  {
    public unsafe WLanManagerBase()
    {
      this.m_pNative = valrarix.Heap.New<CWLanManager>(new valrarix.NativeData());
      this.m_Destroy = true;
    }

    ~WLanManagerBase()
    {
      this.Dispose(false);
    }

    private void ReleaseManaged()
    {
      this.ReleaseNative();
    }

    private unsafe void ReleaseNative()
    {
      if (null == this.m_pNative)
        return;
      this.OnPreDestroyNative();
      if (this.m_Destroy)
        valrarix.Heap.Delete(this.m_pNative);
      this.m_pNative = null;
    }
  }

  /// <summary>
  /// The WLAN scan through the Windows WLAN API (wlanapi.dll, declared in Module1). Elsewhere, or
  /// when the API fails, the scan reports failure.
  /// </summary>
  internal unsafe partial struct CWLanManager
  {
    // Sizes and offsets of WLAN_INTERFACE_INFO and WLAN_AVAILABLE_NETWORK (wlanapi.h); both lists
    // start after two DWORDs.
    private const int InterfaceInfoSize = 532;
    private const int NetworkSize = 628;
    private const int SsidOffset = 512;
    private const int SignalQualityOffset = 604;
    private const int AuthOffset = 612;
    private const int CipherOffset = 616;

    internal static bool Scan(CWLanManager* p, List<WLanNetwork> networks)
    {
      // Off Windows NT the API is not called at all.
      if (Environment.OSVersion.Platform != PlatformID.Win32NT)
        return false;
      void* client = null;
      uint version;
      try
      {
        if (0 != Module1.WlanOpenHandle(2, null, &version, &client))
          return false;
      }
      catch (DllNotFoundException)
      {
        return false;
      }
      _WLAN_INTERFACE_INFO_LIST* interfaces = null;
      bool ok = 0 == Module1.WlanEnumInterfaces(client, null, &interfaces);
      // ok is tested first, so a failed enumeration never reads interfaces. One failing interface
      // ends the whole scan with false, but networks already appended stay in the caller's list.
      for (uint i = 0; ok && i < interfaces->dwNumberOfItems; i++)
      {
        // The interface GUID opens each entry; for i = 1 it sits at 8 + 532 = 540 bytes.
        _GUID* guid = (_GUID*)((byte*)interfaces + 8 + i * InterfaceInfoSize);
        _WLAN_AVAILABLE_NETWORK_LIST* list = null;
        ok = 0 == Module1.WlanGetAvailableNetworkList(client, guid, 0, null, &list);
        for (uint n = 0; ok && n < list->dwNumberOfItems; n++)
        {
          byte* net = (byte*)list + 8 + n * NetworkSize;
          // The length is capped at the 32-byte SSID buffer, so a reported 40 reads only 32 bytes,
          // starting after the 4-byte length field.
          uint ssidLength = Math.Min(*(uint*)(net + SsidOffset), 32u);
          networks.Add(new WLanNetwork
          {
            SSID = System.Text.Encoding.UTF8.GetString(net + SsidOffset + 4, (int)ssidLength),
            SignalQuality = *(uint*)(net + SignalQualityOffset),
            AuthAlgorithm = AuthName(*(int*)(net + AuthOffset)),
            CipherAlgorithm = CipherName(*(int*)(net + CipherOffset))
          });
        }
        if (null != list)
          Module1.WlanFreeMemory(list);
      }
      if (null != interfaces)
        Module1.WlanFreeMemory(interfaces);
      // Every path after a successful open reaches this close.
      Module1.WlanCloseHandle(client, null);
      return ok;
    }

    // DOT11_AUTH_ALGORITHM and DOT11_CIPHER_ALGORITHM values.
    private static string AuthName(int value)
    {
      switch (value)
      {
        case 1: return "Open";
        case 2: return "Shared key";
        case 3: return "WPA";
        case 4: return "WPA-PSK";
        case 5: return "WPA-None";
        case 6: return "WPA2";
        case 7: return "WPA2-PSK";
        case 8: return "WPA3";
        case 9: return "WPA3-SAE";
        case 10: return "OWE";
        case 11: return "WPA3-Enterprise";
        // Values without a name come back as their number, e.g. 12 gives "12".
        default: return value.ToString();
      }
    }

    private static string CipherName(int value)
    {
      switch (value)
      {
        case 0: return "None";
        case 1: return "WEP-40";
        case 2: return "TKIP";
        case 4: return "CCMP";
        case 5: return "WEP-104";
        case 0x101: return "WEP";
        default: return value.ToString();
      }
    }
  }
}
