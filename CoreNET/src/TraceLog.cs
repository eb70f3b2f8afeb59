using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CoreNET
{
  /// <summary>
  /// Convenience wrapper for the sole purpose of having a trace log for debug purposes.
  /// </summary>
  public partial class TraceLog
  {
    /// <summary>
    /// Any level not listed, including unknown enum values, maps to the error level.
    /// </summary>
    private static valrarix.CLogger.LogLevel asNativeLevel(LogLevel level)
    {
      switch (level)
      {
        case LogLevel.Verbose:
          return valrarix.CLogger.LogLevel.TraLog_Verbose;
        case LogLevel.Info:
          return valrarix.CLogger.LogLevel.TraLog_Info;
        default:
          if (level != LogLevel.Debug)
            return valrarix.CLogger.LogLevel.TraLog_Error;
          return valrarix.CLogger.LogLevel.TraLog_Debug;
      }
    }

    /// <summary>
    /// Activate logging to file.
    /// </summary>
    public static unsafe void ActivateLog(string filePath, [MarshalAs(UnmanagedType.U1)] bool clearExisting, LogLevel logLevel)
    {
      // A null path leaves logging untouched; no log file is opened and the level is not changed.
      if (null == filePath)
        return;
      IntPtr hglobalUni = Marshal.StringToHGlobalUni(filePath);
      // The flag goes over as 1 or 0, so clearExisting true empties the existing file.
      Module1.Logger_Open((char*) hglobalUni.ToPointer(), (uint) (clearExisting ? 1 : 0));
      Marshal.FreeHGlobal(hglobalUni);
      // The level is set after the file is opened, so the level applies to the new log.
      Module1.Logger_SetLevel(TraceLog.asNativeLevel(logLevel));
      // The entry assembly is null when the host is unmanaged; then the version line is skipped.
      Assembly entryAssembly = Assembly.GetEntryAssembly();
      if (null == entryAssembly)
        return;
      TraceLog.LogMessage(entryAssembly.GetName().Name + " - V" + entryAssembly.GetName().Version, logLevel);
    }

    public static void StopLogging()
    {
      Module1.Logger_Stop();
    }

    public static void SetLogLevel(LogLevel lv)
    {
      Module1.Logger_SetLevel(TraceLog.asNativeLevel(lv));
    }

    public static void LogDebug(string msg)
    {
      TraceLog.LogMessage(msg, LogLevel.Debug);
    }

    /// <summary>
    /// Writes one timestamped line if logging is on and the level is at or above the set level.
    /// </summary>
    public static void LogMessage(string msg, LogLevel level)
    {
      valrarix.CLogger.Write(TraceLog.asNativeLevel(level), msg);
    }
  }
}
