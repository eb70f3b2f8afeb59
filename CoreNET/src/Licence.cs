/*
 * Static properties report global licence flags straight from native calls. Each instance keeps
 * one LicInfo that native code refreshes through FireLicenceChanged, and the handlers of
 * OnLicenceChanged are then called with it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CoreNET
{
  public partial class Licence : NetLicenceHandleBase
  {
    /// <summary>
    /// This LicInfo object is kept for the life of the instance. FireLicenceChanged overwrites it
    /// in place, so CurrentLicence and every handler see the same object.
    /// </summary>
    private LicInfo m_CurrLicInfo = new LicInfo();
    private LicenceChanged m_LicenceChanged;
    
    [SpecialName]
    protected void raise_OnLicenceChanged(LicInfo value0)
    {
      // The delegate is copied into a local first, so a handler removed on another thread between
      // the check and the call cannot leave a null to invoke.
      LicenceChanged onLicenceChanged = this.m_LicenceChanged;
      if (onLicenceChanged != null)
        onLicenceChanged(value0);
    }
    
    internal unsafe void FireLicenceChanged(valrarix.CLicInfo* licInfo)
    {
      // This runs even when no handler is attached, so CurrentLicence stays current.
      this.m_CurrLicInfo.FromNative(licInfo);
      LicenceChanged onLicenceChanged = this.m_LicenceChanged;
      if (null == onLicenceChanged)
        return;
      onLicenceChanged(this.m_CurrLicInfo);
    }
    
    public event LicenceChanged OnLicenceChanged
    {
      // Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
      // handler.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.m_LicenceChanged = (LicenceChanged) Delegate.Combine((Delegate) this.m_LicenceChanged, (Delegate) value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.m_LicenceChanged = (LicenceChanged) Delegate.Remove((Delegate) this.m_LicenceChanged, (Delegate) value);
      }
    }

    public static bool IsValidLic
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return Module1.aey();
      }
    }

    public static bool IsLocked
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return Module1.aex();
      }
    }

    public static bool IsSignedUp
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return Module1.aew();
      }
    }

    public static bool IsDemoMode
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return Module1.aev();
      }
    }

    public static bool IsProMode
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return Module1.aeu();
      }
    }

    public static bool IsFullMode
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return Module1.aet();
      }
    }

    public unsafe bool IsDemoExpired
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        // Without a valid native handle this reports false instead of calling native code.
        if (!this.HasValidPtr())
          return false;
        return Module1.aes((valrarix.CLicence*) this.GetNativePtr());
      }
    }

    public LicInfo CurrentLicence
    {
      get
      {
        return this.m_CurrLicInfo;
      }
    }
  }
}
