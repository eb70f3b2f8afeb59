/*
 * Static helpers that turn parsed NMEA sentence objects (GGA, GST, GSA, HDT, RMC, PTL) and WGS84
 * coordinates into display strings, all formatted through the shared NUM_PROV provider. Missing or
 * invalid input maps to resource placeholders: INV_STRING for absent or rejected data, IS_OFFLINE
 * when no position object is given, OVL_STRING for out-of-range accuracy, or an empty string.
 * NMEAColor pairs a brush with a name for use in lists.
 */
using System;
using System.Windows;
using System.Windows.Media;

using static EVVOZO.Commander.NumFormat;

using CoreNET;
using static CoreNET.Coord;

using EVVOZO.Commander.Main;

namespace EVVOZO.Commander.Helper
{
    #region "NMEAColor"

    public class NMEAColor
    {
        public NMEAColor(SolidColorBrush col, string name)
        {
            Color = col;
            Name = name;
        }

        public string Name { get; set; }
        public SolidColorBrush Color { get; set; }

        /// <summary>
        /// Equality and hashing look only at Name; the brush is ignored, and an instance with a
        /// null Name never compares equal.
        /// </summary>
        public override bool Equals(object rhs)
        {
            NMEAColor obj = rhs as NMEAColor;
            return ((obj != null)&&(Name != null) && obj.Name == Name);
        }

        public override int GetHashCode()
        {
            if (Name != null)
            {
                return Name.GetHashCode();
            }

            // Without a name the hash falls back to the reference-based hash.
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    #endregion

    class NMEAHelper
    {
        #region "Constants"

        public static string INV_STRING = Properties.Resources.RAW_INVALID;
        public static string OVL_STRING = Properties.Resources.RAW_OVERFLOW;
        public static string IS_OFFLINE = Properties.Resources.RAW_OFFLINE;

        #endregion

        #region "Static Data"

        /// <summary>
        /// Shown in place of a satellite system label when no system or talker code is known.
        /// </summary>
        public static string LONG_DASH = "—";

        #endregion

        #region "Static Methods"

        public static string GetUTCTime(GGAString gga, GSTString gst)
        {
            if ((gga == null) &&
                (gst == null))
            {
                return INV_STRING;
            }

            // GST time is preferred over GGA time when both sentences are present.
            DateTime time = (gst != null) ? gst.UTCTime : gga.UTCTime;
            return string.Format("{0:00}:{1:00}:{2:00}", time.Hour, time.Minute, time.Second);
        }

        public static string GetUTCTimeTenth(GGAString gga, GSTString gst)
        {
            if ((gga == null) &&
                (gst == null))
            {
                return string.Empty;
            }

            DateTime time = (gst != null) ? gst.UTCTime : gga.UTCTime;
            // Tenths digit of the second, e.g. 370 ms gives "3"; 0 to 99 ms gives an empty string
            // so whole seconds show no tenth.
            int ten = time.Millisecond / 100;
            if (ten <= 0)
            {
                return string.Empty;
            }

            return ten.ToString();
        }

        public static string GetGPSQuality(GGAString gga)
        {
            if (gga != null)
            {
                // A DGPS fix whose reference station ID lies in 120 to 151 is reported as SBAS
                // instead of DGPS.
                bool isSbas = ((GPSQualities.DGPSFix == gga.GPSQuality) &&
                                (gga.DGPSStation >= 120 && gga.DGPSStation <= 151));

                switch (gga.GPSQuality)
                { 
                    case GPSQualities.NoFix:
                        return MainApp.AppModel.LOC_GNSS_NO_FIX;

                    case GPSQualities.GPSFix:
                        return Properties.Resources.QA_GPS_FIX;

                    case GPSQualities.DGPSFix:
                        return isSbas ? Properties.Resources.QA_SBAS : Properties.Resources.QA_DGPS_FIX;

                    case GPSQualities.RTKFixed:
                        return Properties.Resources.QA_RTK_FIXED;

                    case GPSQualities.RTKFloat:
                        return Properties.Resources.QA_RTK_FLOAT;

                    case GPSQualities.WAASFix:
                        return Properties.Resources.QA_SBAS;

                    default:
                        break;
                }

                // Quality values without a case here are shown by their enum name.
                return gga.GPSQuality.ToString();
            }

            return INV_STRING;
        }

        public static string GetUsedSatCount(GGAString gga)
        {
            if (gga != null)
            {
                return gga.UsedSatCount.ToString();
            }

            return INV_STRING;
        }

        public static string GetLatitude(CoordWGS84 pos)
        {
            if (pos != null)
            {
                ushort deg, min;
                double sec;
                double val;

                val = pos.GetLatitude(out deg, out min, out sec);

                // A value of exactly 0.0 is treated as no fix. Otherwise the sign picks the
                // hemisphere, e.g. deg 48, min 7, sec 3.5 gives 48° 07' 03.5000" N.
                if (val != 0.0)
                {
                    return string.Format(NUM_PROV, "{0:00}° {1:00}' {2:00.0000}\" {3}", deg, min, sec, val < 0.0 ? 'S' : 'N');
                }
                return INV_STRING;
            }

            return IS_OFFLINE;
        }

        public static string GetLongitude(CoordWGS84 pos)
        {
            if (pos != null)
            {
                ushort deg, min;
                double sec;
                double val;

                val = pos.GetLongitude(out deg, out min, out sec);

                if (val != 0.0)
                {
                    return string.Format(NUM_PROV, "{0:00}° {1:00}' {2:00.0000}\" {3}", deg, min, sec, val < 0.0 ? 'W' : 'E');
                }
                return INV_STRING;
            }

            return IS_OFFLINE;
        }

        public static string GetHeight(double? h)
        {
            if (h.HasValue)
            {
                return string.Format(NUM_PROV, "{0:0.000} m", h);
            }

            return string.Empty;
        }

        public static string GetAltitude(CoordWGS84 pos)
        {
            if (pos != null)
            {
                // Latitude 0.0 is used as the no-fix marker here too, so height is shown only with
                // a valid position.
                if (pos.Latitude != 0.0)
                {
                    return string.Format(NUM_PROV, "{0:0.000} m", pos.Height);
                }
                return INV_STRING;
            }

            return IS_OFFLINE;
        }

        public static string GetAltEllipsoid(CoordWGS84 pos, float? geoidHeight)
        {
            // A missing geoid height gives the same offline text as a missing position; otherwise
            // the geoid height is added to pos.Height.
            if ((pos != null) && (geoidHeight.HasValue))
            {
                if (pos.Latitude != 0.0)
                {
                    return string.Format(NUM_PROV, "{0:0.000} m", pos.Height + (double?)geoidHeight);
                }
                return INV_STRING;
            }

            return IS_OFFLINE;
        }

        public static string GetDGPSAge(GGAString gga)
        {
            if (gga == null)
            {
                return INV_STRING;
            }

            return string.Format(NUM_PROV, "{0:0}", gga.DGPSAge);
        }

        public static string GetPDOP(GSAString gsa)
        {
            if (gsa == null)
            {
                return INV_STRING;
            }

            return string.Format(NUM_PROV, "{0:0.0}", gsa.PDOP);
        }

        public static string GetAccuracyPos(GSTString gst)
        {
            if (gst != null)
            {
                float dev = gst.DeviationPosition;
                
                // Values of zero or below are invalid. Values from 0 to 100 show two decimals and
                // are raised to at least 0.01 so a real fix never reads 0.00, e.g. 0.004 gives
                // "0.01". Values of 100 or more give the overflow text.
                if (dev > 0.0)
                {
                    if (dev < 100.0)
                    {
                        if (dev < 0.01)
                        {
                            dev = 0.01f; 
                        }
                        return string.Format(NUM_PROV, "{0:0.00}", dev);
                    }
                    return OVL_STRING;
                }
            }

            return INV_STRING;
        }

        public static string GetAccuracyAlt(GSTString gst)
        {
            if (gst != null)
            {
                // Same ranges and clamping as the position accuracy above.
                float dev = gst.DeviationAltitude;

                if (dev > 0.0)
                {
                    if (dev < 100.0)
                    {
                        if (dev < 0.01)
                        {
                            dev = 0.01f; 
                        }
                        return string.Format(NUM_PROV, "{0:0.00}", dev);
                    }
                    return OVL_STRING;
                }
            }

            return INV_STRING;
        }

        public static string GetHeading(HDTString hdt)
        {
            if (hdt != null)
            {
                return string.Format(NUM_PROV, "{0:0.00}°", hdt.Heading);
            }

            return INV_STRING;
        }

        public static string GetSpeed(RMCString rmc, bool kmh)
        {
            if (rmc != null)
            {
                // The kmh flag chooses between SpeedKmh and Speed; both show one decimal.
                return kmh ? string.Format(NUM_PROV, "{0:0.0}", rmc.SpeedKmh) :
                             string.Format(NUM_PROV, "{0:0.0}", rmc.Speed);
            }

            return INV_STRING;
        }

        public static string GetResiduals(PTLString ptl, Settings.AppSettings appSetts)
        {
            // No PTL sentence or no fix shift gives an empty string, as do modes without a branch
            // below. Values are rounded to whole millimetres.
            Coord fixShift = ptl?.RTCMFixShift;
            if (fixShift != null)
            {
                RTCMFixModes trafoMode = appSetts.TransformOnlineMode;
                // && binds tighter than ||, so Z shows height only whatever UseGeoidFile says.
                // System shows height only when a geoid file is used.
                if (appSetts.UseGeoidFile && (RTCMFixModes.System == trafoMode) || (RTCMFixModes.Z == trafoMode))
                {
                    return string.Format(NUM_PROV, "Z:{0:0}mm", fixShift.Height);
                }
                else
                if (RTCMFixModes.XYZ == trafoMode)
                {
                    return string.Format(NUM_PROV, "E:{0:0}mm N:{1:0}mm Z:{2:0}mm", fixShift.Easting, fixShift.Northing, fixShift.Height);
                }
                else
                if (RTCMFixModes.XY == trafoMode)
                {
                    return string.Format(NUM_PROV, "E:{0:0}mm N:{1:0}mm", fixShift.Easting, fixShift.Northing);
                }
            }

            return string.Empty;
        }
        internal static readonly IFormatProvider NUM_PROV = NumFmtProvider;
        #endregion
    }
}
