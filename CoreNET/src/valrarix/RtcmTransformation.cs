using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace valrarix
{
    /// <summary>Reads the fields of an RTCM 3 message: packed MSB first, unaligned.</summary>
    internal sealed class RtcmBits
    {
        private readonly byte[] m_Message;
        private int m_Pos;

        internal RtcmBits(byte[] message)
        {
            m_Message = message;
        }

        internal long U(int bits)
        {
            long value = 0;
            for (int i = 0; i < bits; i++, m_Pos++)
            {
                value = (value << 1) | (long)((m_Message[m_Pos >> 3] >> (7 - (m_Pos & 7))) & 1);
            }
            return value;
        }

        internal long S(int bits)
        {
            long value = U(bits);
            return value >= 1L << (bits - 1) ? value - (1L << bits) : value;
        }

        /// <summary>A character counter of the given width, then that many 8-bit characters.</summary>
        internal string Text(int counterBits)
        {
            char[] text = new char[U(counterBits)];
            for (int i = 0; i < text.Length; i++)
            {
                text[i] = (char)U(8);
            }
            return new string(text);
        }
    }

    /// <summary>1021 (Helmert / abridged Molodenski) or 1022 (Molodenski-Badekas): source → target system.</summary>
    internal sealed class RtcmDatum
    {
        internal int Number, SystemId, Computation;
        internal string Source, Target;
        /// <summary>Translations (m), rotations (arc seconds), scale (ppm), the 1022 rotation point (m).</summary>
        internal double Dx, Dy, Dz, R1, R2, R3, Ds, Xp, Yp, Zp;
        /// <summary>Semi-axes of the source and the target ellipsoid (m).</summary>
        internal double As, Bs, At, Bt;
    }

    /// <summary>1025, 1026 or 1027: the projection type (DF170) and its parameters in message order (degrees, scale, metres).</summary>
    internal sealed class RtcmProjection
    {
        internal int Number, SystemId, Type;
        internal bool Rectified;
        internal double[] Values;
    }

    /// <summary>
    /// 1023 (residuals on a latitude/longitude grid, arc seconds and metres) or 1024 (on a plane grid,
    /// metres): 4 × 4 points from the south-west origin, row by row from south to north, each row from
    /// west to east, spaced by the extensions; the shift of a point is the mean plus its residual.
    /// </summary>
    internal sealed class RtcmGrid
    {
        internal int Number, SystemId;
        /// <summary>North, east and height shift, each interpolated bilinearly; NaN outside the grid.</summary>
        internal GeoidGrid[] Shifts;
    }

    /// <summary>
    /// The reference system an RTCM stream sends: the 1021/1022 and the 1025/1026/1027 of one system
    /// number make it complete; the latest 1023/1024 of that number holds its residuals.
    /// </summary>
    internal sealed class RtcmSystem
    {
        private const double Rad = Math.PI / 180.0;
        private readonly Dictionary<int, RtcmDatum> m_Datums = new Dictionary<int, RtcmDatum>();
        private readonly Dictionary<int, RtcmProjection> m_Projections = new Dictionary<int, RtcmProjection>();
        private readonly Dictionary<int, RtcmGrid> m_Grids = new Dictionary<int, RtcmGrid>();
        private readonly object m_Lock = new object();
        private RtcmDatum m_Datum;

        /// <summary>The complete system, null until one has come.</summary>
        internal RefSys System { get; private set; }

        /// <summary>One message of the stream; the system when this message made it complete or changed it, else null.</summary>
        internal RefSys Add(byte[] message)
        {
            object decoded = Decode(message);
            lock (m_Lock)
            {
                int id;
                switch (decoded)
                {
                    case RtcmDatum datum: m_Datums[id = datum.SystemId] = datum; break;
                    case RtcmProjection projection: m_Projections[id = projection.SystemId] = projection; break;
                    case RtcmGrid grid: m_Grids[grid.SystemId] = grid; return null;
                    default: return null;
                }
                if (!m_Datums.TryGetValue(id, out RtcmDatum d) || !m_Projections.TryGetValue(id, out RtcmProjection p))
                {
                    return null;
                }
                string wkt = Wkt(d, p);
                RefSys system = wkt == null || wkt == System?.Wkt ? null : RefSys.Create(d.Target, "RTCM", wkt);
                if (system != null)
                {
                    System = system;
                    m_Datum = d;
                }
                return system;
            }
        }

        /// <summary>
        /// The residual shift (metres north, east, up) at a WGS84 position, from the latest 1023/1024 of
        /// the system's number: 1023 at the position in the system's latitude/longitude, 1024 at its
        /// northing/easting. Zero without a system or a grid, and outside the grid.
        /// </summary>
        internal void Shift(double latitude, double longitude, double height, out double north, out double east, out double up)
        {
            north = east = up = 0.0;
            RefSys system;
            RtcmDatum datum;
            RtcmGrid grid;
            lock (m_Lock)
            {
                system = System;
                datum = m_Datum;
                if (system == null || !m_Grids.TryGetValue(datum.SystemId, out grid))
                {
                    return;
                }
            }
            double n, e;
            bool plane = grid.Number == 1024;
            if (!(plane ? system.ToLocal(latitude, longitude, height, out n, out e) : system.ToGeographic(latitude, longitude, height, out n, out e)))
            {
                return;
            }
            double[] shift = grid.Shifts.Select(s => s.Undulation(n, e)).ToArray();
            if (double.IsNaN(shift[0]))
            {
                return;
            }
            if (!plane)
            {
                // arc seconds to metres along the meridian and the parallel of the target ellipsoid
                double e2 = 1 - datum.Bt * datum.Bt / (datum.At * datum.At), sin = Math.Sin(n * Rad);
                double w = Math.Sqrt(1 - e2 * sin * sin);
                shift[0] *= Rad / 3600 * datum.At * (1 - e2) / (w * w * w);
                shift[1] *= Rad / 3600 * datum.At / w * Math.Cos(n * Rad);
            }
            north = shift[0];
            east = shift[1];
            up = shift[2];
        }

        /// <summary>A transformation message 1021-1027 decoded; null for another or a short one.</summary>
        internal static object Decode(byte[] message)
        {
            RtcmBits b = new RtcmBits(message);
            try
            {
                int number = (int)b.U(12);
                switch (number)
                {
                    case 1021:
                    case 1022:
                        RtcmDatum d = new RtcmDatum { Number = number, Source = b.Text(5), Target = b.Text(5), SystemId = (int)b.U(8) };
                        b.U(10 + 5);
                        d.Computation = (int)b.U(4);
                        b.U(2 + 19 + 20 + 14 + 14);
                        d.Dx = b.S(23) / 1000.0;
                        d.Dy = b.S(23) / 1000.0;
                        d.Dz = b.S(23) / 1000.0;
                        d.R1 = b.S(32) * 0.00002;
                        d.R2 = b.S(32) * 0.00002;
                        d.R3 = b.S(32) * 0.00002;
                        d.Ds = b.S(25) * 0.00001;
                        if (number == 1022)
                        {
                            d.Xp = b.S(35) / 1000.0;
                            d.Yp = b.S(35) / 1000.0;
                            d.Zp = b.S(35) / 1000.0;
                        }
                        d.As = 6370000 + b.U(24) / 1000.0;
                        d.Bs = 6350000 + b.U(25) / 1000.0;
                        d.At = 6370000 + b.U(24) / 1000.0;
                        d.Bt = 6350000 + b.U(25) / 1000.0;
                        return d;
                    case 1023:
                    case 1024:
                        bool plane = number == 1024;
                        RtcmGrid grid = new RtcmGrid { Number = number, SystemId = (int)b.U(8) };
                        b.U(2);
                        double unit = plane ? 10.0 : 0.5 / 3600;
                        double south = b.S(plane ? 25 : 21) * unit, west = (plane ? b.U(26) : b.S(22)) * unit;
                        double northStep = b.U(12) * unit, eastStep = b.U(12) * unit;
                        double[] mean = { b.S(plane ? 10 : 8) * (plane ? 0.01 : 0.001), b.S(plane ? 10 : 8) * (plane ? 0.01 : 0.001), b.S(15) * 0.01 };
                        double[][,] points = { new double[4, 4], new double[4, 4], new double[4, 4] };
                        for (int i = 0; i < 16; i++)
                        {
                            for (int k = 0; k < 3; k++)
                            {
                                points[k][i / 4, i % 4] = mean[k] + b.S(9) * (plane || k == 2 ? 0.001 : 0.00003);
                            }
                        }
                        if (northStep <= 0 || eastStep <= 0)
                        {
                            return null;
                        }
                        grid.Shifts = points.Select(values => GeoidGrid.Create(south, west, northStep, eastStep, values)).ToArray();
                        return grid;
                    case 1025:
                    case 1026:
                    case 1027:
                        RtcmProjection p = new RtcmProjection { Number = number, SystemId = (int)b.U(8), Type = (int)b.U(6) };
                        const double Deg = 1.1e-8;
                        if (number == 1025)
                        {
                            p.Values = new[] { b.S(34) * Deg, b.S(35) * Deg, 0.993 + b.U(30) * 1e-11, b.U(36) / 1000.0, b.S(35) / 1000.0 };
                        }
                        else if (number == 1026)
                        {
                            p.Values = new[] { b.S(34) * Deg, b.S(35) * Deg, b.S(34) * Deg, b.S(34) * Deg, b.U(36) / 1000.0, b.S(35) / 1000.0 };
                        }
                        else
                        {
                            p.Rectified = b.U(1) == 1;
                            p.Values = new[] { b.S(34) * Deg, b.S(35) * Deg, b.U(35) * Deg, b.S(26) * Deg, 0.993 + b.U(30) * 1e-11, b.U(36) / 1000.0, b.S(35) / 1000.0 };
                        }
                        return p;
                }
            }
            catch (IndexOutOfRangeException)
            {
                // shorter than its layout
            }
            return null;
        }

        /// <summary>
        /// The WKT of the system: named after the target, its ellipsoid from aT/bT, TOWGS84 the inverse
        /// of the sent Helmert, the projection by DF170 (1 TM, 3 LCC1SP, 4 LCC2SP, 7 OM, 8 OS); null for
        /// another projection type.
        /// </summary>
        internal static string Wkt(RtcmDatum d, RtcmProjection p)
        {
            double[] v = p.Values;
            string projection;
            switch (p.Type)
            {
                case 1 when p.Number == 1025:
                    projection = Projection("Transverse_Mercator", "latitude_of_origin", v[0], "central_meridian", v[1], "scale_factor", v[2], "false_easting", v[3], "false_northing", v[4]);
                    break;
                case 8 when p.Number == 1025:
                    projection = Projection("Oblique_Stereographic", "latitude_of_origin", v[0], "central_meridian", v[1], "scale_factor", v[2], "false_easting", v[3], "false_northing", v[4]);
                    break;
                case 3 when p.Number == 1025:
                    double[] parallels = StandardParallels(v[0], v[2], d.At, d.Bt);
                    projection = parallels == null ? null : Projection("Lambert_Conformal_Conic_2SP", "latitude_of_origin", v[0], "central_meridian", v[1],
                        "standard_parallel_1", parallels[0], "standard_parallel_2", parallels[1], "false_easting", v[3], "false_northing", v[4]);
                    break;
                case 4 when p.Number == 1026:
                    projection = Projection("Lambert_Conformal_Conic_2SP", "latitude_of_origin", v[0], "central_meridian", v[1],
                        "standard_parallel_1", v[2], "standard_parallel_2", v[3], "false_easting", v[4], "false_northing", v[5]);
                    break;
                case 7 when p.Number == 1027:
                    projection = Projection("Hotine_Oblique_Mercator_Azimuth_Center", "latitude_of_center", v[0], "longitude_of_center", v[1], "azimuth", v[2],
                        "rectified_grid_angle", p.Rectified ? v[2] + v[3] : v[2], "scale_factor", v[4], "false_easting", v[5], "false_northing", v[6]);
                    break;
                default:
                    projection = null;
                    break;
            }
            if (projection == null)
            {
                return null;
            }
            return string.Format(CultureInfo.InvariantCulture,
                "PROJCS[\"{0}\",GEOGCS[\"{0}\",DATUM[\"{0}\",SPHEROID[\"{0}\",{1:R},{2:R}],TOWGS84[{3}]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],{4},UNIT[\"metre\",1]]",
                d.Target, d.At, d.At / (d.At - d.Bt), string.Join(",", ToWgs84(d).Select(x => x.ToString("R", CultureInfo.InvariantCulture))), projection);
        }

        private static string Projection(string name, params object[] parameters)
        {
            string text = "PROJECTION[\"" + name + "\"]";
            for (int i = 0; i < parameters.Length; i += 2)
            {
                text += string.Format(CultureInfo.InvariantCulture, ",PARAMETER[\"{0}\",{1:R}]", parameters[i], parameters[i + 1]);
            }
            return text;
        }

        /// <summary>
        /// TOWGS84 (position vector) of the target: the sent source → target Helmert with all seven
        /// values negated; 1022 first as the seven parameters T + Xp − m·R·Xp, abridged Molodenski
        /// (DF150 = 2) with its translations only.
        /// </summary>
        private static double[] ToWgs84(RtcmDatum d)
        {
            bool molodenski = d.Computation == 2;
            double r1 = molodenski ? 0 : d.R1, r2 = molodenski ? 0 : d.R2, r3 = molodenski ? 0 : d.R3, ds = molodenski ? 0 : d.Ds;
            double dx = d.Dx, dy = d.Dy, dz = d.Dz;
            if (d.Number == 1022)
            {
                double m = 1 + ds * 1e-6, rx = r1 * Rad / 3600, ry = r2 * Rad / 3600, rz = r3 * Rad / 3600;
                dx += d.Xp - m * (d.Xp - rz * d.Yp + ry * d.Zp);
                dy += d.Yp - m * (rz * d.Xp + d.Yp - rx * d.Zp);
                dz += d.Zp - m * (-ry * d.Xp + rx * d.Yp + d.Zp);
            }
            return new[] { -dx, -dy, -dz, -r1, -r2, -r3, -ds };
        }

        /// <summary>
        /// The two parallels of scale 1 of a Lambert conformal conic with one standard parallel lat0
        /// and scale k0 there (ProjNET knows only the two-parallel form); null when k0 &gt; 1.
        /// </summary>
        private static double[] StandardParallels(double lat0, double k0, double a, double b)
        {
            if (k0 > 1)
            {
                return null;
            }
            double e = Math.Sqrt(1 - b * b / (a * a)), phi0 = lat0 * Rad, n = Math.Sin(phi0);
            Func<double, double> m = phi => Math.Cos(phi) / Math.Sqrt(1 - e * e * Math.Sin(phi) * Math.Sin(phi));
            Func<double, double> t = phi => Math.Tan(Math.PI / 4 - phi / 2) / Math.Pow((1 - e * Math.Sin(phi)) / (1 + e * Math.Sin(phi)), e / 2);
            Func<double, double> scale = phi => k0 * m(phi0) / m(phi) * Math.Pow(t(phi) / t(phi0), n);
            double[] parallels = new double[2];
            for (int side = 0; side < 2; side++)
            {
                // the scale grows away from lat0: bisect between lat0 and 20 degrees beyond it
                double inner = phi0, outer = phi0 + (side == 0 ? -20 : 20) * Rad;
                for (int i = 0; i < 60; i++)
                {
                    double mid = (inner + outer) / 2;
                    if (scale(mid) < 1)
                    {
                        inner = mid;
                    }
                    else
                    {
                        outer = mid;
                    }
                }
                parallels[side] = inner / Rad;
            }
            return parallels;
        }
    }
}
