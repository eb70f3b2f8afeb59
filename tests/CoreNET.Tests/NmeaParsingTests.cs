/*
 * Tests the sentence parsers of valrarix. CNMEAString.Create parses text into a native object and
 * returns a pointer to it, and wrapper classes such as GGAString read that object through pointer
 * constructors; each wrapper is disposed by a using block. Further tests collect GSV sentences of
 * several talkers into one cycle, read NovAtel logs by CRC and status bits, format and parse PTL
 * sentences, check UBX frames, and map NMEA types to IPC mask bits. The class is unsafe because
 * the tests handle raw pointers.
 */
using System;
using CoreNET;
using valrarix;
using Xunit;

namespace CoreNET.Tests
{
    /// <summary>
    /// The sentence parser (valrarix.CNMEAString.Create) read through the wrappers' internal
    /// constructors. The NMEA sentences with their checksums are the common textbook examples; the
    /// NovAtel logs carry CRCs computed for them.
    /// </summary>
    public unsafe class NmeaParsingTests
    {
        private const string Gga = "$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47";

        /// <summary>
        /// Pointer types cannot be generic type arguments, so the pointer travels as IntPtr and
        /// each caller's lambda casts it back to its native type.
        /// </summary>
        private static T Parse<T>(string sentence, Func<IntPtr, T> wrap)
        {
            return wrap((IntPtr)CNMEAString.Create(sentence));
        }

        private static GGAString ParseGga(string s) => Parse(s, p => new GGAString((CGGAString*)p));

        [Fact]
        public void Gga_GivesHeaderPositionAndFields()
        {
            using (GGAString gga = ParseGga(Gga))
            {
                Assert.True(gga.IsValid);
                Assert.Equal(0u, gga.ErrorCode);
                Assert.Equal("GGA", gga.TypeName);
                Assert.Equal("GP", gga.TalkerId);
                Assert.Equal(0x47, gga.CheckSum);
                Assert.Equal(NMEASources.User, gga.NMEASource);
                // NMEA writes ddmm.mmm: 4807.038 is 48 degrees plus 7.038 minutes, that is 48 +
                // 7.038/60 = 48.1173 degrees.
                Assert.Equal(48.0 + 7.038 / 60.0, gga.Position.Latitude, 9);
                Assert.Equal(11.0 + 31.0 / 60.0, gga.Position.Longitude, 9);
                Assert.Equal(545.4, gga.Position.Height, 9);
                // 48° 7.038' N = 48° 7' 2.28"
                Assert.Equal(gga.Position.Latitude, gga.Position.GetLatitude(out ushort deg, out ushort min, out double sec));
                Assert.Equal((48, 7), (deg, min));
                Assert.Equal(2.28, sec, 6);
                Assert.Equal(GPSQualities.GPSFix, gga.GPSQuality);
                Assert.Equal(8, gga.UsedSatCount);
                Assert.Equal(0.9f, gga.HDOP);
                Assert.Equal(46.9f, gga.GeoidHeight);
                // The DGPS age and station fields are empty in this sentence and read as 0.
                Assert.Equal(0f, gga.DGPSAge);
                Assert.Equal(0, gga.DGPSStation);
                DateTime time = (DateTime)gga.UTCTime;
                // GGA carries no date, so only the time of day is compared: 123519 is 12:35:19.
                Assert.Equal(new TimeSpan(12, 35, 19), time.TimeOfDay);
            }
        }

        [Fact]
        public void Gga_SouthWestIsNegative_AndRtkWithDgpsFields()
        {
            using (GGAString gga = ParseGga("$GPGGA,092750.370,3356.500,S,07040.250,W,4,12,0.6,710.2,M,28.1,M,1.2,0031*7C"))
            {
                Assert.True(gga.IsValid);
                CoordWGS84 pos = gga.Position;
                // S and W give negative values: 3356.500 S becomes -(33 + 56.5/60) = -33.941667.
                Assert.Equal(-(33.0 + 56.5 / 60.0), pos.Latitude, 9);
                Assert.Equal(-(70.0 + 40.25 / 60.0), pos.Longitude, 9);
                Assert.Equal(GPSQualities.RTKFixed, gga.GPSQuality);
                Assert.Equal(1.2f, gga.DGPSAge);
                Assert.Equal(31, gga.DGPSStation);
                // The fraction .370 of the time field becomes 370 ms.
                Assert.Equal(370, ((DateTime)gga.UTCTime).Millisecond);

                // 33° 56.5' S = 33° 56' 30"; 70° 40.25' W = 70° 40' 15"
                Assert.True(pos.GetLatitude(out ushort deg, out ushort min, out double sec) < 0.0);
                Assert.Equal((33, 56), (deg, min));
                Assert.Equal(30.0, sec, 6);
                Assert.True(pos.GetLongitude(out deg, out min, out sec) < 0.0);
                Assert.Equal((70, 40), (deg, min));
                Assert.Equal(15.0, sec, 6);
            }
        }

        [Fact]
        public void Gga_EmptyFieldsReadAsZero()
        {
            // A sentence whose fields are empty except quality 0 is still valid. Its time is
            // DateTime.MinValue and its numbers are zero.
            using (GGAString gga = ParseGga("$GPGGA,,,,,,0,,,,,,,,*66"))
            {
                Assert.True(gga.IsValid);
                Assert.Equal(DateTime.MinValue, gga.UTCTime);
                Assert.Equal(GPSQualities.NoFix, gga.GPSQuality);
                Assert.Equal(0.0, gga.Position.Latitude);
                Assert.Equal(0, gga.UsedSatCount);
            }
        }

        /// <summary>
        /// Rows are: checksum off by one (*48 for *47), no checksum at all, an unknown type XYZ,
        /// GGA cut after eight fields, a letter in the time field, and a sentence without the
        /// leading $.
        /// </summary>
        [Theory]
        [InlineData("$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*48", ErrorTexts.NMEA_CHECKSUM)]
        [InlineData("$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,", ErrorTexts.NMEA_CHECKSUM)]
        [InlineData("$GPXYZ,1,2,3*50", ErrorTexts.NMEA_UNKNOWN_TYPE)]
        [InlineData("$GPGGA,123519,4807.038,N,01131.000,E,1,08*77", ErrorTexts.NMEA_TOO_FEW_FIELDS)]
        [InlineData("$GPGGA,1235x9,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*0E", ErrorTexts.NMEA_MALFORMED)]
        [InlineData("GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47", ErrorTexts.NMEA_MALFORMED)]
        public void BadSentence_IsInvalidWithItsErrorCode(string sentence, uint code)
        {
            using (NMEAString nmea = Parse(sentence, p => new NMEAString((CNMEAString*)p)))
            {
                Assert.False(nmea.IsValid);
                Assert.Equal(code, nmea.ErrorCode);
                Assert.False(string.IsNullOrEmpty(nmea.ErrorText));
                // The error text must be readable words, not a hex code.
                Assert.DoesNotContain("0x", nmea.ErrorText);
            }
        }

        [Fact]
        public void NoText_GivesNoObject()
        {
            // Empty text gives a null pointer, not an invalid object.
            Assert.True(CNMEAString.Create("") == null);
        }

        [Fact]
        public void Gsa_GivesModesAndDilutions()
        {
            // A means automatic selection and 3 means a 3D fix. Empty PRN slots are skipped:
            // 04,05,,09,12,,,24 gives 4, 5, 9, 12, 24.
            using (GSAString gsa = Parse("$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1*39", p => new GSAString((CGSAString*)p)))
            {
                Assert.True(gsa.IsValid);
                Assert.Equal(GPSSelections.Automatic, gsa.Selection);
                Assert.Equal(GPSFixModes.Fix3D, gsa.FixMode);
                Assert.Equal(2.5f, gsa.PDOP);
                Assert.Equal(1.3f, gsa.HDOP);
                Assert.Equal(2.1f, gsa.VDOP);
                Assert.Equal(new ushort[] { 4, 5, 9, 12, 24 }, CGSAString.UsedPrns(gsa.GetNativeGSA()));
            }
        }

        [Fact]
        public void Gst_GivesDeviationsAndHorizontalPosition()
        {
            using (GSTString gst = Parse("$GPGST,024603.00,3.2,6.6,4.7,47.3,5.8,5.6,22.0*58", p => new GSTString((CGSTString*)p)))
            {
                Assert.True(gst.IsValid);
                Assert.Equal(3.2f, gst.DeviationRMS);
                Assert.Equal(6.6f, gst.DeviationMajor);
                Assert.Equal(4.7f, gst.DeviationMinor);
                Assert.Equal(47.3f, gst.OrientationMajor);
                Assert.Equal(5.8f, gst.DeviationLatitude);
                Assert.Equal(5.6f, gst.DeviationLongitude);
                Assert.Equal(22.0f, gst.DeviationAltitude);
                // DeviationPosition combines the latitude and longitude deviations: sqrt(5.8² +
                // 5.6²) ≈ 8.0623.
                Assert.Equal(Math.Sqrt(5.8 * 5.8 + 5.6 * 5.6), gst.DeviationPosition, 4);
                Assert.Equal(new TimeSpan(2, 46, 3), ((DateTime)gst.UTCTime).TimeOfDay);
            }
        }

        [Fact]
        public void Rmc_GivesSpeedCourseAndWesternVariation()
        {
            using (RMCString rmc = Parse("$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A", p => new RMCString((CRMCString*)p)))
            {
                Assert.True(rmc.IsValid);
                Assert.Equal(22.4f, rmc.Speed);
                // Speed is in knots, and one knot is 1.852 km/h: 22.4 knots give 41.4848 km/h.
                Assert.Equal(22.4 * 1.852, rmc.SpeedKmh, 4);
                Assert.Equal(84.4f, rmc.Course);
                // A western variation is negative: 003.1,W reads as -3.1.
                Assert.Equal(-3.1f, rmc.Variation);
            }
        }

        [Fact]
        public void Hdt_GivesHeading()
        {
            using (HDTString hdt = Parse("$GPHDT,274.07,T*03", p => new HDTString((CHDTString*)p)))
            {
                Assert.True(hdt.IsValid);
                Assert.Equal(274.07f, hdt.Heading);
            }
        }

        [Fact]
        public void Zda_IsParsedForItsTime()
        {
            CNMEAString* p = CNMEAString.Create("$GPZDA,201530.00,04,07,2002,00,00*60");
            using (NMEAString zda = new NMEAString(p))
            {
                Assert.True(zda.IsValid);
                Assert.Equal("ZDA", zda.TypeName);
                // ZDA has no wrapper class of its own; its time is read from the native object
                // through Heap.Get. Day 04, month 07 and year 2002 with 201530.00 give 4 July
                // 2002, 20:15:30 UTC.
                Assert.Equal(new DateTime(2002, 7, 4, 20, 15, 30, DateTimeKind.Utc), Heap.Get<ZdaData>(p).Time);
            }
        }

        /// <summary>
        /// In these sentences GPS has two GSV sentences with 7 satellites in view, GLONASS two with
        /// 5, and Galileo one with 3.
        /// </summary>
        private const string GpGsv1 = "$GPGSV,2,1,07,04,77,046,45,05,13,312,38,09,45,134,41,12,09,221,*76";
        private const string GpGsv2 = "$GPGSV,2,2,07,24,58,262,47,33,22,210,40,02,,,*75";
        private const string GlGsv1 = "$GLGSV,2,1,05,65,35,110,39,72,60,300,44,73,12,020,31,80,05,190,*6E";
        private const string GlGsv2 = "$GLGSV,2,2,05,81,41,250,37*5F";
        private const string GaGsv = "$GAGSV,1,1,03,301,50,080,42,305,22,140,36,312,08,330,*6C";
        private const string GnGsa = "$GNGSA,A,3,04,05,09,24,,,,,,,,,1.6,0.9,1.3,1*33";
        private const string GpGga = "$GPGGA,120300.00,4722.61400,N,00832.50200,E,1,08,0.9,408.512,M,47.4,M,,*6E";

        [Fact]
        public void GsvCycle_InterleavedTalkersOfOneEpoch_GiveOneCycleWithAllSatellites()
        {
            var collector = new GsvCycleCollector();
            string[] epoch = { GpGsv1, GlGsv1, GaGsv, GpGsv2, GlGsv2 };
            foreach (string sentence in epoch)
            {
                // Add returns null while a run of GSV sentences is still growing.
                Assert.Null(collector.Add(sentence));
            }
            // the run ends at the next sentence that is not a GSV
            string[] cycle = collector.Add(GnGsa);
            Assert.Equal(epoch, cycle);
            // Sentences after the finished cycle give nothing, and End finds no open run.
            Assert.Null(collector.Add(GpGga));
            Assert.Null(collector.End());

            // CreateCycle takes the PRNs in use, here those of the GSA plus 65, 72 and 301, and
            // marks those satellites. That makes 7 in use of 7 + 5 + 3 = 15 in view, in a cycle of
            // five sentences.
            using (GSVString gsv = new GSVString(CGSVString.CreateCycle(cycle, new ushort[] { 4, 5, 9, 24, 65, 72, 301 })))
            {
                Assert.True(gsv.IsValid);
                Assert.True(gsv.IsComplete);
                Assert.Equal(5, gsv.Messages);
                Assert.Equal(5, gsv.MessageNr);
                Assert.Equal(7 + 5 + 3, gsv.SatellitesInView);
                Assert.Equal(7, gsv.SatellitesInUse);

                // sentence order, each satellite with its own talker and system
                ushort[] prns = { 4, 5, 9, 12, 65, 72, 73, 80, 301, 305, 312, 24, 33, 2, 81 };
                for (ushort i = 0; i < prns.Length; i++)
                {
                    Assert.True(gsv.GetSatelliteInfo(i, out GSVSatData sat));
                    Assert.Equal(prns[i], sat.prn);
                }
                // Index 15 is past the last satellite, so the lookup fails.
                Assert.False(gsv.GetSatelliteInfo((ushort)prns.Length, out _));

                Assert.True(gsv.GetSatelliteInfo(0, out GSVSatData first));
                Assert.Equal((4, 77, 46, 45, SATSystems.GPS, true), (first.prn, first.elevation, first.azimuth, first.strength, first.system, first.inUse));
                Assert.Equal(('G', 'P'), ((char)first.talker1, (char)first.talker2));
                Assert.True(gsv.GetSatelliteInfo(3, out GSVSatData sat12));
                // PRN 12 has an empty signal field, which reads as 0, and PRN 12 is not in the
                // in-use list.
                Assert.Equal((12, 0, false), (sat12.prn, (int)sat12.strength, sat12.inUse));
                Assert.True(gsv.GetSatelliteInfo(5, out GSVSatData glonass));
                Assert.Equal((72, SATSystems.GLONASS, true), (glonass.prn, glonass.system, glonass.inUse));
                Assert.Equal(('G', 'L'), ((char)glonass.talker1, (char)glonass.talker2));
                Assert.True(gsv.GetSatelliteInfo(8, out GSVSatData galileo));
                Assert.Equal((301, SATSystems.Galileo, true), (galileo.prn, galileo.system, galileo.inUse));
                Assert.Equal(('G', 'A'), ((char)galileo.talker1, (char)galileo.talker2));
                Assert.True(gsv.GetSatelliteInfo(12, out GSVSatData sbas));
                // The system does not follow the talker alone: PRN 33 in a GP sentence is SBAS.
                Assert.Equal((33, SATSystems.SBAS, false), (sbas.prn, sbas.system, sbas.inUse));
                Assert.True(gsv.GetSatelliteInfo(14, out GSVSatData last));
                Assert.Equal((81, SATSystems.GLONASS, false), (last.prn, last.system, last.inUse));
            }

            // a single talker gives the cycle it gave before: n of n, its own counts
            Assert.Null(collector.Add(GpGsv1));
            Assert.Null(collector.Add(GpGsv2));
            cycle = collector.Add(GpGsv1); // sentence 1 of the talker again starts the next epoch's run
            Assert.Equal(new[] { GpGsv1, GpGsv2 }, cycle);
            using (GSVString gsv = new GSVString(CGSVString.CreateCycle(cycle, null)))
            {
                Assert.True(gsv.IsComplete);
                // With no in-use list, no satellite is in use; the cycle is 2 of 2 with 7 in view.
                Assert.Equal((2, 2, 7, 0), (gsv.Messages, gsv.MessageNr, (int)gsv.SatellitesInView, (int)gsv.SatellitesInUse));
            }
        }

        [Fact]
        public void GsvCycle_GapInOneTalkersPart_DropsTheEpochsCycle()
        {
            var collector = new GsvCycleCollector();
            // GLONASS sentence 1 of 2 is missing: the whole epoch's cycle is dropped
            Assert.Null(collector.Add(GpGsv1));
            Assert.Null(collector.Add(GpGsv2));
            Assert.Null(collector.Add(GlGsv2));
            Assert.Null(collector.Add(GaGsv));
            Assert.Null(collector.Add(GnGsa));

            // GPS sentence 2 of 2 is missing: its part is broken when the run ends
            Assert.Null(collector.Add(GpGsv1));
            Assert.Null(collector.Add(GlGsv1));
            Assert.Null(collector.Add(GlGsv2));
            Assert.Null(collector.Add(GpGga));

            // a GSV that starts a talker's sentence 1 again ends the broken run; the next epoch is whole
            Assert.Null(collector.Add(GpGsv2));
            Assert.Null(collector.Add(GpGsv1));
            Assert.Null(collector.Add(GlGsv1));
            Assert.Null(collector.Add(GpGsv2));
            Assert.Null(collector.Add(GlGsv2));
            // End returns the open run when every talker's part is whole, keeping the order in
            // which the sentences arrived.
            Assert.Equal(new[] { GpGsv1, GlGsv1, GpGsv2, GlGsv2 }, collector.End());

            // CreateCycle reports IsComplete false whenever a talker lacks a sentence, whether the
            // first or all but the last.
            using (GSVString gsv = new GSVString(CGSVString.CreateCycle(new[] { GpGsv1, GpGsv2, GlGsv2 }, null)))
            {
                Assert.False(gsv.IsComplete);
            }
            using (GSVString gsv = new GSVString(CGSVString.CreateCycle(new[] { GpGsv2 }, null)))
            {
                Assert.False(gsv.IsComplete);
            }
        }

        /// <summary>
        /// The log's solution fields map in order to the properties asserted below: position,
        /// velocities north, east and up, attitude, standard deviations, extended status 3 and
        /// update time 7.
        /// </summary>
        private const string NovStatusBits =
            "#INSPVAXA,COM1,0,73.5,FINESTEERING,1695,309428.000,00880003,4e77,43562;INS_SOLUTION_GOOD,INS_RTKFIXED," +
            "51.116401221,-114.037997600,1064.3470,-16.9000,3.0000,4.0000,-12.0000,0.8777,4.7285,-12.3500," +
            "0.9910,0.9760,1.8540,0.0036,0.0039,0.0026,0.1038,0.1053,0.1091,3,7*b24fe5b7";

        [Fact]
        public void NovInspvax_GivesSolutionAndReceiverStatusBits()
        {
            using (NOVString nov = Parse(NovStatusBits, p => new NOVString((CNOVString*)p)))
            {
                Assert.True(nov.IsValid);
                Assert.Equal("INSPVAXA", nov.TypeName);
                Assert.True(nov.HasPosition);
                Assert.Equal(51.116401221, nov.Position.Latitude, 9);
                Assert.Equal(-114.0379976, nov.Position.Longitude, 9);
                Assert.Equal(1064.347, nov.Position.Height, 9);
                Assert.Equal((3.0, 4.0, -12.0), (nov.VeloNorth, nov.VeloEast, nov.VeloUp));
                // SpeedXY uses north and east: sqrt(3² + 4²) = 5. Speed adds up: sqrt(9 + 16 +
                // 144) = 13.
                Assert.Equal(5.0, nov.SpeedXY, 9);
                Assert.Equal(13.0, nov.Speed, 9);
                Assert.Equal((0.8777, 4.7285, -12.35), (nov.Roll, nov.Pitch, nov.Azimuth));
                Assert.Equal((0.991f, 0.976f, 1.854f), (nov.DevLatitude, nov.DevLongitude, nov.DevAltitude));
                Assert.Equal((0.0036f, 0.0039f, 0.0026f), (nov.DevVeloNorth, nov.DevVeloEast, nov.DevVeloUp));
                Assert.Equal((0.1038f, 0.1053f, 0.1091f), (nov.DevRoll, nov.DevPitch, nov.DevAzimuth));
                Assert.Equal(3u, nov.ExtStatus);
                Assert.Equal(7, nov.PosUpdTime);

                // 0x00880003: bits 0, 1, 19 and 23
                Assert.Equal(0x00880003u, nov.ReceiverStatus);
                Assert.True(nov.ErrorStatus);
                Assert.True(nov.ErrorTemperature);
                Assert.True(nov.ErrorPosition);
                Assert.True(nov.ErrorOscillator);
                Assert.False(nov.ErrorVoltage);
                Assert.False(nov.ErrorPositionFIX);
                Assert.False(nov.ErrorClockModel);
                Assert.False(nov.ErrorJammerDetected);
            }
        }

        [Theory]
        [InlineData("#INSPVAXA,COM1,0,73.5,FINESTEERING,1695,309428.000,00000000,4e77,43562;INS_INACTIVE,NONE,0.000000000,0.000000000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0.0000,0,0*cecb428d")]
        [InlineData("#RXSTATUSA,COM1,0,73.5,FINESTEERING,1695,309428.000,00000001,4e77,43562;00000001,0*ef4e88c3")]
        public void NovLogWithoutSolution_HasNoPosition(string log)
        {
            using (NOVString nov = Parse(log, p => new NOVString((CNOVString*)p)))
            {
                Assert.True(nov.IsValid);
                Assert.False(nov.HasPosition);
            }
        }

        [Fact]
        public void NovLogWithBadCrc_IsInvalid()
        {
            // Changing the last CRC digit gives the same checksum code as a bad NMEA checksum.
            using (NOVString nov = Parse(NovStatusBits.Replace("*b24fe5b7", "*b24fe5b8"), p => new NOVString((CNOVString*)p)))
            {
                Assert.False(nov.IsValid);
                Assert.Equal(ErrorTexts.NMEA_CHECKSUM, nov.ErrorCode);
            }
        }

        [Fact]
        public void Ptl_CarriesSourceGgaLocalCoordFixModeAndShift()
        {
            // Format writes the local coordinate with four decimals (498.5 becomes 498.5000), then
            // two mode fields, the shift, and finally the source GGA without its $. Parsing the
            // result gives back that GGA, with talker P and type PTL.
            string ptl = CPTLString.Format(Gga + "\r\n", 5333123.4567, 412345.6789, 498.5, RTCMFixModes.XY, 1.5, -2.5, 12.0);
            Assert.StartsWith("$PTL,5333123.4567,412345.6789,498.5000,0,3,1.5,-2.5,12.0,GPGGA,123519,", ptl);

            using (PTLString p = Parse(ptl, x => new PTLString((CPTLString*)x)))
            {
                Assert.True(p.IsValid);
                Assert.Equal(("PTL", "P"), (p.TypeName, p.TalkerId));
                Assert.Equal((5333123.4567, 412345.6789, 498.5), (p.LocalCoord.Northing, p.LocalCoord.Easting, p.LocalCoord.Height));
                Assert.Equal(RTCMFixModes.XY, p.RTCMFixMode);
                Assert.Equal((1.5, -2.5, 12.0), (p.RTCMFixShift.Northing, p.RTCMFixShift.Easting, p.RTCMFixShift.Height));
                using (GGAString gga = p.GGAStringSource)
                {
                    Assert.True(gga.IsValid);
                    Assert.Equal(545.4, gga.Position.Height, 9);
                }
            }
        }

        [Theory]
        [InlineData(new byte[] { 0xB5, 0x62, 0x01, 0x02, 0x00, 0x00, 0x03, 0x0A }, 0u)]
        [InlineData(new byte[] { 0xB5, 0x62, 0x01, 0x02, 0x00, 0x00, 0x03, 0x0B }, ErrorTexts.NMEA_CHECKSUM)]
        [InlineData(new byte[] { 0xB5, 0x62, 0x01, 0x02, 0x04, 0x00, 0x03, 0x0A }, ErrorTexts.NMEA_TOO_FEW_FIELDS)]
        public void UbxFrame_IsAcceptedWhenLengthAndChecksumFit(byte[] frame, uint code)
        {
            using (UBXString ubx = new UBXString(CUBXString.Create(frame)))
            {
                Assert.Equal(code, ubx.ErrorCode);
            }
        }

        [Theory]
        [InlineData(NMEATypes.GGA, IpcGrpNMEA.SUB_NMEA_GGA, true)]
        [InlineData(NMEATypes.GSV, IpcGrpNMEA.SUB_NMEA_GGA | IpcGrpNMEA.SUB_NMEA_GSV, true)]
        [InlineData(NMEATypes.GST, IpcGrpNMEA.SUB_NMEA_GGA | IpcGrpNMEA.SUB_NMEA_GSV, false)]
        [InlineData(NMEATypes.HDT, IpcGrpNMEA.SUB_NMEA_HDT, true)]
        public void IsTypeSetInMask_UsesTheBitsOfIpcGrpNMEA(NMEATypes type, uint mask, bool expected)
        {
            Assert.Equal(expected, NMEAString.IsTypeSetInMask(type, mask));
        }
    }
}
