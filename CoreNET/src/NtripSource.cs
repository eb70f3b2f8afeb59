/*
 * NtripSource is a plain holder for one source-table entry: ten string fields and one flag. Each
 * property reads or writes its field directly with no checks, so null and empty values pass
 * through unchanged.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CoreNET
{
  /// <summary>
  /// Holds a specific NTRIP opensource entry.
  /// </summary>
  public class NtripSource
  {
    /// <summary>
    /// This field is exposed as MountPoint, whose casing differs from the field name.
    /// </summary>
    private string m_Mountpoint;
    private string m_Identifier;
    private string m_Format;
    /// <summary>
    /// This field is exposed as FmtDetails.
    /// </summary>
    private string m_FormatDetails;
    /// <summary>
    /// This field is exposed as NavSystem.
    /// </summary>
    private string m_NavigationSystem;
    private string m_Network;
    private string m_Country;
    private string m_Generator;
    private string m_Compression;
    private string m_Authentication;
    /// <summary>
    /// This field is exposed as SendNmea; see the marshalling note on its accessors.
    /// </summary>
    private bool m_SendNmea;

    public string MountPoint
    {
      get
      {
        return this.m_Mountpoint;
      }
      set
      {
        this.m_Mountpoint = value;
      }
    }

    public string Identifier
    {
      get
      {
        return this.m_Identifier;
      }
      set
      {
        this.m_Identifier = value;
      }
    }

    public string Format
    {
      get
      {
        return this.m_Format;
      }
      set
      {
        this.m_Format = value;
      }
    }

    public string FmtDetails
    {
      get
      {
        return this.m_FormatDetails;
      }
      set
      {
        this.m_FormatDetails = value;
      }
    }

    public string NavSystem
    {
      get
      {
        return this.m_NavigationSystem;
      }
      set
      {
        this.m_NavigationSystem = value;
      }
    }

    public string Network
    {
      get
      {
        return this.m_Network;
      }
      set
      {
        this.m_Network = value;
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

    public string Generator
    {
      get
      {
        return this.m_Generator;
      }
      set
      {
        this.m_Generator = value;
      }
    }

    public string Compression
    {
      get
      {
        return this.m_Compression;
      }
      set
      {
        this.m_Compression = value;
      }
    }

    public string Authentication
    {
      get
      {
        return this.m_Authentication;
      }
      set
      {
        this.m_Authentication = value;
      }
    }

    public bool SendNmea
    {
      // U1 marshals the value as a single byte when it crosses to native code, 0 for false and 1
      // for true.
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        return this.m_SendNmea;
      }
      // The setter's parameter uses the same one-byte form, so reads and writes match.
      [param: MarshalAs(UnmanagedType.U1)] set
      {
        this.m_SendNmea = value;
      }
    }
  }
}
