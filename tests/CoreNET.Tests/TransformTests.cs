/*
 * These tests drive an IPC NMEA server over loopback and check the local coordinates it reports.
 * Each GGA line is written to a log file, the server reads that file, and a subscribed client
 * captures the resulting PTL message: its local coordinate, fix mode and fix shift. Coordinates
 * are compared to 1 mm against the hand-computed values in the class summary, under user offsets,
 * antenna height, geoid grids and RTCM transformation messages from a local NTRIP caster. Other
 * tests cover RefSystemsMgr loading, saving, merging and EPSG fetching, and decoding RTCM
 * 1021/1023/1025 frames. The PTL handler writes two fields that tests read after ReadPtl returns,
 * and Dispose clears the process-wide EPSG URL variable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using CoreNET;
using Stubs;
using valrarix;
using Xunit;
using static CoreNET.Tests.TestSupport;

namespace CoreNET.Tests
{
    /// <summary>
    /// Reference systems, the server's local transformation (PTL) and the geoid.
    ///
    /// Reference values, computed by hand (double precision, outside CoreNET and ProjNET):
    /// - Transverse Mercator by the Krüger series in n = f/(2-f) to 6th order (Karney 2011,
    ///   "Transverse Mercator with an accuracy of a few nanometers", eqs. 7, 9, 35): conformal latitude
    ///   t = sinh(atanh(sin φ) - e·atanh(e·sin φ)), ξ' = atan2(t, cos λ), η' = atanh(sin λ / √(1+t²)),
    ///   ξ = ξ' + Σ αj sin 2jξ' cosh 2jη', η = η' + Σ αj cos 2jξ' sinh 2jη', E = FE + k0·A·η,
    ///   N = FN + k0·A·ξ, A = a/(1+n)·(1 + n²/4 + n⁴/64 + n⁶/256). Checked against the meridian arc
    ///   integrated numerically (Simpson, 200000 steps) on the central meridian: equal to 0.01 mm.
    /// - WGS84 52°N 10°E, ellipsoidal height 100 m (GGA: altitude 52 m + separation 48 m):
    ///   UTM zone 32N (WGS84, λ0 9°, k0 0.9996, FE 500000): E 568649.70490, N 5761510.31656.
    /// - The same point in DHDN / Gauss-Krüger zone 3 (Bessel 1841, λ0 9°, k0 1, FE 3500000):
    ///   geocentric WGS84 X 3875240.2062, Y 683309.4051, Z 5002882.1466; Helmert position vector
    ///   (EPSG 9606) reversed by changing the signs of all seven parameters of DHDN→WGS84
    ///   (598.1, 73.7, 418.2 m; 0.202, 0.045, -2.455"; 6.7 ppm), as EPSG prescribes for the reverse
    ///   direction: X 3874606.9178, Y 683282.1498, Z 5002430.6035; to Bessel geographic by iterating
    ///   φ = atan2(Z, p(1 - e²N/(N+h))): 52.0013717790°, 10.0012105786°; Krüger series:
    ///   E 3568749.80628, N 5763376.66416.
    /// - WGS84 52°30'N 13°24'E in ETRS89 / UTM zone 33N (GRS80, λ0 15°): E 391390.73134, N 5817855.24069.
    /// </summary>
    public class TransformTests : LoopbackTest
    {
        /// <summary>
        /// Half-width in metres of the InRange windows used for every northing and easting check,
        /// so hand-computed values must agree to 1 mm.
        /// </summary>
        private const double MM = 0.001;
        /// <summary>
        /// Written by the PTL handler in ReadPtl and read by the tests once ReadPtl has returned,
        /// so it holds the fix mode of the last PTL received.
        /// </summary>
        private RTCMFixModes m_PtlFixMode;
        /// <summary>
        /// Fix shift of the last PTL, written by the same handler. The RTCM tests compare it in
        /// millimetres against the shift applied to the coordinate.
        /// </summary>
        private Coord m_PtlFixShift;

        /// <summary>
        /// The EPSG tests point RefSystemsMgr at a local service through a process-wide environment
        /// variable. Resetting it here, after the base teardown, keeps one test's URL from reaching
        /// the next, which the no-service case relies on.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            // Setting the variable to null removes it from the process environment.
            Environment.SetEnvironmentVariable("CORENET_EPSG_URL", null);
        }

        /// <summary>
        /// The shipped system list. Its lines read "Country;Name;WKT", as the add-on test below
        /// builds on.
        /// </summary>
        private static string ShippedRefSys => RepoFile("EVVOZO.Commander", "data", "RefSys.csl");

        /// <summary>A GGA sentence (RTK fixed) at whole minutes, with its checksum.</summary>
        private static string Gga(int latDeg, int latMin, int lonDeg, int lonMin, double altitude, double separation)
        {
            // Formats the position as ddmm.mmmmmm and dddmm.mmmmmm, so 52°0' and 10°0' become
            // "5200.000000" and "01000.000000". Altitude and separation are written with three
            // decimals, and the fix quality field is 4.
            return Nmea(string.Format(CultureInfo.InvariantCulture, "GPGGA,120000.00,{0:00}{1:00}.000000,N,{2:000}{3:00}.000000,E,4,12,0.8,{4:0.000},M,{5:0.000},M,1.0,0001",
                latDeg, latMin, lonDeg, lonMin, altitude, separation));
        }

        private IpcNMEAServer StartServer(out IpcNMEAClient client)
        {
            // Binds the server to a free port and connects a client to it.
            IpcNMEAServer server = StartServer(out ushort port);
            client = Client(port);
            // Without these subscriptions the client gets neither PTL messages nor the
            // input-closed notice that ReadPtl waits on.
            client.SetNotificiations(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_PTL);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);
            // Baseline of user system with no RTCM fix. Tests that need another mode set it after
            // this call.
            server.SetLocalTransformationMode(GGATransformModes.UserSys, RTCMFixModes.Off);
            return server;
        }

        /// <summary>Reads one GGA line through the server and returns the PTL's local coordinate (null if none came before the input closed).</summary>
        private Coord ReadPtl(IpcNMEAServer server, IpcNMEAClient client, string gga)
        {
            // Stays null when no PTL arrives before the input closes, which is how tests assert
            // that none was sent.
            Coord local = null;
            ManualResetEventSlim closed = new ManualResetEventSlim();
            // The handlers are added to the client on every call, so fields written here reflect
            // whichever PTL arrived last.
            client.OnPTLReceivedEvent += ptl => { local = ptl.LocalCoord; m_PtlFixMode = ptl.RTCMFixMode; m_PtlFixShift = ptl.RTCMFixShift; };
            client.OnNMEAStatusClosed += dev => closed.Set();
            // Reads the one-line log and returns once the input-closed notice arrives. A PTL for
            // the line must therefore be delivered before that notice.
            Assert.True(server.StartFileReader(LogFile(gga), false, 0));
            // Fails the test if the reader does not finish within 5000 ms.
            Assert.True(closed.Wait(5000));
            return local;
        }

        #region transformation
        /// <summary>
        /// Each row is a latitude/longitude at whole minutes with the hand-computed northing and
        /// easting from the class summary. The GGA always carries altitude 52 m and separation 48
        /// m, so the ellipsoidal height is 100 m.
        /// </summary>
        [Theory]
        [InlineData("WGS 84 / UTM zone 32N", 52, 0, 10, 0, 5761510.31656, 568649.70490)]
        [InlineData("DHDN / Gauss-Kruger zone 3", 52, 0, 10, 0, 5763376.66416, 3568749.80628)]
        [InlineData("ETRS89 / UTM zone 33N", 52, 30, 13, 24, 5817855.24069, 391390.73134)]
        public void GgaThroughServer_ActiveSystem_PtlHoldsHandComputedCoordinate(string system, int latDeg, int latMin, int lonDeg, int lonMin, double northing, double easting)
        {
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            Assert.True(server.SetLocalReferenceSystem(ShippedRefSys, system));

            Coord local = ReadPtl(server, client, Gga(latDeg, latMin, lonDeg, lonMin, 52.0, 48.0));

            Assert.NotNull(local);
            Assert.InRange(local.Northing, northing - MM, northing + MM);
            Assert.InRange(local.Easting, easting - MM, easting + MM);
            // The PTL height equals the GGA altitude of 52 m, not the 100 m ellipsoidal height
            // used for the projection.
            Assert.Equal(52.0, local.Height, 4);
        }

        [Fact]
        public void LocalOffsetAntennaHeightAndFixMode_ReachThePtl()
        {
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            Assert.True(server.SetLocalReferenceSystem(ShippedRefSys, "WGS 84 / UTM zone 32N"));
            // Switching to UserFix with XY checks that the requested fix mode comes back in the
            // PTL.
            server.SetLocalTransformationMode(GGATransformModes.UserFix, RTCMFixModes.XY);
            server.LocalOffset = new Coord { Northing = 1.5, Easting = -2.25, Height = 0.1 };
            server.AntennaHeight = 1.8;

            Coord local = ReadPtl(server, client, Gga(52, 0, 10, 0, 52.0, 48.0));

            Assert.Equal(RTCMFixModes.XY, m_PtlFixMode);

            // 5761510.31656 + 1.5 from the local offset gives 5761511.81656.
            Assert.InRange(local.Northing, 5761511.81656 - MM, 5761511.81656 + MM);
            // 568649.70490 − 2.25 gives 568647.45490.
            Assert.InRange(local.Easting, 568647.45490 - MM, 568647.45490 + MM);
            // 52 + 0.1 − 1.8 = 50.3: the height offset is added and the antenna height subtracted.
            Assert.Equal(52.0 + 0.1 - 1.8, local.Height, 4);
        }

        [Theory]
        [InlineData("No such system", true)]
        [InlineData("WGS 84 / UTM zone 32N", false)]
        public void SetLocalReferenceSystem_UnknownSystemOrMissingFile_FailsAndSendsNoPtl(string system, bool fileExists)
        {
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            // A valid system is set first, so the following failed call must clear it rather than
            // leave the old one active.
            Assert.True(server.SetLocalReferenceSystem(ShippedRefSys, "WGS 84 / UTM zone 32N"));

            // With fileExists false a TempFile with null content is passed; by the test's name
            // this is the missing-file case. Either failure must return false.
            Assert.False(server.SetLocalReferenceSystem(fileExists ? ShippedRefSys : TempFile(null, ".csl"), system));

            // After the failure the server holds no usable system, so the GGA below yields no PTL
            // at all.
            Assert.False(server.LocalReferenceSystem.HasValidPtr());
            Assert.Null(ReadPtl(server, client, Gga(52, 0, 10, 0, 52.0, 48.0)));
        }

        [Fact]
        public void TransformationModeNone_SendsNoPtl()
        {
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            Assert.True(server.SetLocalReferenceSystem(ShippedRefSys, "WGS 84 / UTM zone 32N"));

            server.SetLocalTransformationMode(GGATransformModes.None, RTCMFixModes.Off);

            Assert.Null(ReadPtl(server, client, Gga(52, 0, 10, 0, 52.0, 48.0)));
        }
        #endregion

        #region geoid
        private const string GRID = "# test grid\nGEOIDGRID 51.5 9.5 1 1 2 2\n46 47\n48 50\n";

        [Fact]
        public void GeoidGrid_GivesOrthometricHeightFromEllipsoidalHeight()
        {
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            Assert.True(server.SetLocalReferenceSystem(ShippedRefSys, "WGS 84 / UTM zone 32N"));

            // Zero means success. The grid has origin 51.5°N 9.5°E, 1° spacing and 2×2 points.
            Assert.Equal(0u, server.SetGeoidHeightsFile(TempFile(GRID, ".ggrid")));

            // 52°N 10°E is the middle of the 2x2 grid: N = (46 + 47 + 48 + 50) / 4 = 47.75; H = 52 + 48 - 47.75
            Assert.Equal(52.25, ReadPtl(server, client, Gga(52, 0, 10, 0, 52.0, 48.0)).Height, 4);
        }

        [Fact]
        public void ImportGsf_WritesGridThatTheServerUses()
        {
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            Assert.True(server.SetLocalReferenceSystem(ShippedRefSys, "WGS 84 / UTM zone 32N"));
            // The four points are listed out of order but hold the same values as GRID at the same
            // corners. The expected 52.25 therefore shows the import arranges them into the same
            // 2×2 grid.
            string gsf = TempFile("# lat lon N\n52.5 10.5 50\n51.5 9.5 46\n52.5 9.5 48\n51.5 10.5 47\n", ".gsf");
            // The import writes its grid next to the source with a .ggrid extension. That file is
            // not a TempFile, so it is deleted at the end.
            AtEnd(() => File.Delete(Path.ChangeExtension(gsf, ".ggrid")));

            Assert.Equal(0u, server.ImportGeoidHeightsFile(gsf, GeoidFileTypes.GSF_GEOID_FILE, out string grid));
            Assert.Equal(Path.ChangeExtension(gsf, ".ggrid"), grid);
            Assert.Equal(0u, server.SetGeoidHeightsFile(grid));

            Assert.Equal(52.25, ReadPtl(server, client, Gga(52, 0, 10, 0, 52.0, 48.0)).Height, 4);
        }

        /// <summary>
        /// Null content expects 0xC1030007; a grid whose second row has one value instead of two,
        /// and a grid without the GEOIDGRID keyword, both expect 0xC1030008.
        /// </summary>
        [Theory]
        [InlineData(".ggrid", null, 0xC1030007u)]
        [InlineData(".ggrid", "GEOIDGRID 51.5 9.5 1 1 2 2\n46 47\n48\n", 0xC1030008u)]
        [InlineData(".ggrid", "51.5 9.5 1 1 2 2\n46 47\n48 50\n", 0xC1030008u)]
        public void SetGeoidHeightsFile_MissingOrBadFile_GivesError(string extension, string content, uint error)
        {
            // A bare server suffices, since only the return code of the file load is checked.
            IpcNMEAServer server = Own(new IpcNMEAServer());

            Assert.Equal(error, server.SetGeoidHeightsFile(TempFile(content, extension)));
        }

        /// <summary>
        /// Null content expects 0xC1030007. Three of four corners, a fourth point off the 2×2
        /// lattice, and a line with only two numbers all expect 0xC1030008.
        /// </summary>
        [Theory]
        [InlineData(null, 0xC1030007u)]
        [InlineData("51.5 9.5 46\n52.5 9.5 48\n51.5 10.5 47\n", 0xC1030008u)]
        [InlineData("51.5 9.5 46\n52.5 9.5 48\n51.5 10.5 47\n52.5 11.5 50\n", 0xC1030008u)]
        [InlineData("51.5 9.5\n", 0xC1030008u)]
        public void ImportGsf_MissingOrIrregularFile_GivesError(string content, uint error)
        {
            IpcNMEAServer server = Own(new IpcNMEAServer());

            Assert.Equal(error, server.ImportGeoidHeightsFile(TempFile(content, ".gsf"), GeoidFileTypes.GSF_GEOID_FILE, out string grid));
            // On failure no grid path is returned.
            Assert.Null(grid);
        }
        #endregion

        #region system files
        [Fact]
        public void LoadSystems_ShippedFile_ListsSystemsAndCountries()
        {
            RefSystemsMgr mgr = Own(new RefSystemsMgr());

            Assert.Equal(0u, mgr.LoadSystems(ShippedRefSys));

            List<RefSysData> systems = mgr.SystemNames;
            // The shipped file holds 9 systems. The add-on and invalid-file tests count from this
            // figure.
            Assert.Equal(9, systems.Count);
            RefSysData gk = systems.Single(s => s.Name == "DHDN / Gauss-Kruger zone 3");
            Assert.Equal("Germany", gk.Country);
            Assert.Equal("Deutsches_Hauptdreiecksnetz", gk.Datum);
            Assert.Equal(ProjectionTypes.TransversalMercator, gk.Projection);
            // Country names come back distinct and in alphabetical order.
            Assert.Equal(new[] { "Europe", "Germany", "World" }, mgr.CountryNames);
        }

        [Fact]
        public void ActiveSystem_SelectsByName()
        {
            RefSystemsMgr mgr = Own(new RefSystemsMgr());
            mgr.LoadSystems(ShippedRefSys);
            Assert.False(mgr.HasActiveSystem);

            // A lower-case spelling selects "ETRS89 / UTM zone 32N", so lookup by name ignores
            // case.
            mgr.ActiveSystem = "etrs89 / utm zone 32n";
            Assert.True(mgr.HasActiveSystem);

            // An unknown name leaves no active system rather than keeping the previous one.
            mgr.ActiveSystem = "No such system";
            Assert.False(mgr.HasActiveSystem);
        }

        [Fact]
        public void SaveSystems_ThenLoad_KeepsTheSystems()
        {
            RefSystemsMgr mgr = Own(new RefSystemsMgr());
            mgr.LoadSystems(ShippedRefSys);
            string xml = TempFile(null, ".xml");

            Assert.Equal(0u, mgr.SaveSystems(xml));
            RefSystemsMgr reloaded = Own(new RefSystemsMgr());
            // The saved XML loads through the same LoadSystems call, so that call accepts XML as
            // well as the semicolon format.
            Assert.Equal(0u, reloaded.LoadSystems(xml));

            Assert.Equal(Describe(mgr.SystemNames), Describe(reloaded.SystemNames));

            // the reloaded file serves the transformation as the original does
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            Assert.True(server.SetLocalReferenceSystem(xml, "DHDN / Gauss-Kruger zone 3"));
            Coord local = ReadPtl(server, client, Gga(52, 0, 10, 0, 52.0, 48.0));
            Assert.InRange(local.Easting, 3568749.80628 - MM, 3568749.80628 + MM);
        }

        private static string[] Describe(List<RefSysData> systems)
        {
            // One string per system from country, name, datum and projection, so two lists compare
            // in order and in full.
            return systems.Select(s => s.Country + "|" + s.Name + "|" + s.Datum + "|" + s.Projection).ToArray();
        }

        [Fact]
        public void LoadAddOnSystems_AddsAndReplacesByName_LoadSystemsReplacesAll()
        {
            RefSystemsMgr mgr = Own(new RefSystemsMgr());
            mgr.LoadSystems(ShippedRefSys);
            string line = File.ReadLines(ShippedRefSys).First(l => l.StartsWith("Germany;DHDN / Gauss-Kruger zone 3;"));
            // The add-on has two lines. The first reuses the GK zone 3 name under country
            // "Hessen", the second is the same system under a new name.
            string addOn = TempFile(line.Replace("Germany;", "Hessen;") + "\n" + line.Replace("zone 3", "zone 3 copy") + "\n", ".csl");

            Assert.Equal(0u, mgr.LoadAddOnSystems(addOn));
            // 9 + 1 = 10: the renamed copy is added, while the same-named line replaces the
            // existing entry instead of duplicating it.
            Assert.Equal(10, mgr.SystemNames.Count);
            Assert.Equal("Hessen", mgr.SystemNames.Single(s => s.Name == "DHDN / Gauss-Kruger zone 3").Country);

            // LoadSystems, unlike LoadAddOnSystems, discards the previous list and keeps only the
            // file's 2 systems.
            Assert.Equal(0u, mgr.LoadSystems(addOn));
            Assert.Equal(2, mgr.SystemNames.Count);
        }

        [Theory]
        [InlineData(null, 0xC1030001u)]
        [InlineData("World;Broken;PROJCS[\"x\",GEOGCS[\n", 0xC1030002u)]
        [InlineData("just a name without definition\n", 0xC1030002u)]
        [InlineData("<RefSystems><RefSystem name=\"x\" country=\"y\">not wkt</RefSystem></RefSystems>", 0xC1030002u)]
        public void LoadSystems_MissingOrInvalidFile_GivesErrorAndKeepsTheList(string content, uint error)
        {
            RefSystemsMgr mgr = Own(new RefSystemsMgr());
            mgr.LoadSystems(ShippedRefSys);

            Assert.Equal(error, mgr.LoadSystems(TempFile(content, ".csl")));
            // A failed load leaves the 9 previously loaded systems in place.
            Assert.Equal(9, mgr.SystemNames.Count);
        }
        #endregion

        #region EPSG
        [Fact]
        public void FetchByEPSG_KnownCode_AddsSystemUnderEpsg()
        {
            Stubs.EpsgService service = Own(new Stubs.EpsgService(0, RepoFile("stubs", "data", "epsg.txt")));
            // The manager reads the service address from this variable; Dispose removes it again.
            Environment.SetEnvironmentVariable("CORENET_EPSG_URL", "http://127.0.0.1:" + service.Port);
            RefSystemsMgr mgr = Own(new RefSystemsMgr());

            Assert.Equal(0u, mgr.FetchByEPSG(31467));

            // A fetched system is the only entry. It takes the service's name, which differs from
            // the shipped "DHDN / Gauss-Kruger zone 3", and country "EPSG".
            RefSysData system = Assert.Single(mgr.SystemNames);
            Assert.Equal("DHDN / 3-degree Gauss-Kruger zone 3", system.Name);
            Assert.Equal("EPSG", system.Country);
            Assert.Equal("Deutsches_Hauptdreiecksnetz", system.Datum);
        }

        [Theory]
        [InlineData(true, 4711u, 0xC1030004u)]
        [InlineData(false, 31467u, 0xC1030005u)]
        [InlineData(null, 31467u, 0xC1030006u)]
        public void FetchByEPSG_UnknownCodeOrNoService_GivesError(bool? serviceRuns, uint code, uint error)
        {
            // true runs the service and asks for an unknown code, 4711. false points at a free
            // port with nothing listening. null leaves the variable unset.
            if (serviceRuns == true)
            {
                Stubs.EpsgService service = Own(new Stubs.EpsgService(0, RepoFile("stubs", "data", "epsg.txt")));
                Environment.SetEnvironmentVariable("CORENET_EPSG_URL", "http://127.0.0.1:" + service.Port);
            }
            else if (serviceRuns == false)
            {
                Environment.SetEnvironmentVariable("CORENET_EPSG_URL", "http://127.0.0.1:" + FreePort());
            }
            RefSystemsMgr mgr = Own(new RefSystemsMgr());

            Assert.Equal(error, mgr.FetchByEPSG(code));
            // No case adds a system.
            Assert.Empty(mgr.SystemNames);
        }
        #endregion

        #region RTCM system (1021-1027 from the NTRIP stream)
        /// <summary>An RTCM 3 frame of (bits, value) fields, packed MSB first, with its CRC-24Q.</summary>
        private static byte[] Frame(params (int Bits, long Value)[] fields)
        {
            // The payload is rounded up to whole bytes: fields of 12 and 8 bits make 20 bits, so
            // length 3. Writing starts at bit 24, after the three header bytes.
            int length = (fields.Sum(f => f.Bits) + 7) / 8, pos = 24;
            // Three header bytes, the payload, and three CRC bytes.
            byte[] frame = new byte[length + 6];
            frame[0] = 0xD3;
            // The ten-bit length spans the low two bits of byte 1 and all of byte 2. The six bits
            // above stay zero for payloads under 1024 bytes.
            frame[1] = (byte)(length >> 8);
            frame[2] = (byte)length;
            foreach ((int bits, long value) in fields)
            {
                for (int i = bits - 1; i >= 0; i--, pos++)
                {
                    // Copies the field's bits from the most significant down into consecutive bit
                    // positions, each byte filled from bit 7. For example, the value 5 in 3 bits
                    // at position 24 sets bits 7 and 5 of byte 3, giving 0xA0. A negative value
                    // contributes the low bits of its two's complement.
                    frame[pos >> 3] |= (byte)(((value >> i) & 1) << (7 - (pos & 7)));
                }
            }
            // The CRC covers the header and payload and is appended most significant byte first.
            uint crc = Rtcm3Parser.Crc24Q(frame, 0, length + 3);
            frame[length + 3] = (byte)(crc >> 16);
            frame[length + 4] = (byte)(crc >> 8);
            frame[length + 5] = (byte)crc;
            return frame;
        }

        /// <summary>
        /// Converts each pair of hex digits to one byte; an odd trailing digit is ignored.
        /// </summary>
        private static byte[] Hex(string hex) => Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();

        /// <summary>The server's NTRIP client reads the file from the stand-in caster; returns the RTCM system the client got.</summary>
        private RefSystem ReceiveRtcmSystem(IpcNMEAServer server, IpcNMEAClient client, string rtcmFile)
        {
            // The caster serves the given file on mount TRANS to a client that logs in as
            // user/pass.
            NtripCasterStub caster = Own(new NtripCasterStub(0, "user", "pass", new[] { new NtripCasterStub.Mount { Name = "TRANS", RtcmFile = rtcmFile } }) { Interval = 100 });
            RefSystem system = null;
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_RTCM_REFSYS);
            // Keeps the last system announced. WaitFor below returns at the first non-null one.
            client.OnRTCMRefSystemChanged += s => system = s;
            Assert.True(server.LoadNtripData("localhost", (ushort)caster.Port, "TRANS", "user", "pass"));
            WaitFor(() => system != null);
            return system;
        }

        /// <summary>
        /// Sets the transformation and fix mode first, since ReadPtl reports whatever mode the
        /// server is in.
        /// </summary>
        private Coord ReadPtl(IpcNMEAServer server, IpcNMEAClient client, GGATransformModes mode, RTCMFixModes fixMode, string gga)
        {
            server.SetLocalTransformationMode(mode, fixMode);
            return ReadPtl(server, client, gga);
        }

        [Fact]
        public void TransformationMessages_FactSheetFrames_DecodeToTheirValues()
        {
            List<byte[]> messages = new List<byte[]>();
            // The parser splits the concatenated stream into frames and appends them to the list
            // in stream order, so indices 0, 1 and 2 are the three messages in turn.
            new Rtcm3Parser().Add(Hex("d300493ff08ca902e0e02880500704048050007b3fc02f6ff00beefc81fdbf7017c40404f98000df3fe823e7fb027e00606fc80411faff82bf3fc037fc0a080000814010002ffffe0b7a2200c11692"
                + "d3001940101040000000006188ed753ab668000ee6b2800000000000c0207b"
                + "d3003e3fd322aa29299c1c9111211138040038859a60119415188ca3b8f487e65d8f35da000019640000088b9fffb4ce1f355d07c292833841d386f9197307cd008b9aa3"), messages);

            // 1023: origin 173067.5", 57384.5" (south-west), spacing 5" north, 7" east; mean 0.008", 0.009", 0.80 m
            RtcmGrid grid = (RtcmGrid)RtcmSystem.Decode(messages[0]);
            Assert.Equal((1023, 8), (grid.Number, grid.SystemId));
            // Converts grid positions in arcseconds to degrees: row 0, column 0 is 173067.5/3600 =
            // 48.0743056° and 57384.5/3600 = 15.9401389°. Each step adds 5" north or 7" east, and
            // the three shifts are evaluated there.
            double[] At(double row, double col) => grid.Shifts.Select(g => g.Undulation((173067.5 + 5 * row) / 3600, (57384.5 + 7 * col) / 3600)).ToArray();
            Assert.Equal(new[] { 0.008, 0.009 - 0.0006, 0.80 - 0.002 }, At(0, 0), new Tolerance(1e-9));   // point 1 (0, -20, -2)
            Assert.Equal(new[] { 0.008 + 0.00006, 0.009 - 0.00057, 0.80 - 0.004 }, At(0, 1), new Tolerance(1e-9));   // point 2, east of it
            Assert.Equal(new[] { 0.008 + 0.00006, 0.009 - 0.00045, 0.80 + 0.002 }, At(1, 0), new Tolerance(1e-9));   // point 5, north of 1
            // the middle of the north-east cell: the mean of points 11, 12, 15, 16
            Assert.Equal(new[] { 0.008 + 9.75 * 0.00003, 0.009 - 3.25 * 0.00003, 0.80 - 0.00175 }, At(2.5, 2.5), new Tolerance(1e-9));
            // One arcsecond south of the origin lies outside the grid, so the undulation is NaN
            // rather than an extrapolated value.
            Assert.True(double.IsNaN(grid.Shifts[0].Undulation((173067.5 - 1) / 3600, 57384.5 / 3600)));

            RtcmProjection tm = (RtcmProjection)RtcmSystem.Decode(messages[1]);
            Assert.Equal((1025, 1, 1), (tm.Number, tm.SystemId, tm.Type));
            // The projection values are in the order latitude of origin, central meridian, scale,
            // false easting, false northing, the same order the last test writes into its WKT.
            Assert.Equal(new[] { 0, 8.999999998, 0.9996, 500000, 0 }, tm.Values, new Tolerance(1e-12));

            RtcmDatum helmert = (RtcmDatum)RtcmSystem.Decode(messages[2]);
            Assert.Equal((1021, "ETRS89", "DHDN", 1, 1), (helmert.Number, helmert.Source, helmert.Target, helmert.SystemId, helmert.Computation));
            // Translations, rotations and scale, then the source and target ellipsoid semi-axes.
            Assert.Equal(new[] { -582, -105, -414, 1.04, 0.35, -3.08, -8.3, 6378137, 6356752.314, 6377397.155, 6356078.963 },
                new[] { helmert.Dx, helmert.Dy, helmert.Dz, helmert.R1, helmert.R2, helmert.R3, helmert.Ds, helmert.As, helmert.Bs, helmert.At, helmert.Bt }, new Tolerance(1e-9));
        }

        /// <summary>
        /// Lets Assert.Equal compare sequences of doubles element by element within a fixed
        /// tolerance.
        /// </summary>
        private sealed class Tolerance : IEqualityComparer<double>
        {
            private readonly double m_Tolerance;
            internal Tolerance(double tolerance) { m_Tolerance = tolerance; }
            public bool Equals(double x, double y) => Math.Abs(x - y) <= m_Tolerance;
            /// <summary>
            /// A constant hash puts every value in one bucket, so equality always falls to the
            /// tolerance check.
            /// </summary>
            public int GetHashCode(double x) => 0;
        }

        [Fact]
        public void RtcmSystemOnWgs84_GivesTheUtmPtl_AndThePlaneGridShiftsOnlyTheFixModesComponents()
        {
            string rtcm = TempFile(null, ".rtcm");
            (int, long)[] name = { (5, 4), (8, 'T'), (8, 'M'), (8, '1'), (8, '5') };
            // A 1021 with no source name and target name "TM15". Its source and target ellipsoid
            // fields are equal and every Helmert field is zero, so the datum step changes nothing
            // and the result must match the shipped UTM zone 33N line.
            File.WriteAllBytes(rtcm, Frame(new[] { (12, 1021L), (5, 0L) }.Concat(name).Concat(new (int, long)[] { (8, 3), (10, 0), (5, 0), (4, 1), (2, 0),
                    (19, 0), (20, 0), (14, 0), (14, 0), (23, 0), (23, 0), (23, 0), (32, 0), (32, 0), (32, 0), (25, 0),
                    (24, 8137000), (25, 6752314), (24, 8137000), (25, 6752314), (3, 0), (3, 0) }).ToArray())
                .Concat(Frame((12, 1025), (8, 3), (6, 1), (34, 0), (35, 1363636364), (30, 660000000), (36, 500000000), (35, 0)))
                // plane grid: south-west point N 5817000, E 391000, 500 m apart; mean 0.10 m, 0.20 m, 0.50 m;
                // residuals of the point in row r (from the south) and column c (from the west): 10r, 10c, 5(r+c) mm
                .Concat(Frame(new (int, long)[] { (12, 1024), (8, 3), (1, 1), (1, 1), (25, 581700), (26, 39100), (12, 50), (12, 50), (10, 10), (10, 20), (15, 50) }
                    .Concat(Enumerable.Range(0, 16).SelectMany(i => new (int, long)[] { (9, 10 * (i / 4)), (9, 10 * (i % 4)), (9, 5 * (i / 4 + i % 4)) }))
                    .Concat(new (int, long)[] { (2, 0), (2, 0), (3, 0), (3, 0), (16, 0) }).ToArray())).ToArray());
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            string gga = Gga(52, 30, 13, 24, 52.0, 48.0);
            // No RTCM system has been received yet, so RtcmSys mode sends no PTL.
            Assert.Null(ReadPtl(server, client, GGATransformModes.RtcmSys, RTCMFixModes.System, gga));   // not complete yet

            Assert.Equal("TM15", ReceiveRtcmSystem(server, client, rtcm).Name);

            Assert.True(server.SetLocalReferenceSystem(ShippedRefSys, "WGS 84 / UTM zone 33N"));
            Coord utm = ReadPtl(server, client, GGATransformModes.UserSys, RTCMFixModes.Off, gga);
            Coord system = ReadPtl(server, client, GGATransformModes.RtcmSys, RTCMFixModes.System, gga);
            Assert.InRange(system.Northing, utm.Northing - MM, utm.Northing + MM);
            Assert.InRange(system.Easting, utm.Easting - MM, utm.Easting + MM);
            // System mode applies the projection only, and the reported fix shift is zero.
            Assert.Equal((0.0, 0.0, 0.0), (m_PtlFixShift.Northing, m_PtlFixShift.Easting, m_PtlFixShift.Height));

            // Fractional grid position: (5817855.24 − 5817000)/500 ≈ 1.7105 and (391390.73 −
            // 391000)/500 ≈ 0.7815.
            double u = (system.Northing - 5817000) / 500, v = (system.Easting - 391000) / 500;
            // The residuals are linear in row and column, so bilinear interpolation gives exactly
            // these values: about 0.1171, 0.2078 and 0.5125 m.
            double north = 0.10 + 0.010 * u, east = 0.20 + 0.010 * v, up = 0.50 + 0.005 * (u + v);
            // Each fix mode must add only its own components: XY moves northing and easting, Z the
            // height, XYZ all three.
            foreach ((RTCMFixModes mode, bool horizontal, bool vertical) in new[] { (RTCMFixModes.XYZ, true, true), (RTCMFixModes.XY, true, false), (RTCMFixModes.Z, false, true) })
            {
                Coord fix = ReadPtl(server, client, GGATransformModes.RtcmFix, mode, gga);
                Coord shift = new Coord { Northing = horizontal ? north : 0, Easting = horizontal ? east : 0, Height = vertical ? up : 0 };
                Assert.Equal(system.Northing + shift.Northing, fix.Northing, 3);
                Assert.Equal(system.Easting + shift.Easting, fix.Easting, 3);
                Assert.Equal(system.Height + shift.Height, fix.Height, 3);
                // The PTL reports the shift in millimetres, compared here to the nearest whole
                // millimetre.
                Assert.Equal(shift.Northing * 1000, m_PtlFixShift.Northing, 0);
                Assert.Equal(shift.Easting * 1000, m_PtlFixShift.Easting, 0);
                Assert.Equal(shift.Height * 1000, m_PtlFixShift.Height, 0);
            }
        }

        [Fact]
        public void StandInCasterSystem_ReachesTheClientAndTheFile_AndTransformsAsItsBesselLine()
        {
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            string saved = TempFile(null, ".xml");
            // The received RTCM system is to be written to this XML file, which is read back
            // below.
            Assert.True(server.SetRTCMReferenceSystemPath(saved));

            RefSystem rtcm = ReceiveRtcmSystem(server, client, RepoFile("stubs", "data", "rtcm-trans.bin"));

            Assert.Equal(("DHDN", "DHDN", ProjectionTypes.TransversalMercator), (rtcm.Name, rtcm.Datum, rtcm.Projection));
            RefSystemsMgr file = Own(new RefSystemsMgr());
            Assert.Equal(0u, file.LoadSystems(saved));
            // The saved file lists the system under country "RTCM".
            Assert.Equal("RTCM|DHDN|DHDN|TransversalMercator", Describe(file.SystemNames).Single());

            // the 1021's ETRS89 -> DHDN Helmert, negated, as TOWGS84 of Bessel 1841; the 1025's Gauss-Kruger zone 3
            string bessel = TempFile("Test;Bessel TM9;PROJCS[\"Bessel TM9\",GEOGCS[\"DHDN\",DATUM[\"DHDN\",SPHEROID[\"Bessel 1841\",6377397.155,299.1528128],"
                + "TOWGS84[582,105,414,-1.04,-0.35,3.08,8.3]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Transverse_Mercator\"],"
                + "PARAMETER[\"latitude_of_origin\",0],PARAMETER[\"central_meridian\",8.999999998],PARAMETER[\"scale_factor\",1],"
                + "PARAMETER[\"false_easting\",3500000],PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]\n", ".csl");
            Assert.True(server.SetLocalReferenceSystem(bessel, "Bessel TM9"));
            // A point at 47°22'N 8°32'E with altitude 408.5 m and separation 47.4 m.
            string gga = Gga(47, 22, 8, 32, 408.5, 47.4);
            // The Bessel line should reproduce the RTCM system's datum and projection, so the two
            // PTLs must agree to 1 mm.
            Coord expected = ReadPtl(server, client, GGATransformModes.UserSys, RTCMFixModes.Off, gga);
            Coord system = ReadPtl(server, client, GGATransformModes.RtcmSys, RTCMFixModes.System, gga);
            Assert.InRange(system.Northing, expected.Northing - MM, expected.Northing + MM);
            Assert.InRange(system.Easting, expected.Easting - MM, expected.Easting + MM);

            // its 1023: about 0.0081" north and 0.0086" east at this point, in metres on Bessel 1841
            Coord fix = ReadPtl(server, client, GGATransformModes.RtcmFix, RTCMFixModes.XY, gga);
            // 0.0081" × about 30.9 m per arcsecond of latitude is about 0.250 m, inside this
            // range.
            Assert.InRange(fix.Northing - system.Northing, 0.245, 0.26);
            // 0.0086" × about 20.9 m per arcsecond of longitude at 47.37° is about 0.180 m.
            Assert.InRange(fix.Easting - system.Easting, 0.175, 0.19);
            // XY mode leaves the height unchanged.
            Assert.Equal(system.Height, fix.Height, 4);
        }
        #endregion
    }
}
