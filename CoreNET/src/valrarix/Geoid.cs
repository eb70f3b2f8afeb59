/*
 * Reads, evaluates and writes geoid grids. Load parses a grid file and builds the object through
 * Create, and Undulation interpolates a value from the four grid nodes around a position.
 * ImportGsf turns a list of grid points in any order into a grid file that Load can read. A
 * missing file, bad syntax or an I/O failure is reported as an ErrorTexts code and not as an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace valrarix
{
    /// <summary>
    /// A geoid grid: undulations N (metres, geoid above the WGS84 ellipsoid) on a regular
    /// latitude/longitude grid, interpolated bilinearly. File (text, '#' comments):
    /// "GEOIDGRID south west latStep lonStep rows cols" (degrees), then rows lines of cols values,
    /// from the south row up, each row from west to east.
    /// </summary>
    internal sealed class GeoidGrid
    {
        /// <summary>
        /// The south-west corner and the spacing are in degrees. m_N[row, col] is the node at south
        /// + row * latStep and west + col * lonStep.
        /// </summary>
        private double m_South, m_West, m_LatStep, m_LonStep;
        private double[,] m_N;

        /// <summary>Reads a grid file; 0, or TRS_GEOID_NOT_FOUND / TRS_GEOID_INVALID.</summary>
        internal static uint Load(string path, out GeoidGrid grid)
        {
            grid = null;
            if (!File.Exists(path))
            {
                return ErrorTexts.TRS_GEOID_NOT_FOUND;
            }
            try
            {
                // Only lines whose first non-blank character is '#' are dropped. All remaining
                // tokens form one stream, so line breaks inside the header or the data do not
                // matter.
                string[] tokens = File.ReadAllLines(path)
                    .Where(l => !l.TrimStart().StartsWith("#", StringComparison.Ordinal))
                    .SelectMany(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    .ToArray();
                // Seven tokens are the keyword plus the six header numbers.
                if (tokens.Length < 7 || tokens[0] != "GEOIDGRID")
                {
                    return ErrorTexts.TRS_GEOID_INVALID;
                }
                // v[0..5] are south, west, latStep, lonStep, rows and cols. A token that is not a
                // number throws FormatException, and the filter below turns that into
                // TRS_GEOID_INVALID.
                double[] v = tokens.Skip(1).Select(t => double.Parse(t, CultureInfo.InvariantCulture)).ToArray();
                int rows = (int)v[4], cols = (int)v[5];
                // The count of values must match exactly: for rows = 3 and cols = 4 the file needs
                // 6 + 12 = 18 numbers after the keyword, neither more nor fewer.
                if (rows < 2 || cols < 2 || v[2] <= 0 || v[3] <= 0 || v.Length != 6 + rows * cols)
                {
                    return ErrorTexts.TRS_GEOID_INVALID;
                }
                double[,] n = new double[rows, cols];
                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < cols; c++)
                    {
                        n[r, c] = v[6 + r * cols + c];
                    }
                }
                grid = Create(v[0], v[1], v[2], v[3], n);
                return 0;
            }
            catch (Exception e) when (e is FormatException || e is IOException || e is OverflowException || e is UnauthorizedAccessException)
            {
                return ErrorTexts.TRS_GEOID_INVALID;
            }
        }

        /// <summary>A grid of values[row, col] from the south-west point on, rows to the north.</summary>
        internal static GeoidGrid Create(double south, double west, double latStep, double lonStep, double[,] values)
        {
            // Create makes no checks, and the grid keeps the given array itself, so later changes
            // to that array change the grid.
            return new GeoidGrid { m_South = south, m_West = west, m_LatStep = latStep, m_LonStep = lonStep, m_N = values };
        }

        /// <summary>The undulation at a WGS84 position, NaN outside the grid.</summary>
        internal double Undulation(double latitude, double longitude)
        {
            // These are fractional row and column indexes. For example, south 47, latStep 0.5 and
            // latitude 47.75 give r = 1.5.
            double r = (latitude - m_South) / m_LatStep;
            double c = (longitude - m_West) / m_LonStep;
            int rows = m_N.GetLength(0), cols = m_N.GetLength(1);
            if (r < 0 || c < 0 || r > rows - 1 || c > cols - 1)
            {
                return double.NaN;
            }
            // Clamping r0 to rows - 2 and c0 to cols - 2 keeps r0 + 1 and c0 + 1 in range on the
            // north and east edges, which still count as inside. With 3 rows and r = 2, r0 = 1 and
            // fr = 1, so the result is exactly row 2.
            int r0 = Math.Min((int)r, rows - 2), c0 = Math.Min((int)c, cols - 2);
            double fr = r - r0, fc = c - c0;
            return (1 - fr) * ((1 - fc) * m_N[r0, c0] + fc * m_N[r0, c0 + 1])
                 + fr * ((1 - fc) * m_N[r0 + 1, c0] + fc * m_N[r0 + 1, c0 + 1]);
        }

        /// <summary>
        /// Imports a .gsf file (text lines "latitude longitude N", degrees and metres, the points of
        /// a regular grid in any order, '#' comments) into a grid file beside it (extension .ggrid).
        /// </summary>
        internal static uint ImportGsf(string path, out string resultFile)
        {
            resultFile = null;
            if (!File.Exists(path))
            {
                return ErrorTexts.TRS_GEOID_NOT_FOUND;
            }
            try
            {
                // Points are keyed by the exact parsed coordinates, so a repeated point overwrites
                // the earlier value.
                Dictionary<(double, double), double> points = new Dictionary<(double, double), double>();
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] f = line.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (f.Length == 0 || f[0].StartsWith("#", StringComparison.Ordinal))
                    {
                        continue;
                    }
                    if (f.Length != 3)
                    {
                        return ErrorTexts.TRS_GEOID_INVALID;
                    }
                    double lat = double.Parse(f[0], CultureInfo.InvariantCulture);
                    double lon = double.Parse(f[1], CultureInfo.InvariantCulture);
                    points[(lat, lon)] = double.Parse(f[2], CultureInfo.InvariantCulture);
                }
                double[] lats = points.Keys.Select(k => k.Item1).Distinct().OrderBy(x => x).ToArray();
                double[] lons = points.Keys.Select(k => k.Item2).Distinct().OrderBy(x => x).ToArray();
                // Every key pairs one listed latitude with one listed longitude, so equal counts
                // mean each combination is present exactly once. For example, 3 latitudes and 2
                // longitudes need 6 points.
                if (lats.Length < 2 || lons.Length < 2 || points.Count != lats.Length * lons.Length
                    || !IsRegular(lats) || !IsRegular(lons))
                {
                    return ErrorTexts.TRS_GEOID_INVALID;
                }
                StringBuilder text = new StringBuilder();
                text.AppendLine("# imported from " + Path.GetFileName(path));
                // The header comes from the sorted axes. For latitudes 47, 47.5 and 48 and
                // longitudes 8 and 9 it reads "GEOIDGRID 47 8 0.5 1 3 2".
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "GEOIDGRID {0} {1} {2} {3} {4} {5}",
                    lats[0], lons[0], (lats[lats.Length - 1] - lats[0]) / (lats.Length - 1),
                    (lons[lons.Length - 1] - lons[0]) / (lons.Length - 1), lats.Length, lons.Length));
                // Ascending latitudes and longitudes give the south-to-north, west-to-east order
                // that Load expects. The "R" format writes values that parse back to the same
                // double.
                foreach (double lat in lats)
                {
                    text.AppendLine(string.Join(" ", lons.Select(lon => points[(lat, lon)].ToString("R", CultureInfo.InvariantCulture))));
                }
                // The file is written next to the source and replaces an existing .ggrid file of
                // the same name. resultFile is set only after the write succeeds.
                string target = Path.ChangeExtension(path, ".ggrid");
                File.WriteAllText(target, text.ToString());
                resultFile = target;
                return 0;
            }
            catch (Exception e) when (e is FormatException || e is IOException || e is OverflowException || e is UnauthorizedAccessException)
            {
                return ErrorTexts.TRS_GEOID_INVALID;
            }
        }

        /// <summary>
        /// IsRegular is only called with sorted, distinct values, at least two of them, so step is
        /// positive. Each gap may differ from the mean step by a millionth of it. For example, 0,
        /// 1, 2.5 has step 1.25 and gaps 1 and 1.5, so it fails.
        /// </summary>
        private static bool IsRegular(double[] values)
        {
            double step = (values[values.Length - 1] - values[0]) / (values.Length - 1);
            for (int i = 1; i < values.Length; i++)
            {
                if (Math.Abs(values[i] - values[i - 1] - step) > step * 1e-6)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
