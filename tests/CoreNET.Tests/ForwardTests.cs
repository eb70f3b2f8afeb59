using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using CoreNET;
using Xunit;

namespace CoreNET.Tests
{
    /// <summary>Output forwarding: NMEA and RTCM to a serial port, the position to the OUTPUT group.</summary>
    public class ForwardTests : IDisposable
    {
        private readonly List<IDisposable> m_Owned = new List<IDisposable>();
        private readonly List<string> m_Files = new List<string>();
        private readonly IpcNMEAServer m_Server = new IpcNMEAServer();
        private readonly ushort m_Port = FreePort();

        public ForwardTests()
        {
            m_Owned.Add(m_Server);
            Assert.True(m_Server.StartServer(m_Port));
        }

        public void Dispose()
        {
            for (int i = m_Owned.Count - 1; i >= 0; i--)
            {
                m_Owned[i].Dispose();
            }
            foreach (string file in m_Files)
            {
                File.Delete(file);
            }
        }

        #region helpers
        private static ushort FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ushort port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string RepoFile(string relative, [CallerFilePath] string thisFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", relative));
        }

        private static string SampleLog => RepoFile(Path.Combine("stubs", "data", "sample.nmea"));

        private string LogFile(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, string.Concat(lines.Select(l => l + "\r\n")));
            m_Files.Add(path);
            return path;
        }

        private static string Frame(string body)
        {
            byte sum = 0;
            foreach (char c in body)
            {
                sum ^= (byte)c;
            }
            return "$" + body + "*" + sum.ToString("X2", CultureInfo.InvariantCulture);
        }

        /// <summary>Reads the file through the server and returns the payloads of the OUTPUT lines a raw TCP client got.</summary>
        private string[] OutputLines(string log)
        {
            using (TcpClient wire = new TcpClient())
            {
                wire.Connect(IPAddress.Loopback, m_Port);
                wire.ReceiveTimeout = 5000;
                StreamReader reader = new StreamReader(wire.GetStream(), Encoding.UTF8);
                Assert.Equal("0;0;", reader.ReadLine());
                Assert.True(m_Server.StartFileReader(log, false, 0));
                string closed = (uint)EIpcGroups.STATUS + ";" + IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED + ";";
                string output = (uint)EIpcGroups.OUTPUT + ";" + IpcGrpOUTPUT.SUB_OUT_POSITION + ";";
                List<string> lines = new List<string>();
                string line;
                while (!(line = reader.ReadLine()).StartsWith(closed))
                {
                    if (line.StartsWith(output))
                    {
                        lines.Add(line.Substring(output.Length));
                    }
                }
                return lines.ToArray();
            }
        }
        #endregion

        [Theory]
        [InlineData(ForwardHeight.Ellipsoidal, "455.912", "0.0", "455.982")]
        [InlineData(ForwardHeight.Orthometric, "408.512", "47.4", "408.582")]
        [InlineData(ForwardHeight.LocalHeight, "408.512", "47.4", "408.582")]
        public void SampleLogThroughServer_OutputGroupGetsEachGgaWithTheChosenHeight(ForwardHeight height, string first, string separation, string last)
        {
            m_Server.SetForwardToProvider(true, height);

            string[] positions = OutputLines(SampleLog);

            Assert.Equal(8, positions.Length);
            Assert.Equal(Frame("GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9," + first + ",M," + separation + ",M,1.0,0012"), positions[0]);
            Assert.Equal(Frame("GPGGA,120307.00,4722.61801,N,00832.50791,E,4,08,0.9," + last + ",M," + separation + ",M,1.0,0012"), positions[7]);
        }

        [Fact]
        public void LocalHeight_WithActiveTransformation_IsThePtlHeight()
        {
            Assert.True(m_Server.SetLocalReferenceSystem(RepoFile(Path.Combine("003_EVVOZOCommander", "data", "RefSys.csl")), "WGS 84 / UTM zone 32N"));
            m_Server.SetLocalTransformationMode(GGATransformModes.UserSys, RTCMFixModes.Off);
            m_Server.LocalOffset = new Coord { Northing = 0.0, Easting = 0.0, Height = 0.1 };
            m_Server.AntennaHeight = 1.8;
            m_Server.SetForwardToProvider(true, ForwardHeight.LocalHeight);

            string[] positions = OutputLines(LogFile("$GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,408.512,M,47.4,M,1.0,0012*46"));

            // 408.512 + 0.1 - 1.8, as the PTL gives it
            Assert.Equal(new[] { Frame("GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,406.8120,M,47.4,M,1.0,0012") }, positions);
        }

        [Theory]
        [InlineData(true, "$GPGGA,120300.00,4722.61400,N,00832.50200,E,0,00,99.0,408.512,M,47.4,M,,*5E")]
        [InlineData(true, "$GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,408.512,M,47.4,M,1.0,0012*00")]
        [InlineData(false, "$GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,408.512,M,47.4,M,1.0,0012*46")]
        public void NoFixBadChecksumOrProviderOff_SendsNoPosition(bool use, string gga)
        {
            m_Server.SetForwardToProvider(true, ForwardHeight.Ellipsoidal);
            m_Server.SetForwardToProvider(use, ForwardHeight.Ellipsoidal);

            Assert.Empty(OutputLines(LogFile(gga)));
        }

        [Fact]
        public void SerialPortThatDoesNotExist_ForwardingFailsAndReadingGoesOn()
        {
            using (SerialMode port = new SerialMode { PortName = "/dev/no-such-port-" + Guid.NewGuid().ToString("N"), BaudRate = 9600 })
            {
                Assert.False(m_Server.StartNmeaForwarding(port, false));
                Assert.False(m_Server.RouteRTCMtoSerial(port));
            }
            Assert.False(m_Server.StartNmeaForwarding(null, true));
            Assert.True(m_Server.RouteRTCMtoSerial(null));
            m_Server.StopNmeaForwarding();
            m_Server.SetForwardToProvider(true, ForwardHeight.Orthometric);

            Assert.Equal(8, OutputLines(SampleLog).Length);
        }
    }
}
