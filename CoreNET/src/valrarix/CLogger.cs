using System;
using System.Globalization;
using System.IO;

namespace valrarix
{
    /// <summary>
    /// The trace log: one text file, one timestamped line per message. A message is written when
    /// its level is at or above the set level (Error is the highest, Verbose the lowest: numerically
    /// a level at most the set one).
    /// </summary>
    internal static partial class CLogger
    {
        private static readonly object s_Lock = new object();
        private static StreamWriter s_Writer;
        private static LogLevel s_MaxLevel = LogLevel.TraLog_Error;

        internal static void Open(string path, bool clear)
        {
            lock (s_Lock)
            {
                Stop();
                try
                {
                    s_Writer = new StreamWriter(new FileStream(path, clear ? FileMode.Create : FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                    s_Writer.AutoFlush = true;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
                {
                    s_Writer = null;
                }
            }
        }

        internal static void SetLevel(LogLevel maxLevel)
        {
            lock (s_Lock)
            {
                s_MaxLevel = maxLevel;
            }
        }

        internal static void Stop()
        {
            lock (s_Lock)
            {
                s_Writer?.Dispose();
                s_Writer = null;
            }
        }

        internal static void Write(LogLevel level, string message)
        {
            lock (s_Lock)
            {
                if (s_Writer == null || level > s_MaxLevel)
                {
                    return;
                }
                s_Writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " [" + level.ToString().Substring(7) + "] " + message);
            }
        }
    }
}
