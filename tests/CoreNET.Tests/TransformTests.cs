using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using CoreNET;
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
        private const double MM = 0.001;
        private RTCMFixModes m_PtlFixMode;

        public override void Dispose()
        {
            base.Dispose();
            Environment.SetEnvironmentVariable("CORENET_EPSG_URL", null);
        }

        private static string ShippedRefSys => RepoFile("003_EVVOZOCommander", "data", "RefSys.csl");

        /// <summary>A GGA sentence (RTK fixed) at whole minutes, with its checksum.</summary>
        private static string Gga(int latDeg, int latMin, int lonDeg, int lonMin, double altitude, double separation)
        {
            return Nmea(string.Format(CultureInfo.InvariantCulture, "GPGGA,120000.00,{0:00}{1:00}.000000,N,{2:000}{3:00}.000000,E,4,12,0.8,{4:0.000},M,{5:0.000},M,1.0,0001",
                latDeg, latMin, lonDeg, lonMin, altitude, separation));
        }

        private IpcNMEAServer StartServer(out IpcNMEAClient client)
        {
            IpcNMEAServer server = StartServer(out ushort port);
            client = Client(port);
            client.SetNotificiations(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_PTL);
            client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);
            server.SetLocalTransformationMode(GGATransformModes.UserSys, RTCMFixModes.Off);
            return server;
        }

        /// <summary>Reads one GGA line through the server and returns the PTL's local coordinate (null if none came before the input closed).</summary>
        private Coord ReadPtl(IpcNMEAServer server, IpcNMEAClient client, string gga)
        {
            Coord local = null;
            ManualResetEventSlim closed = new ManualResetEventSlim();
            client.OnPTLReceivedEvent += ptl => { local = ptl.LocalCoord; m_PtlFixMode = ptl.RTCMFixMode; };
            client.OnNMEAStatusClosed += dev => closed.Set();
            Assert.True(server.StartFileReader(LogFile(gga), false, 0));
            Assert.True(closed.Wait(5000));
            return local;
        }

        #region transformation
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
            Assert.Equal(52.0, local.Height, 4);
        }

        [Fact]
        public void LocalOffsetAntennaHeightAndFixMode_ReachThePtl()
        {
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            Assert.True(server.SetLocalReferenceSystem(ShippedRefSys, "WGS 84 / UTM zone 32N"));
            server.SetLocalTransformationMode(GGATransformModes.UserFix, RTCMFixModes.XY);
            server.LocalOffset = new Coord { Northing = 1.5, Easting = -2.25, Height = 0.1 };
            server.AntennaHeight = 1.8;

            Coord local = ReadPtl(server, client, Gga(52, 0, 10, 0, 52.0, 48.0));

            Assert.Equal(RTCMFixModes.XY, m_PtlFixMode);

            Assert.InRange(local.Northing, 5761511.81656 - MM, 5761511.81656 + MM);
            Assert.InRange(local.Easting, 568647.45490 - MM, 568647.45490 + MM);
            Assert.Equal(52.0 + 0.1 - 1.8, local.Height, 4);
        }

        [Theory]
        [InlineData("No such system", true)]
        [InlineData("WGS 84 / UTM zone 32N", false)]
        public void SetLocalReferenceSystem_UnknownSystemOrMissingFile_FailsAndSendsNoPtl(string system, bool fileExists)
        {
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            Assert.True(server.SetLocalReferenceSystem(ShippedRefSys, "WGS 84 / UTM zone 32N"));

            Assert.False(server.SetLocalReferenceSystem(fileExists ? ShippedRefSys : TempFile(null, ".csl"), system));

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

            Assert.Equal(0u, server.SetGeoidHeightsFile(TempFile(GRID, ".ggrid")));

            // 52°N 10°E is the middle of the 2x2 grid: N = (46 + 47 + 48 + 50) / 4 = 47.75; H = 52 + 48 - 47.75
            Assert.Equal(52.25, ReadPtl(server, client, Gga(52, 0, 10, 0, 52.0, 48.0)).Height, 4);
        }

        [Fact]
        public void ImportGsf_WritesGridThatTheServerUses()
        {
            IpcNMEAServer server = StartServer(out IpcNMEAClient client);
            Assert.True(server.SetLocalReferenceSystem(ShippedRefSys, "WGS 84 / UTM zone 32N"));
            string gsf = TempFile("# lat lon N\n52.5 10.5 50\n51.5 9.5 46\n52.5 9.5 48\n51.5 10.5 47\n", ".gsf");
            AtEnd(() => File.Delete(Path.ChangeExtension(gsf, ".ggrid")));

            Assert.Equal(0u, server.ImportGeoidHeightsFile(gsf, GeoidFileTypes.GSF_GEOID_FILE, out string grid));
            Assert.Equal(Path.ChangeExtension(gsf, ".ggrid"), grid);
            Assert.Equal(0u, server.SetGeoidHeightsFile(grid));

            Assert.Equal(52.25, ReadPtl(server, client, Gga(52, 0, 10, 0, 52.0, 48.0)).Height, 4);
        }

        [Theory]
        [InlineData(".ggrid", null, 0xC1030007u)]
        [InlineData(".ggrid", "GEOIDGRID 51.5 9.5 1 1 2 2\n46 47\n48\n", 0xC1030008u)]
        [InlineData(".ggrid", "51.5 9.5 1 1 2 2\n46 47\n48 50\n", 0xC1030008u)]
        public void SetGeoidHeightsFile_MissingOrBadFile_GivesError(string extension, string content, uint error)
        {
            IpcNMEAServer server = Own(new IpcNMEAServer());

            Assert.Equal(error, server.SetGeoidHeightsFile(TempFile(content, extension)));
        }

        [Theory]
        [InlineData(null, 0xC1030007u)]
        [InlineData("51.5 9.5 46\n52.5 9.5 48\n51.5 10.5 47\n", 0xC1030008u)]
        [InlineData("51.5 9.5 46\n52.5 9.5 48\n51.5 10.5 47\n52.5 11.5 50\n", 0xC1030008u)]
        [InlineData("51.5 9.5\n", 0xC1030008u)]
        public void ImportGsf_MissingOrIrregularFile_GivesError(string content, uint error)
        {
            IpcNMEAServer server = Own(new IpcNMEAServer());

            Assert.Equal(error, server.ImportGeoidHeightsFile(TempFile(content, ".gsf"), GeoidFileTypes.GSF_GEOID_FILE, out string grid));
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
            Assert.Equal(9, systems.Count);
            RefSysData gk = systems.Single(s => s.Name == "DHDN / Gauss-Kruger zone 3");
            Assert.Equal("Germany", gk.Country);
            Assert.Equal("Deutsches_Hauptdreiecksnetz", gk.Datum);
            Assert.Equal(ProjectionTypes.TransversalMercator, gk.Projection);
            Assert.Equal(new[] { "Europe", "Germany", "World" }, mgr.CountryNames);
        }

        [Fact]
        public void ActiveSystem_SelectsByName()
        {
            RefSystemsMgr mgr = Own(new RefSystemsMgr());
            mgr.LoadSystems(ShippedRefSys);
            Assert.False(mgr.HasActiveSystem);

            mgr.ActiveSystem = "etrs89 / utm zone 32n";
            Assert.True(mgr.HasActiveSystem);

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
            return systems.Select(s => s.Country + "|" + s.Name + "|" + s.Datum + "|" + s.Projection).ToArray();
        }

        [Fact]
        public void LoadAddOnSystems_AddsAndReplacesByName_LoadSystemsReplacesAll()
        {
            RefSystemsMgr mgr = Own(new RefSystemsMgr());
            mgr.LoadSystems(ShippedRefSys);
            string line = File.ReadLines(ShippedRefSys).First(l => l.StartsWith("Germany;DHDN / Gauss-Kruger zone 3;"));
            string addOn = TempFile(line.Replace("Germany;", "Hessen;") + "\n" + line.Replace("zone 3", "zone 3 copy") + "\n", ".csl");

            Assert.Equal(0u, mgr.LoadAddOnSystems(addOn));
            Assert.Equal(10, mgr.SystemNames.Count);
            Assert.Equal("Hessen", mgr.SystemNames.Single(s => s.Name == "DHDN / Gauss-Kruger zone 3").Country);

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
            Assert.Equal(9, mgr.SystemNames.Count);
        }
        #endregion

        #region EPSG
        [Fact]
        public void FetchByEPSG_KnownCode_AddsSystemUnderEpsg()
        {
            Stubs.EpsgService service = Own(new Stubs.EpsgService(0, RepoFile("stubs", "data", "epsg.txt")));
            Environment.SetEnvironmentVariable("CORENET_EPSG_URL", "http://127.0.0.1:" + service.Port);
            RefSystemsMgr mgr = Own(new RefSystemsMgr());

            Assert.Equal(0u, mgr.FetchByEPSG(31467));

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
            Assert.Empty(mgr.SystemNames);
        }
        #endregion
    }
}
