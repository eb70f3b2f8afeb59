/*
 * Checks the static TraceLog and ErrorMsg from outside. For TraceLog, the tests cover the level
 * filter, the timestamp format, silence after StopLogging and whether ActivateLog keeps earlier
 * file content. For ErrorMsg, they check which text a code gives in each language, with or without
 * an insert. Both are global, so each test puts the state back: logging is stopped in Dispose and
 * the language is reset in finally.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using CoreNET;
using Xunit;

namespace CoreNET.Tests
{
    public class TraceLogTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the path unique per instance, and xUnit builds a new instance for each
        /// test.
        /// </summary>
        private readonly string m_Path = Path.Combine(Path.GetTempPath(), "trace-" + Guid.NewGuid().ToString("N") + ".log");

        public void Dispose()
        {
            // The logger is static, so it is stopped before the file is deleted so that the next
            // test starts with logging off.
            TraceLog.StopLogging();
            File.Delete(m_Path);
        }

        [Fact]
        public void LogMessage_WritesTimestampedLinesAtOrAboveTheLevel_AndStops()
        {
            TraceLog.ActivateLog(m_Path, true, LogLevel.Info);
            TraceLog.LogMessage("an error", LogLevel.Error);
            TraceLog.LogMessage("some info", LogLevel.Info);
            TraceLog.LogDebug("a debug line");
            TraceLog.LogMessage("chatter", LogLevel.Verbose);
            TraceLog.StopLogging();
            TraceLog.LogMessage("after stop", LogLevel.Error);

            string text = File.ReadAllText(m_Path);
            // With Multiline, ^ and $ match at each line, so a whole line must be the timestamp,
            // then '[Error]', then the message. Because $ matches only before '\n', a '\r' after
            // the message would fail the match.
            Assert.Matches(new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} \[Error\] an error$", RegexOptions.Multiline), text);
            Assert.Contains("[Info] some info", text);
            Assert.DoesNotContain("a debug line", text);
            Assert.DoesNotContain("chatter", text);
            // A message logged after StopLogging must not reach the file, even at Error level.
            Assert.DoesNotContain("after stop", text);
        }

        [Fact]
        public void SetLogLevel_Verbose_WritesEveryLevel()
        {
            TraceLog.ActivateLog(m_Path, true, LogLevel.Error);
            // At Error level a debug line is dropped; after SetLogLevel(Verbose), both Debug and
            // Verbose lines are written.
            TraceLog.LogDebug("hidden");
            TraceLog.SetLogLevel(LogLevel.Verbose);
            TraceLog.LogDebug("shown");
            TraceLog.LogMessage("chatter", LogLevel.Verbose);
            TraceLog.StopLogging();

            string text = File.ReadAllText(m_Path);
            Assert.DoesNotContain("hidden", text);
            Assert.Contains("[Debug] shown", text);
            Assert.Contains("[Verbose] chatter", text);
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void ActivateLog_ClearsTheFileOnlyWhenAsked(bool clear, bool oldLineKept)
        {
            // Earlier content is present before activation: clearing removes it, and otherwise the
            // new line is added after it.
            File.WriteAllText(m_Path, "old line\n");

            TraceLog.ActivateLog(m_Path, clear, LogLevel.Info);
            TraceLog.LogMessage("new line", LogLevel.Info);
            TraceLog.StopLogging();

            string text = File.ReadAllText(m_Path);
            Assert.Equal(oldLineKept, text.Contains("old line"));
            Assert.Contains("new line", text);
        }
    }

    /// <summary>ErrorMsg.Language is global: the classes that compare error texts share one collection.</summary>
    [Collection("ErrorMsg.Language")]
    public class ErrorTextTests
    {
        [Theory]
        [InlineData(Languages.German, 0xC1020002u, "/data/boards.xml", "Die Befehlsdatei /data/boards.xml ist ungültig.")]
        [InlineData(Languages.English, 0xC1020002u, "/data/boards.xml", "The command file /data/boards.xml is invalid.")]
        [InlineData(Languages.English, 0xC1040002u, null, "NTRIP: wrong user or password.")]
        [InlineData(Languages.German, 0xC1031012u, "x", "Warte auf das Bezugssystem der RTCM-Daten.")]
        [InlineData(Languages.German, 0xC1FFFFFFu, null, "Unbekannter Fehler 0xC1FFFFFF.")]
        [InlineData(Languages.English, 0xC1FFFFFFu, "x", "Unknown error 0xC1FFFFFF.")]
        public void GetErrorText_InTheSetLanguage_WithTheInsert(Languages language, uint code, string insert, string expected)
        {
            try
            {
                ErrorMsg.Language = language;
                // A null insert selects the one-argument overload. The 'x' insert leaves texts
                // without a place for it unchanged, and an unknown code is shown as 0x plus eight
                // uppercase hex digits.
                Assert.Equal(expected, insert == null ? ErrorMsg.GetErrorText(code) : ErrorMsg.GetErrorText(code, insert));
            }
            finally
            {
                // English is restored even when the assertion throws, so other tests see the same
                // language.
                ErrorMsg.Language = Languages.English;
            }
        }
    }
}
