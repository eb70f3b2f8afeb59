/*
 * NtripCaster holds one caster's address and details and sorts by country, then host name.
 * NtripTable asks native code for a caster list, either from an XML file or from a built-in set,
 * and turns it into a List<NtripCaster> via extractCasters. It returns null when the native handle
 * is not valid. NtripTableBase owns that handle and releases managed or native parts depending on
 * how disposal is reached.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CoreNET
{
  /// <summary>
  /// Holds information about a specific NTRIP caster.
  /// </summary>
  public class NtripCaster : IComparable<NtripCaster>
  {
    private string m_Hostname;
    private string m_IpAddress;
    private short m_IpPort;
    private string m_Country;
    private string m_Info;
    private bool m_SendNmea;

    public virtual int CompareTo(NtripCaster other)
    {
      // Country is compared first, so ("DE","b") against ("DE","a") ties on country and falls
      // through to hostname, giving a positive result. A null other, or a null m_Country on this
      // object, throws.
      int result = this.m_Country.CompareTo(other.m_Country);
      if (0 == result)
        result = this.m_Hostname.CompareTo(other.m_Hostname);
      return result;
    }

    public string Name
    {
      get
      {
        return this.m_Hostname;
      }
      set
      {
        this.m_Hostname = value;
      }
    }

    public string IpAddress
    {
      get
      {
        return this.m_IpAddress;
      }
      set
      {
        this.m_IpAddress = value;
      }
    }

    public short IpPort
    {
      get
      {
        return this.m_IpPort;
      }
      set
      {
        this.m_IpPort = value;
      }
    }

    public string Country
    {
      get
      {
        return this.m_Country;
      }
      set
      {
        this.m_Country = value;
      }
    }

    public string Info
    {
      get
      {
        return this.m_Info;
      }
      set
      {
        this.m_Info = value;
      }
    }

    public bool SendNmea
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return this.m_SendNmea;
      }
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        this.m_SendNmea = value;
      }
    }
  }

  public partial class NtripTableBase : IDisposable
  {
    private bool m_Destroy;
    private bool m_LogTrace;
    private unsafe valrarix.CNtripTable* m_pNative;
    
    internal unsafe valrarix.CNtripTable* GetNativePtr()
    {
      return this.m_pNative;
    }
    
    internal virtual void OnPreDestroyNative()
    {
    }
    
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // true is the Dispose() path and releases managed parts; false releases only the native
      // side.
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

  public partial class NtripTable : NtripTableBase
  {
    /// <summary>
    /// Load opensource casters from xml-file
    /// </summary>
    public unsafe List<NtripCaster> LoadCasters(string xmlFile)
    {
      if (this.HasValidPtr())
      {
        // The path is copied into unmanaged UTF-16 memory. That memory is freed right after the
        // native call, so it lives only for that call.
        IntPtr hglobalUni = Marshal.StringToHGlobalUni(xmlFile);
        valrarix.NativeCasterList* casters = Module1.NtripTable_LoadCasters(this.GetNativePtr(), (char*) hglobalUni.ToPointer());
        Marshal.FreeHGlobal(hglobalUni);
        return this.extractCasters(casters);
      }
      return null;
    }
    
    /// <summary>
    /// Load predefined casters
    /// </summary>
    public unsafe List<NtripCaster> LoadCasters()
    {
      // The same null-on-invalid-handle rule applies here as in the file overload.
      return this.HasValidPtr() ? this.extractCasters(Module1.NtripTable_LoadCasters(this.GetNativePtr())) : null;
    }
  }
}
