/*
 * Drives the IpcNMEAServer from the ServerTest base (m_Server on m_Port) with log files and
 * loopback TCP receivers, and checks what subscribed IpcNMEAClients get. Client(events) yields a
 * client whose events are recorded as strings such as "opened File" or "GGA RTKFloat", and
 * Snapshot copies that list for assertions while events may still be arriving. Most tests
 * subscribe a client first, then start an input, wait for "closed File" or a count, and compare
 * the recorded sequence. Other tests cover logging to file, raw data, sending commands, and the
 * round trip of the serial and TCP settings objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CoreNET;
using Xunit;
using static CoreNET.Tests.TestSupport;

namespace CoreNET.Tests
{
    /// <summary>The reader server, its inputs and its clients, on loopback.</summary>
    public class ServerTests : ServerTest
    {
        /// <summary>
        /// The fix-quality field 5 in this GGA is what the events report as "GGA RTKFloat".
        /// </summary>
        private const string GGA = "$GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,408.512,M,47.4,M,1.0,0012*46";
        private const string GSA = "$GPGSA,A,3,02,05,12,13,15,18,25,29,,,,,1.6,0.9,1.3*39";
        private const string GSV1 = "$GPGSV,3,1,09,02,45,120,44,05,62,045,47,12,30,200,40,13,18,300,35*79";
        private const string GSV2 = "$GPGSV,3,2,09,15,75,090,49,18,22,160,38,20,10,250,30,25,40,020,42*76";
        private const string GSV3 = "$GPGSV,3,3,09,29,55,310,45*48";
        private const string RMC = "$GPRMC,120300.00,A,4722.61400,N,00832.50200,E,2.92,45.0,131226,2.1,E,R*26";
        private const string GST = "$GPGST,120300.00,0.012,0.015,0.010,37.5,0.011,0.009,0.021*6A";
        private const string HDT = "$GPHDT,45.0,T*04";
        /// <summary>
        /// One epoch: the GSA lists eight satellites in use, and the three GSV parts list nine in
        /// view.
        /// </summary>
        private static readonly string[] Epoch = { GGA, GSA, GSV1, GSV2, GSV3, RMC, GST, HDT };

        private static unsafe valrarix.NmeaServer Native(IpcNMEAServer server)
        {
            // Reaches the valrarix.NmeaServer behind the wrapper through its native pointer, for
            // members the tests need that the wrapper does not offer (MissingSeconds,
            // WriteToInput).
            return valrarix.Heap.Get<valrarix.NmeaServer>(server.GetNativePtr());
        }

        [Fact]
        public void LogFileReadEndToEnd_GivesTheEventsInOrder()
        {
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            client.SetNotificiations(EIpcGroups.NMEA, IpcGrpCMN.SUB_GRP_ALL);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_OPENED | IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);

            // With false and 0 the file is read once, so its end produces "closed File"; the pause
            // test uses true and 400, which replays it.
            Assert.True(m_Server.StartFileReader(LogFile(Epoch), false, 0));
            WaitFor(() => Snapshot(events).Contains("closed File"));

            // "GSV cycle" follows the third GSV part, once the cycle is complete.
            Assert.Equal(new[]
            {
                "opened File", "GGA RTKFloat", "GSA", "GSV", "GSV", "GSV", "GSV cycle", "RMC", "GST", "HDT", "closed File"
            }, Snapshot(events));
            Assert.Equal(EDeviceSources.Offline, m_Server.InputSource);
        }

        [Fact]
        public void GsvCycle_CarriesTheSatellitesAndThoseInUse()
        {
            List<GSVString> cycles = new List<GSVString>();
            IpcNMEAClient client = Client(new List<string>());
            client.OnGSVCompleteEvent += gsv => { lock (cycles) cycles.Add(gsv); };
            client.SetNotificiations(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_GSV_CYCLE);

            Assert.True(m_Server.StartFileReader(LogFile(GSA, GSV1, GSV2, GSV3), false, 0));
            // The handler runs on the client's event thread, hence the lock around the list.
            WaitFor(() => { lock (cycles) return cycles.Count == 1; });

            GSVString cycle = cycles[0];
            Assert.True(cycle.IsComplete);
            Assert.Equal(9, cycle.SatellitesInView);
            Assert.Equal(8, cycle.SatellitesInUse);
            for (ushort i = 0; i < 9; i++)
            {
                Assert.True(cycle.GetSatelliteInfo(i, out GSVSatData sat));
                // The GSA lists every GSV satellite except PRN 20, so only that one is not in use,
                // which matches SatellitesInUse of 8.
                Assert.Equal(sat.prn != 20, sat.inUse);
            }
        }

        [Fact]
        public void InvalidSentence_GoesToTheGenericEventOnly()
        {
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            client.SetNotificiations(EIpcGroups.NMEA, IpcGrpCMN.SUB_GRP_ALL);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);

            // a wrong checksum, then a sentence type that has no event of its own
            Assert.True(m_Server.StartFileReader(LogFile(GGA.Replace("*46", "*47"), "$GPZDA,120300.00,13,12,2026,00,00*6A", "not NMEA"), false, 0));
            WaitFor(() => Snapshot(events).Contains("closed File"));

            // The line "not NMEA" raises no event at all, so only two generic "NMEA" entries
            // precede the close.
            Assert.Equal(new[] { "NMEA", "NMEA", "closed File" }, Snapshot(events));
        }

        [Fact]
        public void ParseNmeaAsciiOff_SendsNoSentences_ButTheRawLines()
        {
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            client.SetNotificiations(EIpcGroups.NMEA, IpcGrpCMN.SUB_GRP_ALL);
            client.SetNotificiations(EIpcGroups.RAW, IpcGrpRAW.SUB_RAW_FORMATTED);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);

            // Parsing off and formatted raw output on: the client sees each line as raw text and
            // no sentence events.
            m_Server.ParseNmeaAscii = false;
            m_Server.FormatRawData(true);
            Assert.True(m_Server.StartFileReader(LogFile(GGA, RMC), false, 0));
            WaitFor(() => Snapshot(events).Contains("closed File"));

            Assert.False(m_Server.ParseNmeaAscii);
            Assert.Equal(new[] { "line " + GGA, "line " + RMC, "closed File" }, Snapshot(events));
        }

        [Fact]
        public void TcpInput_ReadsFromTheReceiverUntilItCloses()
        {
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            client.SetNotificiations(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_GGA);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_OPENED | IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);
            // Not passed to Own, because the test disposes the receiver itself to close the
            // connection.
            LoopbackReceiver receiver = new LoopbackReceiver();

            ConnectInput(m_Server, receiver);
            Assert.Equal(EDeviceSources.TcpIp, m_Server.InputSource);
            // Three lines go out, but only GGA is subscribed, so exactly two events are expected.
            receiver.Send(GGA + "\r\n" + RMC + "\r\n" + GGA + "\r\n");
            WaitFor(() => Snapshot(events).Count(e => e.StartsWith("GGA")) == 2);
            receiver.Dispose();
            WaitFor(() => Snapshot(events).Contains("closed TcpIp"));

            Assert.Equal(new[] { "opened TcpIp", "GGA RTKFloat", "GGA RTKFloat", "closed TcpIp" }, Snapshot(events));
            Assert.Equal(EDeviceSources.Offline, m_Server.InputSource);
        }

        [Theory]
        [InlineData("127.0.0.1", true)]
        [InlineData("", false)]
        public void TcpInput_WithoutAReceiver_DoesNotOpen(string host, bool withPort)
        {
            // First case: a free port with nothing listening; second: no host and port 0.
            // ConnectTimeout bounds the wait in the first case.
            TcpIpMode mode = new TcpIpMode { HostName = host, PortNr = withPort ? FreePort() : (ushort)0, ConnectTimeout = 500 };

            Assert.False(m_Server.StartTcpIpReader(mode));
            Assert.Equal(EDeviceSources.Offline, m_Server.InputSource);
        }

        [Fact]
        public void PauseResumeAndStop_HoldContinueAndEndTheInput()
        {
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            client.SetNotificiations(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_GGA);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);
            int Count() => Snapshot(events).Count(e => e.StartsWith("GGA"));

            // Replaying with 400, so the input keeps running until it is stopped.
            Assert.True(m_Server.StartFileReader(LogFile(Epoch), true, 400));
            WaitFor(() => Count() >= 2);
            m_Server.PauseReader();
            // The 100 ms wait lets an event already on its way arrive before the count is taken;
            // the count must then stay the same for 300 ms.
            Thread.Sleep(100);
            int paused = Count();
            Thread.Sleep(300);
            Assert.Equal(paused, Count());

            m_Server.ResumeReader();
            WaitFor(() => Count() >= paused + 2);
            Assert.DoesNotContain("closed File", Snapshot(events)); // replay starts the file again at its end

            m_Server.StopReader();
            // InputSource is Offline as soon as StopReader returns, while "closed File" can arrive
            // later.
            Assert.Equal(EDeviceSources.Offline, m_Server.InputSource);
            WaitFor(() => Snapshot(events).Contains("closed File"));
            int stopped = Count();
            Thread.Sleep(200);
            // No GGA may arrive once the reader has stopped.
            Assert.Equal(stopped, Count());
        }

        [Fact]
        public void Client_GetsOnlyTheGroupsAndSubBitsItSubscribed()
        {
            List<string> statusOnly = new List<string>();
            List<string> ggaOnly = new List<string>();
            List<string> cleared = new List<string>();
            Client(statusOnly).SetNotificiations(EIpcGroups.STATUS, IpcGrpCMN.SUB_GRP_ALL);
            Client(ggaOnly).SetNotificiations(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_GGA);
            // The third client subscribes to all NMEA and then clears it again, leaving only the
            // input-closed status.
            IpcNMEAClient third = Client(cleared);
            third.SetNotificiations(EIpcGroups.NMEA, IpcGrpCMN.SUB_GRP_ALL);
            third.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);
            third.ClearNotificiations(EIpcGroups.NMEA, IpcGrpCMN.SUB_GRP_ALL);

            Assert.True(m_Server.StartFileReader(LogFile(Epoch), false, 0));
            WaitFor(() => Snapshot(statusOnly).Contains("closed File") && Snapshot(cleared).Contains("closed File"));
            // Each client receives its events independently, so the GGA-only client is waited for
            // separately.
            WaitFor(() => Snapshot(ggaOnly).Length == 1);

            Assert.Equal(new[] { "opened File", "closed File" }, Snapshot(statusOnly));
            Assert.Equal(new[] { "GGA RTKFloat" }, Snapshot(ggaOnly));
            Assert.Equal(new[] { "closed File" }, Snapshot(cleared));
        }

        [Fact]
        public void SilentInput_RaisesDataMissing_AndAStoppedSentenceType_NmeaMissing()
        {
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_DATA_MISSING | IpcGrpSTATUS.SUB_STATUS_NMEA_MISSING);
            // Makes the missing checks fire after one second without data.
            Native(m_Server).MissingSeconds = 1;
            LoopbackReceiver receiver = Own(new LoopbackReceiver());
            ConnectInput(m_Server, receiver);

            // one RMC, then GGA only: RMC is missing while data still comes
            receiver.Send(RMC + "\r\n");
            // GGA keeps arriving from Lines while RMC came only once, so RMC becomes the missing
            // type while data still flows.
            receiver.Lines = new[] { GGA };
            WaitFor(() => Snapshot(events).Any(e => e.StartsWith("missing")));
            // Empty lines stop all input, which the final wait needs for "data missing".
            receiver.Lines = new string[0];
            // "missing " is eight characters, so Substring(8) leaves the decimal mask.
            uint missingMask = uint.Parse(Snapshot(events).First(e => e.StartsWith("missing")).Substring(8));
            Assert.True(NMEAString.IsTypeSetInMask(NMEATypes.RMC, missingMask));
            Assert.False(NMEAString.IsTypeSetInMask(NMEATypes.GGA, missingMask));
            Assert.DoesNotContain("data missing", Snapshot(events));

            // then nothing at all
            WaitFor(() => Snapshot(events).Contains("data missing"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SaveNmeaDataLog_WritesWhatCameIn(bool addTimestamp)
        {
            List<string> events = new List<string>();
            Client(events).SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);
            string log = LogFile();
            // The middle line is not NMEA, and the log must hold it as well.
            string input = LogFile(GGA, "reply to a command", RMC);

            // 0 means success; passing null later closes the log.
            Assert.Equal(0u, m_Server.SaveNmeaDataLog(log, addTimestamp));
            Assert.True(m_Server.StartFileReader(input, false, 0));
            WaitFor(() => Snapshot(events).Contains("closed File"));
            Assert.Equal(0u, m_Server.SaveNmeaDataLog(null, false));

            if (addTimestamp)
            {
                string[] lines = File.ReadAllLines(log);
                // The prefix "yyyy-MM-dd HH:mm:ss.fff " has 10 + 1 + 12 + 1 = 24 characters, so
                // Substring(24) leaves the original line.
                Assert.Equal(File.ReadAllLines(input), lines.Select(l => l.Substring(24)));
                Assert.All(lines, l => Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} ", l));
            }
            else
            {
                // Without timestamps, the log matches the input byte for byte.
                Assert.Equal(File.ReadAllBytes(input), File.ReadAllBytes(log));
            }
        }

        [Fact]
        public void SaveNmeaDataLog_ToAnUnwritablePath_ReturnsTheFileError()
        {
            // The directory does not exist, so the call returns the INPUT_FILE code instead of
            // throwing.
            Assert.Equal(valrarix.ErrorTexts.INPUT_FILE, m_Server.SaveNmeaDataLog(Path.Combine(Path.GetTempPath(), "no-such-dir-4711", "log.nmea"), false));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RawData_ComesAsBytesOrAsFormattedLines(bool formatted)
        {
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            MemoryStream bytes = new MemoryStream();
            List<string> lines = new List<string>();
            client.OnRawDataReceived += (dev, data) => { Assert.Equal(EDeviceSources.File, dev); bytes.Write(data, 0, data.Length); };
            client.OnRawLineReceived += (dev, text, wasBinary) => lines.Add((wasBinary ? "binary " : "") + text);
            client.SetNotificiations(EIpcGroups.RAW, IpcGrpCMN.SUB_GRP_ALL);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);
            // The file stores U+00FF as the UTF-8 bytes C3 BF, so the formatted line reads "01 C3
            // BF" and is marked binary.
            string input = LogFile(GGA, "\u0001\u00ff", RMC);

            m_Server.FormatRawData(formatted);
            Assert.True(m_Server.StartFileReader(input, false, 0));
            WaitFor(() => Snapshot(events).Contains("closed File"));

            if (formatted)
            {
                Assert.Equal(new[] { GGA, "binary 01 C3 BF", RMC }, lines);
                Assert.Equal(0, bytes.Length);
            }
            else
            {
                Assert.Equal(File.ReadAllBytes(input), bytes.ToArray());
                Assert.Empty(lines);
            }
        }

        [Fact]
        public void StartServer_OnAPortInUse_AndAMissingFile_Fail_AndDisposeFreesThePort()
        {
            using (IpcNMEAServer second = new IpcNMEAServer())
            {
                // m_Server already holds m_Port, so a second server cannot bind it.
                Assert.False(second.StartServer(m_Port));
            }
            Assert.False(m_Server.StartFileReader(Path.Combine(Path.GetTempPath(), "no-such-file-4711.nmea"), false, 0));
            Assert.Equal(EDeviceSources.Offline, m_Server.InputSource);

            // After Dispose, the port is free again, and a new server can start on it.
            m_Server.Dispose();
            using (IpcNMEAServer next = new IpcNMEAServer())
            {
                Assert.True(next.StartServer(m_Port));
            }
        }

        [Fact]
        public void SentCommand_ReachesTheTcpReceiver_AndIsEchoed_ButNotToAFile()
        {
            List<byte[]> echoed = new List<byte[]>();
            IpcNMEAClient client = Client(new List<string>());
            client.OnDevCmdForwardData += (dev, data) => { lock (echoed) echoed.Add(data); };
            client.SetNotificiations(EIpcGroups.RAW, IpcGrpRAW.SUB_RAW_SEND_ECHO);
            // Without an input, the write fails.
            Assert.False(Native(m_Server).WriteToInput(new byte[] { 1 }));
            LoopbackReceiver receiver = Own(new LoopbackReceiver());
            ConnectInput(m_Server, receiver);

            using (DeviceCommand cmd = new DeviceCommand())
            {
                Assert.True(cmd.Create("LOG VERSION"));
                Assert.True(m_Server.SendCommand(cmd));
            }
            // "LOG VERSION" is 11 characters, and the CR LF ending makes 13 bytes.
            WaitFor(() => receiver.Received.Length >= 13);
            Assert.Equal("LOG VERSION\r\n", Encoding.ASCII.GetString(receiver.Received));
            WaitFor(() => { lock (echoed) return echoed.Count == 1; });
            // The echo, subscribed through SUB_RAW_SEND_ECHO, carries the same bytes as the
            // receiver got.
            Assert.Equal("LOG VERSION\r\n", Encoding.ASCII.GetString(echoed[0]));
        }

        [Fact]
        public void SerialMode_SerializeReadsBack_AndAForeignStringChangesNothing()
        {
            SerialMode mode = new SerialMode
            {
                PortName = "/dev/ttyUSB0", BaudRate = 115200, DataBits = 7, StopBits = System.IO.Ports.StopBits.Two,
                Parity = System.IO.Ports.Parity.Even, FlowControl = FlowCtrl.Hardware
            };
            SerialMode copy = new SerialMode();
            copy.Deserialize(mode.Serialize());

            // Serializing the copy gives the same string, so every field survived the round trip.
            Assert.Equal(mode.Serialize(), copy.Serialize());
            Assert.Equal(System.IO.Ports.StopBits.Two, copy.StopBits);
            Assert.Equal(System.IO.Ports.Parity.Even, copy.Parity);
            Assert.Equal(FlowCtrl.Hardware, copy.FlowControl);
            Assert.Equal((byte)7, copy.DataBits);

            // A string the format cannot read leaves all fields as they were.
            copy.Deserialize("COM3 at 9600");
            Assert.Equal(mode.Serialize(), copy.Serialize());
            mode.Dispose();
            copy.Dispose();
        }

        [Theory]
        [InlineData("COM1", 9600u, (byte)8, true)]
        [InlineData("", 9600u, (byte)8, false)]
        [InlineData("COM1", 0u, (byte)8, false)]
        [InlineData("COM1", 9600u, (byte)9, false)]
        public void SerialMode_IsValid_NeedsPortBaudRateAndDataBits(string port, uint baud, byte dataBits, bool valid)
        {
            using (SerialMode mode = new SerialMode { PortName = port, BaudRate = baud, DataBits = dataBits })
            {
                Assert.Equal(valid, mode.IsValid);
            }
        }

        [Theory]
        [InlineData("receiver.local", "", "receiver.local", "")]
        [InlineData("", "192.168.1.20", "", "192.168.1.20")]
        public void TcpIpMode_SerializeReadsBack_ByNameOrByAddress(string host, string ip, string hostBack, string ipBack)
        {
            // Only one of host name and address is set, and only that one comes back.
            using (TcpIpMode mode = new TcpIpMode { HostName = host, IpAddress = ip, PortNr = 5017, ConnectTimeout = 1500 })
            using (TcpIpMode copy = new TcpIpMode())
            {
                copy.Deserialize(mode.Serialize());

                Assert.Equal(hostBack, copy.HostName);
                Assert.Equal(ipBack, copy.IpAddress);
                Assert.Equal((ushort)5017, copy.PortNr);
                Assert.Equal(1500u, copy.ConnectTimeout);

                // Null resets the address to empty and the port to 0.
                copy.Deserialize(null);
                Assert.Equal(string.Empty, copy.IpAddress);
                Assert.Equal((ushort)0, copy.PortNr);
            }
        }
    }
}
