/*
 * Drives the server the way a terminal program does and checks what one client sees. The tests
 * cover a file fed as simulated input with status and raw-line subscriptions, a paced file with
 * GGA subscriptions, and a typed command sent to a TCP input. Each test records the client's
 * events as strings through the shared Client helper. After WaitFor sees the final event, it
 * compares a Snapshot copy, so the order of the recorded events is part of what is checked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using CoreNET;
using Xunit;
using static CoreNET.Tests.TestSupport;

namespace CoreNET.Tests
{
    /// <summary>What the terminal program (003) uses of the server: simulation input, its subscriptions, typed commands.</summary>
    public class TerminalTests : ServerTest
    {
        /// <summary>
        /// Fed as a log line; the pacing test counts one GGA event per copy of it.
        /// </summary>
        private const string GGA = "$GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,408.512,M,47.4,M,1.0,0012*46";
        /// <summary>
        /// A line that does not start with '$', still expected to reach the client as a raw line.
        /// </summary>
        private const string REPLY = "#VERSION OK";

        [Fact]
        public void MainWindowSubscriptions_AddUp_AndTheTerminalGetsEveryLineOnce()
        {
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            // the order the terminal program sets them: STATUS with all bits, then its bit 128 once more
            client.SetNotificiations(EIpcGroups.STATUS, UInt32.MaxValue);
            client.SetNotificiations(EIpcGroups.STATUS, 128u);
            client.SetNotificiations(EIpcGroups.RAW, IpcGrpRAW.SUB_RAW_FORMATTED);
            m_Server.FormatRawData(true);

            Assert.True(m_Server.StartFileReader(LogFile(GGA, REPLY), false, 0));
            WaitFor(() => Snapshot(events).Contains("closed File"));

            // Exact equality means one open, each file line once and in file order, then one
            // close. Subscribing STATUS a second time must not double any event, and no other
            // event may appear.
            Assert.Equal(new[] { "opened File", "line " + GGA, "line " + REPLY, "closed File" }, Snapshot(events));
        }

        [Fact]
        public void SimulationSpeed_PacesTheFileInLinesPerSecond()
        {
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);
            client.SetNotificiations(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_GGA);
            Stopwatch clock = Stopwatch.StartNew();

            Assert.True(m_Server.StartFileReader(LogFile(GGA, GGA, GGA, GGA, GGA, GGA), false, 20));
            WaitFor(() => Snapshot(events).Contains("closed File"));

            // six lines at 20 lines per second: five gaps of 50 ms
            Assert.True(clock.ElapsedMilliseconds >= 240, clock.ElapsedMilliseconds + " ms");
            // Each of the six identical lines must yield exactly one GGA event, no more and no
            // fewer.
            Assert.Equal(6, Snapshot(events).Count(e => e.StartsWith("GGA")));
        }

        [Theory]
        [InlineData("$PSIMQ,VER\r\n", "$PSIMQ,VER\r\n")]
        [InlineData("$PSIMQ,VER", "$PSIMQ,VER\r\n")]
        public void TypedCommand_ReachesTheReceiver_AndCountsAsAcknowledged(string typed, string received)
        {
            // The receiver has no answer function and no Lines, so it sends nothing back, and the
            // ack is still expected.
            LoopbackReceiver receiver = Own(new LoopbackReceiver());
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            client.SetNotificiations(EIpcGroups.COMMAND, IpcGrpCMN.SUB_GRP_ALL);
            // These handlers lock the list like the helper's own handlers do, so Snapshot never
            // reads it mid-write.
            client.OnDevCommandSent += (cmd, error) => { lock (events) events.Add("sent " + error); };
            client.OnDevCommandGotAck += cmd => { lock (events) events.Add("ack"); };
            ConnectInput(m_Server, receiver);
            DeviceCommand command = Own(new DeviceCommand());
            Assert.True(command.Create(typed));

            Assert.True(m_Server.SendCommand(command));

            // Waiting for at least the expected byte count and then comparing the whole buffer
            // also catches extra bytes. Both inputs must arrive as '$PSIMQ,VER' plus CR LF, so a
            // command typed without a line end gets one.
            WaitFor(() => receiver.Received.Length >= received.Length);
            Assert.Equal(received, Encoding.ASCII.GetString(receiver.Received));
            WaitFor(() => Snapshot(events).Contains("ack"));
            // 'sent 0' carries the error argument of OnDevCommandSent; the sent event must precede
            // the ack, and nothing else may be recorded.
            Assert.Equal(new[] { "sent 0", "ack" }, Snapshot(events));
        }
    }
}
