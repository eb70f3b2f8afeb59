/*
 * Exercises CoreNET's NTRIP support against an NtripCasterStub on loopback, which serves two mount
 * points from the same RTCM 3 file, and against small TcpListener servers that send broken
 * answers. The caster-list and source-table tests call NtripTable directly. The client tests start
 * an IpcNMEAServer, optionally fed by a LoopbackReceiver, together with a subscribed
 * IpcNMEAClient. That client's opened, closed and failed callbacks push strings into one shared
 * queue, and the tests read them back in order through NextStatus. The Rtcm3Parser tests feed the
 * same file in chunks, once with garbage and a damaged frame.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CoreNET;
using Stubs;
using valrarix;
using Xunit;
using static CoreNET.Tests.TestSupport;

namespace CoreNET.Tests
{
    /// <summary>
    /// NTRIP against the caster stand-in on loopback: caster lists, source tables, the server's
    /// NTRIP client with auto-connect, and the RTCM 3 framing.
    /// </summary>
    [Collection("ErrorMsg.Language")]
    public class NtripTests : LoopbackTest
    {
        private const string USER = "user", PASSWORD = "secret";
        /// <summary>
        /// GGA_FIX and GGA_FAR differ in latitude by 0.6 arc minutes (5231.200 against 5231.800),
        /// about 1111 m at 1852 m per minute, which the distance test needs to exceed its 500 m
        /// limit; their fix-quality fields also differ.
        /// </summary>
        private const string GGA_FIX = "$GPGGA,120000.00,5231.200,N,01324.000,E,4,12,0.6,34.5,M,39.1,M,1.0,0001*7B";
        private const string GGA_FAR = "$GPGGA,120001.00,5231.800,N,01324.000,E,1,12,0.6,34.5,M,39.1,M,,*5B";
        /// <summary>
        /// Filled from the client's event callbacks and drained by NextStatus; the blocking
        /// collection lets a test wait with a timeout instead of polling.
        /// </summary>
        private readonly BlockingCollection<string> m_Status = new BlockingCollection<string>();

        private static string RtcmFile() => RepoFile("stubs", "data", "rtcm3.bin");

        private NtripCasterStub StartCaster()
        {
            // Port 0 lets the system pick a free port, which the tests read back from caster.Port;
            // only VRS sets Nmea, which the source-table test and the GGA forwarding test both
            // rely on.
            return Own(new NtripCasterStub(0, USER, PASSWORD, new[]
            {
                new NtripCasterStub.Mount { Name = "TEST", RtcmFile = RtcmFile() },
                new NtripCasterStub.Mount { Name = "VRS", RtcmFile = RtcmFile(), Nmea = true },
            }) { Interval = 100 });
        }

        /// <summary>Server with a client that reports the NTRIP status into m_Status; the receiver (if any) as its input.</summary>
        private IpcNMEAServer StartServer(LoopbackReceiver receiver, out IpcNMEAClient client)
        {
            IpcNMEAServer server = StartServer(out ushort port);
            // Registered before anything else so that an auto-connect loop started by a test is
            // stopped when the test ends, even if an assertion fails first.
            AtEnd(server.StopNtripAutoConnect);
            client = Client(port);
            // Only the three NTRIP status bits are subscribed, so input opened and closed events
            // never reach the queue.
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_NTRIP_OPENED |
                IpcGrpSTATUS.SUB_STATUS_NTRIP_CLOSED | IpcGrpSTATUS.SUB_STATUS_NTRIP_FAILED);
            client.OnRTCMInputOpened += () => m_Status.Add("opened");
            client.OnRTCMInputClosed += () => m_Status.Add("closed");
            client.OnRTCMInputFailed += text => m_Status.Add("failed: " + text);
            // A null receiver gives a server without input, used where only the NTRIP link state
            // matters.
            if (receiver != null)
            {
                ConnectInput(server, receiver);
            }
            return server;
        }

        private string NextStatus(int timeoutMs = 5000)
        {
            // The "timeout" sentinel lets tests assert that no status arrived by comparing
            // strings, as the auto-connect tests do.
            return m_Status.TryTake(out string status, timeoutMs) ? status : "timeout";
        }

        #region Caster lists and source tables
        [Fact]
        public void LoadStreams_ListsTheCastersMountpointsWithTheirFields()
        {
            NtripCasterStub caster = StartCaster();

            List<NtripSource> streams = Own(new NtripTable()).LoadStreams("localhost", (ushort)caster.Port);

            // The order follows the mount array given to the stub in StartCaster.
            Assert.Equal(new[] { "TEST", "VRS" }, streams.Select(s => s.MountPoint));
            NtripSource vrs = streams[1];
            Assert.Equal("Stub VRS", vrs.Identifier);
            Assert.Equal("RTCM 3.2", vrs.Format);
            Assert.Equal("1005(10),1077(1),1087(1)", vrs.FmtDetails);
            Assert.Equal("GPS+GLO", vrs.NavSystem);
            Assert.Equal("STUB", vrs.Network);
            Assert.Equal("DEU", vrs.Country);
            Assert.Equal("CoreNET stub", vrs.Generator);
            Assert.Equal("none", vrs.Compression);
            Assert.Equal("B", vrs.Authentication);
            // SendNmea comes from the source table, and only the VRS mount was created with Nmea
            // set.
            Assert.True(vrs.SendNmea);
            Assert.False(streams[0].SendNmea);
        }

        [Fact]
        public void LoadStreams_UnreachableCaster_GivesNull()
        {
            // FreePort gives a port with nothing listening, so the connection is refused, and the
            // result must be null rather than an exception.
            Assert.Null(Own(new NtripTable()).LoadStreams("127.0.0.1", FreePort()));
        }

        [Theory]
        [InlineData("HTTP/1.0 401 Unauthorized\r\n\r\n")]
        [InlineData("HTTP/1.1 500 Internal Server Error\r\nContent-Length: 0\r\n\r\n")]
        [InlineData("SSH-2.0-OpenSSH\r\n")]
        public void LoadStreams_CasterAnswersWithAnError_GivesNull(string answer)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            AtEnd(listener.Stop);
            new Thread(() =>
            {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    // One request line is read before the answer goes out; the well-formed STR
                    // line appended to every answer shows that the table is rejected because of
                    // the status line or banner, not because it is missing.
                    new StreamReader(c.GetStream()).ReadLine();
                    byte[] data = Encoding.ASCII.GetBytes(answer + "STR;X;X;RTCM 3;;2;GPS;N;DEU;0;0;0;0;g;none;N;N;0;\r\n");
                    c.GetStream().Write(data, 0, data.Length);
                }
            }) { IsBackground = true }.Start();

            Assert.Null(Own(new NtripTable()).LoadStreams("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port));
        }

        [Fact]
        public void LoadCasters_BuiltInList_HoldsPublicCastersWithCountryHostAndPort()
        {
            List<NtripCaster> casters = Own(new NtripTable()).LoadCasters();

            Assert.NotEmpty(casters);
            Assert.Contains(casters, c => c.Country == "Deutschland");
            Assert.All(casters, c =>
            {
                Assert.False(string.IsNullOrEmpty(c.Name));
                Assert.False(string.IsNullOrEmpty(c.IpAddress));
                // Every built-in entry uses port 2101.
                Assert.Equal((short)2101, c.IpPort);
            });
        }

        [Fact]
        public void LoadCasters_XmlFile_ReadsEveryCaster()
        {
            string file = TempFile("<casters>" +
                "<caster country=\"Deutschland\" name=\"Lab\" host=\"localhost\" port=\"2101\" info=\"Test caster\" nmea=\"1\"/>" +
                "<caster country=\"Österreich\" name=\"High\" host=\"caster.example\" port=\"40000\"/></casters>");

            List<NtripCaster> casters = Own(new NtripTable()).LoadCasters(file);

            Assert.Equal(2, casters.Count);
            // The first caster has every attribute, including nmea="1", which reads back as true.
            Assert.Equal(("Deutschland", "Lab", "localhost", (short)2101, "Test caster", true),
                (casters[0].Country, casters[0].Name, casters[0].IpAddress, casters[0].IpPort, casters[0].Info, casters[0].SendNmea));
            // Without info and nmea attributes, Info reads as an empty string and SendNmea as
            // false.
            Assert.Equal(("Österreich", "", false), (casters[1].Country, casters[1].Info, casters[1].SendNmea));
            // 40000 is above short.MaxValue (32767), so it wraps to 40000 - 65536 = -25536; the
            // unchecked cast asserts exactly that wrapped value.
            Assert.Equal(unchecked((short)40000), casters[1].IpPort);
        }

        /// <summary>
        /// Rejected cases: wrong root element, port 0, port 70000 beyond 65535, no host, an
        /// unclosed element, and TempFile with null content.
        /// </summary>
        [Theory]
        [InlineData("<list><caster country=\"DE\" name=\"a\" host=\"h\" port=\"2101\"/></list>")]
        [InlineData("<casters><caster country=\"DE\" name=\"a\" host=\"h\" port=\"0\"/></casters>")]
        [InlineData("<casters><caster country=\"DE\" name=\"a\" host=\"h\" port=\"70000\"/></casters>")]
        [InlineData("<casters><caster country=\"DE\" name=\"a\" port=\"2101\"/></casters>")]
        [InlineData("<casters><caster country=\"DE\" name=\"a\" host=\"h\" port=\"2101\"></casters>")]
        [InlineData(null)]
        public void LoadCasters_InvalidOrMissingXmlFile_GivesNull(string content)
        {
            Assert.Null(Own(new NtripTable()).LoadCasters(TempFile(content)));
        }
        #endregion

        #region The server's NTRIP client
        [Fact]
        public void LoadNtripData_ReportsRtcmAndMessageNumbers_WritesToTheInputOnlyOnceRouted()
        {
            NtripCasterStub caster = StartCaster();
            LoopbackReceiver receiver = Own(new LoopbackReceiver());
            IpcNMEAServer server = StartServer(receiver, out IpcNMEAClient client);
            // RTCM raw data and message lists are subscribed in addition to the NTRIP status bits
            // set up by StartServer.
            client.SetNotificiations(EIpcGroups.RTCM, IpcGrpRTCM.SUB_RTCM_RAW_DATA | IpcGrpRTCM.SUB_RTCM_MSG_LIST);
            var ids = new BlockingCollection<ushort[]>();
            var raw = new BlockingCollection<byte[]>();
            // Only lists reported with trans 0 are kept; any other value is stored as null.
            client.OnRTCMDataMsgsParsed += (trans, msgs) => ids.Add(trans == 0 ? msgs : null);
            client.OnRTCMRawDataReceived += data => raw.Add(data);
            byte[] rtcm = File.ReadAllBytes(RtcmFile());

            Assert.True(server.LoadNtripData("127.0.0.1", (ushort)caster.Port, "TEST", USER, PASSWORD));

            Assert.Equal("opened", NextStatus());
            Assert.True(raw.TryTake(out byte[] first, 5000));
            // The first raw chunk matches the start of the file, so the stream is delivered from
            // its first byte.
            Assert.Equal(rtcm.Take(first.Length), first);
            Assert.True(ids.TryTake(out ushort[] msgs, 5000));
            // The first three ids come in file order, and every id that follows must be one of the
            // same three.
            Assert.Equal(new ushort[] { 1005, 1077, 1087 }, msgs.Take(3));
            Assert.All(msgs, id => Assert.Contains(id, new ushort[] { 1005, 1077, 1087 }));
            WaitFor(() => raw.Count >= 3);
            // Three raw chunks have arrived, yet the receiver got nothing: RTCM reaches the input
            // only after RouteRTCMtoTcpIp.
            Assert.Empty(receiver.Received);

            Assert.True(server.RouteRTCMtoTcpIp());
            // Routing can start at any point in the looping stream, so waiting for twice the file
            // length guarantees one complete copy in a row; the hex strings let Contains search
            // for that byte sequence.
            WaitFor(() => receiver.Received.Length >= 2 * rtcm.Length);
            Assert.Contains(Convert.ToHexString(rtcm), Convert.ToHexString(receiver.Received));
        }

        [Theory]
        [InlineData("TEST", "wrong", ErrorTexts.NTRIP_UNAUTHORIZED, "TEST")]
        [InlineData("NOSUCH", PASSWORD, ErrorTexts.NTRIP_NO_MOUNTPOINT, "NOSUCH")]
        [InlineData("TEST", PASSWORD, ErrorTexts.NTRIP_CONNECT, "127.0.0.1:{port}")]
        public void LoadNtripData_Refused_FailsWithItsText(string mount, string password, uint code, string insert)
        {
            NtripCasterStub caster = StartCaster();
            IpcNMEAServer server = StartServer(null, out IpcNMEAClient client);
            ushort port = code == ErrorTexts.NTRIP_CONNECT ? FreePort() : (ushort)caster.Port;

            Assert.False(server.LoadNtripData("127.0.0.1", port, mount, USER, password));

            // The expected text is built the same way the server builds it, from the error code
            // and its insert.
            Assert.Equal("failed: " + ErrorTexts.Get(code, insert.Replace("{port}", port.ToString())), NextStatus());
        }

        [Theory]
        [InlineData("VRS", true)]
        [InlineData("TEST", false)]
        public void LoadNtripData_SendsTheLatestGgaOnlyToAStreamThatWantsNmea(string mount, bool wantsNmea)
        {
            NtripCasterStub caster = StartCaster();
            LoopbackReceiver receiver = Own(new LoopbackReceiver { Lines = new[] { GGA_FIX } });
            IpcNMEAServer server = StartServer(receiver, out IpcNMEAClient client);

            Assert.True(server.LoadNtripData("localhost", (ushort)caster.Port, mount, USER, PASSWORD));

            // The stub adds to NmeaReceived from its own thread, hence the lock; the negative case
            // waits only 1 s, since it can only confirm absence by timing out.
            bool sent = Eventually(() => { lock (caster.NmeaReceived) return caster.NmeaReceived.Contains(GGA_FIX); }, wantsNmea ? 5000 : 1000);
            Assert.Equal(wantsNmea, sent);
        }

        [Fact]
        public void SaveNtripRawData_WritesTheStreamUntilNull()
        {
            NtripCasterStub caster = StartCaster();
            IpcNMEAServer server = StartServer(null, out IpcNMEAClient client);
            string file = TempFile(null);
            byte[] rtcm = File.ReadAllBytes(RtcmFile());

            // Recording is switched on before connecting, so the file starts with the first byte
            // of the stream, as the last assertion checks.
            server.SaveNtripRawData(file);
            Assert.True(server.LoadNtripData("127.0.0.1", (ushort)caster.Port, "TEST", USER, PASSWORD));
            WaitFor(() => new FileInfo(file).Length >= rtcm.Length);
            server.SaveNtripRawData(null);
            long length = new FileInfo(file).Length;
            // Passing null stops recording; the file length must stay the same over the next 300
            // ms.
            Thread.Sleep(300);

            Assert.Equal(length, new FileInfo(file).Length);
            Assert.Equal(rtcm, File.ReadAllBytes(file).Take(rtcm.Length));
        }

        [Fact]
        public void SetNtripAutoConnect_ReconnectsAfterTheCasterDropsTheLink()
        {
            NtripCasterStub caster = StartCaster();
            IpcNMEAServer server = StartServer(null, out IpcNMEAClient client);

            server.SetNtripAutoConnect("127.0.0.1", (ushort)caster.Port, "TEST", USER, PASSWORD);
            Assert.Equal("opened", NextStatus());
            // Dropping the link must produce "closed" and then a fresh "opened" without the test
            // calling anything.
            caster.DropClients();

            Assert.Equal("closed", NextStatus());
            Assert.Equal("opened", NextStatus());
            server.StopNtripAutoConnect();
            Assert.Equal("closed", NextStatus());
            // After the stop, no further status within 500 ms shows that auto-connect did not
            // reopen the link.
            Assert.Equal("timeout", NextStatus(500));
        }

        [Fact]
        public void SetNtripAutoConnect_StopsAfterFixAndReconnectsAfterTime()
        {
            NtripCasterStub caster = StartCaster();
            LoopbackReceiver receiver = Own(new LoopbackReceiver { Lines = new[] { GGA_FIX } });
            IpcNMEAServer server = StartServer(receiver, out IpcNMEAClient client);
            // The waits below fit these values in seconds: "closed" within 1.8 s of opening with
            // the 1 setting, and "opened" again 1.5 to 3.0 s after the close with the 2 setting.
            server.SetNtripTimeoutStopOnPositionFix(1);
            server.SetNtripTimeoutReconnectOnTime(2);

            server.SetNtripAutoConnect("127.0.0.1", (ushort)caster.Port, "TEST", USER, PASSWORD);

            Assert.Equal("opened", NextStatus());
            Assert.Equal("closed", NextStatus(1800));
            DateTime stopped = DateTime.UtcNow;
            Assert.Equal("opened", NextStatus(3000));
            Assert.InRange((DateTime.UtcNow - stopped).TotalSeconds, 1.5, 3.0);
        }

        [Fact]
        public void SetNtripAutoConnect_ReconnectsAfterMovingTheDistance()
        {
            NtripCasterStub caster = StartCaster();
            LoopbackReceiver receiver = Own(new LoopbackReceiver { Lines = new[] { GGA_FIX } });
            IpcNMEAServer server = StartServer(receiver, out IpcNMEAClient client);
            server.SetNtripTimeoutReconnectOnDist(500);

            server.SetNtripAutoConnect("127.0.0.1", (ushort)caster.Port, "TEST", USER, PASSWORD);
            Assert.Equal("opened", NextStatus());
            Thread.Sleep(300);
            // While the position stays at GGA_FIX, no reconnect may happen for at least 600 ms.
            Assert.Equal("timeout", NextStatus(300));
            // The new position is about 1111 m from the first, beyond the 500 m set above, so the
            // link is closed and opened again.
            receiver.Lines = new[] { GGA_FAR };

            Assert.Equal("closed", NextStatus());
            Assert.Equal("opened", NextStatus());
        }
        #endregion

        #region RTCM 3 frames
        [Theory]
        [InlineData(910)]
        [InlineData(1)]
        public void Rtcm3Parser_FindsEveryFrameWhateverTheChunks(int chunk)
        {
            byte[] rtcm = File.ReadAllBytes(RtcmFile());
            Rtcm3Parser parser = new Rtcm3Parser();
            // The parser keeps a partial frame between Add calls; with 1-byte chunks, every
            // header, payload and CRC is split across calls.
            List<ushort> ids = new List<ushort>();

            for (int i = 0; i < rtcm.Length; i += chunk)
            {
                ids.AddRange(parser.Add(rtcm.Skip(i).Take(chunk).ToArray()));
            }

            // The file holds five rounds of frames 1005, 1077 and 1087, fifteen in all.
            Assert.Equal(Enumerable.Repeat(new ushort[] { 1005, 1077, 1087 }, 5).SelectMany(x => x), ids);
        }

        [Fact]
        public void Rtcm3Parser_SkipsGarbageAndFramesWithABadCrc()
        {
            byte[] rtcm = File.ReadAllBytes(RtcmFile());
            // The four garbage bytes include 0xD3, the RTCM 3 frame preamble, so the parser must
            // reject false frame starts and resynchronise.
            byte[] data = new byte[] { 0x24, 0xD3, 0x00, 0xD3 }.Concat(rtcm).ToArray();
            // The 3-byte header and the 19-byte payload take indices 0 to 21, and the CRC takes 22
            // to 24, so 4 + 24 is the last CRC byte after the garbage.
            data[4 + 24] ^= 0x01; // the CRC of the first frame (1005, 19 bytes) breaks

            List<ushort> ids = new Rtcm3Parser().Add(data);

            // Fifteen frames minus the broken one leave 14, and the list now begins with 1077.
            Assert.Equal(14, ids.Count);
            Assert.Equal(new ushort[] { 1077, 1087, 1005 }, ids.Take(3));
            Assert.Equal(0xCDE703u, Rtcm3Parser.Crc24Q(Encoding.ASCII.GetBytes("123456789"), 0, 9)); // the CRC-24Q check value
        }
        #endregion
    }
}
