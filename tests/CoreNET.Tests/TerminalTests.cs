using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CoreNET;
using Xunit;

namespace CoreNET.Tests
{
    /// <summary>What the terminal program (003) uses of the server: simulation input, its subscriptions, positions.</summary>
    public class TerminalTests : IDisposable
    {
        private const string GGA = "$GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,408.512,M,47.4,M,1.0,0012*46";
        private const string REPLY = "#VERSION OK";

        private readonly List<string> m_Files = new List<string>();
        private readonly List<IDisposable> m_Owned = new List<IDisposable>();
        private readonly IpcNMEAServer m_Server = new IpcNMEAServer();
        private readonly ushort m_Port;

        public TerminalTests()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            m_Port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            m_Owned.Add(m_Server);
            Assert.True(m_Server.StartServer(m_Port));
        }

        public void Dispose()
        {
            for (int i = m_Owned.Count - 1; i >= 0; i--)
            {
                m_Owned[i].Dispose();
            }
            m_Files.ForEach(File.Delete);
        }

        private string LogFile(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, string.Concat(lines.Select(l => l + "\r\n")));
            m_Files.Add(path);
            return path;
        }

        private IpcNMEAClient Client(List<string> events)
        {
            IpcNMEAClient client = new IpcNMEAClient();
            m_Owned.Add(client);
            Assert.True(client.StartClient("localhost", m_Port));
            void Add(string e) { lock (events) events.Add(e); }
            client.OnNMEAStatusOpened += dev => Add("opened");
            client.OnNMEAStatusClosed += dev => Add("closed");
            client.OnGGAReceivedEvent += gga => Add("GGA");
            client.OnRawLineReceived += (dev, line, binary) => Add("line " + line);
            client.OnRawDataReceived += (dev, data) => Add("bytes");
            return client;
        }

        private static string[] Snapshot(List<string> events)
        {
            lock (events) return events.ToArray();
        }

        private static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(5);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                Thread.Sleep(10);
            }
        }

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
            WaitFor(() => Snapshot(events).Contains("closed"));

            Assert.Equal(new[] { "opened", "line " + GGA, "line " + REPLY, "closed" }, Snapshot(events));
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
            WaitFor(() => Snapshot(events).Contains("closed"));

            // six lines at 20 lines per second: five gaps of 50 ms
            Assert.True(clock.ElapsedMilliseconds >= 240, clock.ElapsedMilliseconds + " ms");
            Assert.Equal(6, Snapshot(events).Count(e => e == "GGA"));
        }

        [Fact]
        public void SimulationReplay_StartsAgainAtTheEnd_UntilTheTerminalDisconnects()
        {
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);
            client.SetNotificiations(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_GGA);

            Assert.True(m_Server.StartFileReader(LogFile(GGA, GGA), true, 200));
            WaitFor(() => Snapshot(events).Count(e => e == "GGA") > 4);
            Assert.DoesNotContain("closed", Snapshot(events));

            m_Server.StopReader();
            WaitFor(() => Snapshot(events).Contains("closed"));
        }

        [Theory]
        [InlineData("$PSIMQ,VER\r\n", "$PSIMQ,VER\r\n")]
        [InlineData("$PSIMQ,VER", "$PSIMQ,VER\r\n")]
        public void TypedCommand_ReachesTheReceiver_AndCountsAsAcknowledged(string typed, string received)
        {
            TcpListener receiver = new TcpListener(IPAddress.Loopback, 0);
            receiver.Start();
            List<string> events = new List<string>();
            IpcNMEAClient client = Client(events);
            client.SetNotificiations(EIpcGroups.COMMAND, IpcGrpCMN.SUB_GRP_ALL);
            client.OnDevCommandSent += (cmd, error) => { lock (events) events.Add("sent " + error); };
            client.OnDevCommandGotAck += cmd => { lock (events) events.Add("ack"); };
            TcpIpMode mode = new TcpIpMode { IpAddress = "127.0.0.1", PortNr = (ushort)((IPEndPoint)receiver.LocalEndpoint).Port };
            m_Owned.Add(mode);
            Assert.True(m_Server.StartTcpIpReader(mode));
            using (TcpClient link = receiver.AcceptTcpClient())
            {
                DeviceCommand command = new DeviceCommand();
                m_Owned.Add(command);
                Assert.True(command.Create(typed));

                Assert.True(m_Server.SendCommand(command));

                byte[] buffer = new byte[received.Length];
                int count = 0;
                link.ReceiveTimeout = 5000;
                while (count < buffer.Length)
                {
                    count += link.GetStream().Read(buffer, count, buffer.Length - count);
                }
                Assert.Equal(received, System.Text.Encoding.ASCII.GetString(buffer));
                WaitFor(() => Snapshot(events).Contains("ack"));
                Assert.Equal(new[] { "sent 0", "ack" }, Snapshot(events));
            }
            receiver.Stop();
        }

        [Theory]
        [InlineData(-33.5125, 33, 30, 45.0)]
        [InlineData(47.376900, 47, 22, 36.84)]
        public void Position_SplitsIntoDegreesMinutesSeconds_AndKeepsTheSign(double value, int deg, int min, double sec)
        {
            CoordWGS84 pos = new CoordWGS84(value, value, 0.0);

            Assert.Equal(value, pos.GetLatitude(out ushort latDeg, out ushort latMin, out double latSec));
            Assert.Equal(value, pos.GetLongitude(out ushort lonDeg, out ushort lonMin, out double lonSec));
            Assert.Equal((deg, min), (latDeg, latMin));
            Assert.Equal((deg, min), (lonDeg, lonMin));
            Assert.Equal(sec, latSec, 6);
            Assert.Equal(sec, lonSec, 6);
        }
    }
}
