/*
 * ModemAPN holds one access-point entry as plain strings. ModemApnTable owns a native table
 * pointer and splits cleanup: explicit disposal releases managed parts, and the other path
 * releases native ones.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CoreNET
{
  public class ModemAPN
  {
    /// <summary>
    /// The setters store values as given, null included, and nothing is checked or trimmed.
    /// </summary>
    private string m_Country;
    private string m_Name;
    private string m_APN;
    private string m_Username;
    private string m_Password;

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

    public string Name
    {
      get
      {
        return this.m_Name;
      }
      set
      {
        this.m_Name = value;
      }
    }

    public string APN
    {
      get
      {
        return this.m_APN;
      }
      set
      {
        this.m_APN = value;
      }
    }

    public string User
    {
      get
      {
        return this.m_Username;
      }
      set
      {
        this.m_Username = value;
      }
    }

    public string Password
    {
      get
      {
        return this.m_Password;
      }
      set
      {
        this.m_Password = value;
      }
    }
  }

  public partial class ModemApnTable : IDisposable
  {
    private bool m_Destroy;
    private bool m_LogTrace;
    private unsafe valrarix.CModemAPNTable* m_pNative;
    
    internal unsafe valrarix.CModemAPNTable* GetNativePtr()
    {
      return this.m_pNative;
    }
    
    /// <summary>
    /// This is empty here, and derived classes may override it.
    /// </summary>
    internal virtual void OnPreDestroyNative()
    {
    }
    
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // true comes from Dispose() and releases managed parts; false is the path for any other
      // caller and releases only the native side.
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
      // This tells the runtime not to run a finalizer for this object, since disposal has already
      // run.
      GC.SuppressFinalize(this);
    }
  }
}
