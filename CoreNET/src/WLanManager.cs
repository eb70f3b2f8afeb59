/*
 * WLanNetwork holds one scanned wireless network as plain values. WLanManager keeps a single list
 * that ScanNetworks empties and hands to native code to refill. WLanManagerBase owns the native
 * pointer with the same split disposal: managed parts on Dispose() and native parts otherwise.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CoreNET
{
  public class WLanNetwork
  {
    private string m_SSID;
    private string m_AuthAlgorithm;
    private string m_CipherAlgorithm;
    private uint m_SignalQuality;

    public string SSID
    {
      get
      {
        return this.m_SSID;
      }
      set
      {
        this.m_SSID = value;
      }
    }

    public string AuthAlgorithm
    {
      get
      {
        return this.m_AuthAlgorithm;
      }
      set
      {
        this.m_AuthAlgorithm = value;
      }
    }

    public string CipherAlgorithm
    {
      get
      {
        return this.m_CipherAlgorithm;
      }
      set
      {
        this.m_CipherAlgorithm = value;
      }
    }

    public uint SignalQuality
    {
      get
      {
        return this.m_SignalQuality;
      }
      set
      {
        this.m_SignalQuality = value;
      }
    }
  }

  public partial class WLanManagerBase : IDisposable
  {
    private bool m_Destroy;
    private bool m_LogTrace;
    private unsafe CWLanManager* m_pNative;
    
    internal unsafe CWLanManager* GetNativePtr()
    {
      return this.m_pNative;
    }
    
    internal virtual void OnPreDestroyNative()
    {
    }
    
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // true comes from Dispose() and releases managed parts; false releases only native ones.
      if (disposing)
      {
        this.ReleaseManaged();
      }
      else
      {
        this.ReleaseNative();
      }
    }
    
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  public class WLanManager : WLanManagerBase
  {
    /// <summary>
    /// This list is created once and never replaced, so a reference taken from Networks stays the
    /// live list across scans.
    /// </summary>
    private List<WLanNetwork> m_Networks = new List<WLanNetwork>();

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool ScanNetworks()
    {
      // The list is cleared before the native call, so the earlier scan's entries are gone
      // whatever the call returns.
      this.m_Networks.Clear();
      return Module1.WLanManager_ScanNetworks(this.GetNativePtr(), this.m_Networks);
    }

    public List<WLanNetwork> Networks
    {
      get
      {
        return this.m_Networks;
      }
    }
  }
}
