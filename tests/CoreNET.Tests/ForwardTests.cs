/*
 * Tests output forwarding of IpcNMEAServer. The server from ServerTest reads a log file while a
 * raw TCP client reads the IPC wire, and the tests check which GGA positions reach the OUTPUT
 * group and with which height. Serial forwarding to a port that cannot be opened must fail without
 * stopping the file reading. m_Server and m_Port come from the base class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CoreNET;
using Xunit;
using static CoreNET.Tests.TestSupport;

namespace CoreNET.Tests
{
    /// <summary>Output forwarding: NMEA and RTCM to a serial port, the position to the OUTPUT group.</summary>
    public class ForwardTests : ServerTest
    {
        #region helpers
        /// <summary>
        /// The shared sample log. Each forwarding test expects eight positions from it.
        /// </summary>
        private static string SampleLog => RepoFile("stubs", "data", "sample.nmea");

        /// <summary>Reads the file through the server and returns the payloads of the OUTPUT lines a raw TCP client got.</summary>
        private string[] OutputLines(string log)
        {
            using (TcpClient wire = new TcpClient())
            {
                wire.Connect(IPAddress.Loopback, m_Port);
                wire.ReceiveTimeout = 5000;
                StreamReader reader = new StreamReader(wire.GetStream(), Encoding.UTF8);
                // Each wire message is a line "group;subgroup;payload". The first line must be
                // "0;0;", and it is read before the file reader starts so that no output is
                // missed.
                Assert.Equal("0;0;", reader.ReadLine());
                Assert.True(m_Server.StartFileReader(log, false, 0));
                // Reading stops at the STATUS message that the input closed, so all output of the
                // file has been collected by then. ReceiveTimeout turns a missing close into an
                // IOException instead of a hang.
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

        /// <summary>
        /// Columns are: mode, height of the first GGA, separation field, and height of the last
        /// GGA. Ellipsoidal adds the separation and writes 0.0 in its place: 408.512 + 47.4 =
        /// 455.912, and for the last GGA 408.582 + 47.4 = 455.982. Orthometric keeps both fields.
        /// LocalHeight without an active transformation gives the same result as orthometric.
        /// </summary>
        [Theory]
        [InlineData(ForwardHeight.Ellipsoidal, "455.912", "0.0", "455.982")]
        [InlineData(ForwardHeight.Orthometric, "408.512", "47.4", "408.582")]
        [InlineData(ForwardHeight.LocalHeight, "408.512", "47.4", "408.582")]
        public void SampleLogThroughServer_OutputGroupGetsEachGgaWithTheChosenHeight(ForwardHeight height, string first, string separation, string last)
        {
            m_Server.SetForwardToProvider(true, height);

            string[] positions = OutputLines(SampleLog);

            Assert.Equal(8, positions.Length);
            Assert.Equal(Nmea("GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9," + first + ",M," + separation + ",M,1.0,0012"), positions[0]);
            Assert.Equal(Nmea("GPGGA,120307.00,4722.61801,N,00832.50791,E,4,08,0.9," + last + ",M," + separation + ",M,1.0,0012"), positions[7]);
        }

        [Fact]
        public void LocalHeight_WithActiveTransformation_IsThePtlHeight()
        {
            // A UTM system loaded from RefSys.csl, with GGA transformation set to the user system,
            // makes LocalHeight take the PTL height. Only the height field changes, now with four
            // decimals; position, quality and separation stay as in the source.
            Assert.True(m_Server.SetLocalReferenceSystem(RepoFile("EVVOZO.Commander", "data", "RefSys.csl"), "WGS 84 / UTM zone 32N"));
            m_Server.SetLocalTransformationMode(GGATransformModes.UserSys, RTCMFixModes.Off);
            m_Server.LocalOffset = new Coord { Northing = 0.0, Easting = 0.0, Height = 0.1 };
            m_Server.AntennaHeight = 1.8;
            m_Server.SetForwardToProvider(true, ForwardHeight.LocalHeight);

            string[] positions = OutputLines(LogFile("$GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,408.512,M,47.4,M,1.0,0012*46"));

            // 408.512 + 0.1 - 1.8, as the PTL gives it
            Assert.Equal(new[] { Nmea("GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,406.8120,M,47.4,M,1.0,0012") }, positions);
        }

        /// <summary>
        /// Rows: fix quality 0, a wrong checksum (*00), and the provider switched off.
        /// </summary>
        [Theory]
        [InlineData(true, "$GPGGA,120300.00,4722.61400,N,00832.50200,E,0,00,99.0,408.512,M,47.4,M,,*5E")]
        [InlineData(true, "$GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,408.512,M,47.4,M,1.0,0012*00")]
        [InlineData(false, "$GPGGA,120300.00,4722.61400,N,00832.50200,E,5,08,0.9,408.512,M,47.4,M,1.0,0012*46")]
        public void NoFixBadChecksumOrProviderOff_SendsNoPosition(bool use, string gga)
        {
            m_Server.SetForwardToProvider(true, ForwardHeight.Ellipsoidal);
            // Enabling first shows that a later call with false really switches forwarding off.
            m_Server.SetForwardToProvider(use, ForwardHeight.Ellipsoidal);

            Assert.Empty(OutputLines(LogFile(gga)));
        }

        [Fact]
        public void SerialPortThatDoesNotExist_ForwardingFailsAndReadingGoesOn()
        {
            // A port name built from a new GUID, so no such device exists. Both NMEA forwarding
            // and RTCM routing then return false.
            using (SerialMode port = new SerialMode { PortName = "/dev/no-such-port-" + Guid.NewGuid().ToString("N"), BaudRate = 9600 })
            {
                Assert.False(m_Server.StartNmeaForwarding(port, false));
                Assert.False(m_Server.RouteRTCMtoSerial(port));
            }
            // With null, NMEA forwarding returns false but RTCM routing returns true.
            Assert.False(m_Server.StartNmeaForwarding(null, true));
            Assert.True(m_Server.RouteRTCMtoSerial(null));
            m_Server.StopNmeaForwarding();
            m_Server.SetForwardToProvider(true, ForwardHeight.Orthometric);

            // After the failed attempts, reading still delivers all eight positions.
            Assert.Equal(8, OutputLines(SampleLog).Length);
        }
    }
}
