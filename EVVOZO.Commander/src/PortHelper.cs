using System;
using System.IO.Ports;

namespace EVVOZO.Commander
{
  /// <summary>
  /// For storing general information for serial and TCP port.
  /// </summary>
  public class PortInfo
  {
    /// <summary>
    /// Name
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Description
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Equality uses Name only. An instance with a null Name is never equal to anything, itself
    /// included.
    /// </summary>
    public override bool Equals(object rhs)
    {
      PortInfo other = rhs as PortInfo;
      return (other != null) && (Name != null) && other.Name == Name;
    }

    public override int GetHashCode()
    {
      if (Name != null)
      {
        return Name.GetHashCode();
      }

      // A null Name falls back to the reference hash, which agrees with such instances never being
      // equal.
      return base.GetHashCode();
    }
  }

  /// <summary>
  /// Helper class for handling Port configurations.
  /// </summary>
  internal class PortHelper
  {
    /// <summary>
    /// Returns baud rate list including GNSS board address baud rates.
    /// </summary>
    public static string[] GetBaudList()
    {
      // The first two entries repeat later ones and the empty entry only separates the groups;
      // GetBaudRate turns that empty entry into 9600.
      return new string[]
      {
        "9600",   //std UART Bare protocol baud rate
        "115200", //std UART Binary protocol baud rate
        "",       //separator
        "4800",
        "9600",
        "19200",
        "38400",
        "57600",
        "115200",
        "230400",
        "460800",
        "921600"
      };
    }

    /// <summary>
    /// Returns DataBits list.
    /// </summary>
    public static string[] GetDataBitsList()
    {
      return new string[] { "7", "8" };
    }

    /// <summary>
    /// Returns StopBits list.
    /// </summary>
    public static string[] GetStopBitsList()
    {
      // The entries are enum names so that GetStopBits can parse them back. StopBits.None is not
      // offered.
      return new string[]
        {
          StopBits.One.ToString(),
          StopBits.OnePointFive.ToString(),
          StopBits.Two.ToString()
        };
    }

    /// <summary>
    /// Returns Parity list.
    /// </summary>
    public static string[] GetParityList()
    {
      // Parity has five names: None, Odd, Even, Mark, Space. The guard keeps the array at 5
      // entries, and any slot not filled stays null.
      int index = 0;
      var results = new string[5];
      foreach (string item in Enum.GetNames(typeof(Parity)))
      {
        if (index < 5)
          results[index++] = item;
      }
      return results;
    }

    /// <summary>
    /// Returns the baud rate for the given string value.
    /// If invalid 9600 is returned.
    /// </summary>
    /// <param name="value">the baud rate</param>
    public static uint GetBaudRate(string value)
    {
      uint uiValue;
      // Any value that parses is returned unchecked, 0 included.
      if (!UInt32.TryParse(value, out uiValue))
        return 9600;
      return uiValue;
    }

    /// <summary>
    /// Returns the data bits for the given string value.
    /// If invalid 8 is returned.
    /// </summary>
    /// <param name="value">the data bits</param>
    public static byte GetDataBits(string value)
    {
      byte byteValue;
      if (Byte.TryParse(value, out byteValue))
      {
        if (7 == byteValue || 8 == byteValue)
          return byteValue;
      }
      return 8;
    }

    /// <summary>
    /// Returns the stop bits for the given string value.
    /// If invalid StopBits.One is returned.
    /// </summary>
    /// <param name="value">the stop bits</param>
    public static StopBits GetStopBits(string value)
    {
      StopBits stopBits;
      // Enum.TryParse is case-sensitive here and also accepts numeric text, so "0" yields
      // StopBits.None.
      if (!Enum.TryParse<StopBits>(value, out stopBits))
        return StopBits.One; //set default
      return stopBits;
    }

    /// <summary>
    /// Returns the parity for the given string value.
    /// If invalid Parity.None is returned.
    /// </summary>
    /// <param name="value">the parity</param>
    public static Parity GetParity(string value)
    {
      Parity parity;
      if (!Enum.TryParse<Parity>(value, out parity))
        return Parity.None; //Set default
      return parity;
    }

    /// <summary>
    /// Returns the TCP port for the given string value.
    /// If invalid 0 is returned.
    /// </summary>
    /// <param name="value">the TCP port</param>
    public static ushort GetTcpPort(string value)
    {
      ushort usValue;
      // Text outside 0..65535 or not a number gives 0.
      if (!UInt16.TryParse(value, out usValue))
        return 0;
      return usValue;
    }
  }
}
