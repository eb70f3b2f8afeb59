using System;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
using ProjNet.IO.CoordinateSystems;

namespace valrarix
{
    /// <summary>
    /// Managed state behind a CRefSystem*: one reference system, defined by its WKT (datum with its
    /// TOWGS84 Helmert parameters, ellipsoid and projection). ProjNET does the coordinate work.
    /// </summary>
    internal sealed unsafe class RefSys : NativeData, IDisposable
    {
        internal readonly string Name;
        internal readonly string Country;
        internal readonly string Wkt;
        internal readonly ProjectedCoordinateSystem System;
        private CProjectionSystem* m_pProjection;

        // WGS84 geographic -> WGS84 geocentric -> (Helmert) -> local geocentric -> local geographic
        // -> projection; the geocentric steps are left out when the datum is WGS84 itself.
        private MathTransform m_WgsToGeocentric;
        private MathTransform m_Helmert;
        private MathTransform m_LocalToGeocentric;
        private MathTransform m_GeocentricToLocal;
        private MathTransform m_Projection;

        private RefSys(string name, string country, string wkt, ProjectedCoordinateSystem system)
        {
            Name = string.IsNullOrEmpty(name) ? system.Name : name;
            Country = country ?? string.Empty;
            Wkt = wkt;
            System = system;
        }

        // Built at the first transformation, so a system ProjNET cannot project is still listed.
        private void CreateTransforms()
        {
            CoordinateTransformationFactory factory = new CoordinateTransformationFactory();
            GeographicCoordinateSystem local = System.GeographicCoordinateSystem;
            if (!IsWgs84(local.HorizontalDatum))
            {
                GeocentricCoordinateSystem localGeocentric = new CoordinateSystemFactory().CreateGeocentricCoordinateSystem(
                    local.HorizontalDatum.Name, local.HorizontalDatum, LinearUnit.Metre, local.PrimeMeridian);
                m_WgsToGeocentric = factory.CreateFromCoordinateSystems(GeographicCoordinateSystem.WGS84, GeocentricCoordinateSystem.WGS84).MathTransform;
                // null when the datum has no shift to WGS84 (only its ellipsoid differs)
                m_Helmert = factory.CreateFromCoordinateSystems(GeocentricCoordinateSystem.WGS84, localGeocentric)?.MathTransform;
                m_LocalToGeocentric = factory.CreateFromCoordinateSystems(local, localGeocentric).MathTransform;
                m_GeocentricToLocal = m_LocalToGeocentric.Inverse();
            }
            m_Projection = factory.CreateFromCoordinateSystems(local, System).MathTransform;
        }

        /// <summary>Parses a system; null when the WKT is not a projected coordinate system ProjNET knows.</summary>
        internal static RefSys Create(string name, string country, string wkt)
        {
            try
            {
                if (CoordinateSystemWktReader.Parse(wkt) is ProjectedCoordinateSystem system)
                {
                    return new RefSys(name, country, wkt, system);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        internal RefSys Copy()
        {
            return new RefSys(Name, Country, Wkt, System);
        }

        internal string Datum { get { return System.HorizontalDatum.Name; } }

        internal CProjectionSystem* Projection
        {
            get
            {
                if (m_pProjection == null)
                {
                    m_pProjection = CProjectionSystem.Create(CProjectionSystem.TypeOf(System.Projection.ClassName));
                }
                return m_pProjection;
            }
        }

        /// <summary>
        /// WGS84 latitude/longitude (degrees) and ellipsoidal height → northing/easting of this
        /// system. False when the projection cannot be computed.
        /// </summary>
        internal bool ToLocal(double latitude, double longitude, double height, out double northing, out double easting)
        {
            northing = easting = 0.0;
            if (!ToGeographic(latitude, longitude, height, out double y, out double x))
            {
                return false;
            }
            try
            {
                (easting, northing, _) = m_Projection.Transform(x, y, 0.0);
                return !double.IsNaN(easting) && !double.IsNaN(northing) && !double.IsInfinity(easting) && !double.IsInfinity(northing);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>WGS84 latitude/longitude (degrees) and ellipsoidal height → latitude/longitude on this system's datum.</summary>
        internal bool ToGeographic(double latitude, double longitude, double height, out double localLatitude, out double localLongitude)
        {
            localLatitude = latitude;
            localLongitude = longitude;
            try
            {
                if (m_Projection == null)
                {
                    CreateTransforms();
                }
                if (m_LocalToGeocentric != null)
                {
                    (double gx, double gy, double gz) = m_WgsToGeocentric.Transform(longitude, latitude, height);
                    if (m_Helmert != null)
                    {
                        (gx, gy, gz) = m_Helmert.Transform(gx, gy, gz);
                    }
                    (localLongitude, localLatitude, _) = GeocentricToLocal(gx, gy, gz);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // ProjNET's geocentric → geographic step is an approximation that is off by a few
        // millimetres; its exact forward step corrects it: g += inverse(target) - inverse(forward(g)).
        private (double, double, double) GeocentricToLocal(double gx, double gy, double gz)
        {
            (double x0, double y0, double z0) = m_GeocentricToLocal.Transform(gx, gy, gz);
            double x = x0, y = y0, z = z0;
            for (int i = 0; i < 3; i++)
            {
                (double fx, double fy, double fz) = m_LocalToGeocentric.Transform(x, y, z);
                (double bx, double by, double bz) = m_GeocentricToLocal.Transform(fx, fy, fz);
                x += x0 - bx;
                y += y0 - by;
                z += z0 - bz;
            }
            return (x, y, z);
        }

        private static bool IsWgs84(HorizontalDatum datum)
        {
            Ellipsoid wgs = Ellipsoid.WGS84;
            Wgs84ConversionInfo shift = datum.Wgs84Parameters;
            return datum.Ellipsoid.SemiMajorAxis == wgs.SemiMajorAxis
                && Math.Abs(datum.Ellipsoid.InverseFlattening - wgs.InverseFlattening) < 1e-9
                && (shift == null || shift.HasZeroValuesOnly);
        }

        public void Dispose()
        {
            if (m_pProjection != null)
            {
                Heap.Delete(m_pProjection);
                m_pProjection = null;
            }
        }

        /// <summary>One line "country;name;WKT", the line format of RefSys.csl.</summary>
        internal static RefSys FromLine(string line)
        {
            string[] parts = line.Split(new[] { ';' }, 3);
            return parts.Length == 3 ? Create(parts[1].Trim(), parts[0].Trim(), parts[2].Trim()) : null;
        }
    }

    internal unsafe partial struct CRefSystem
    {
        internal static CRefSystem* Create(RefSys system)
        {
            return system == null ? null : Heap.New<CRefSystem>(system);
        }
    }
}
