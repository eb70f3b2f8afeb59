/*
 * Creates WGS84 positions on the managed heap and reads their parts back. A pointer with no
 * Wgs84Data behind it reads as latitude, longitude and altitude 0 through the shared Empty
 * instance.
 */
namespace valrarix
{
    /// <summary>A WGS84 position in degrees (latitude, longitude) and metres (altitude).</summary>
    internal sealed class Wgs84Data : NativeData
    {
        /// <summary>
        /// Shared by every failed lookup, so it must never be written to.
        /// </summary>
        internal static readonly Wgs84Data Empty = new Wgs84Data();

        internal double Latitude;
        internal double Longitude;
        internal double Altitude;
    }

    internal unsafe partial struct CCoordWGS84
    {
        internal static CCoordWGS84* Create(double latitude, double longitude, double altitude)
        {
            return Heap.New<CCoordWGS84>(new Wgs84Data { Latitude = latitude, Longitude = longitude, Altitude = altitude });
        }

        private static Wgs84Data Get(CCoordWGS84* p) => Heap.Get<Wgs84Data>(p) ?? Wgs84Data.Empty;

        internal static double Latitude(CCoordWGS84* p) => Get(p).Latitude;

        internal static double Longitude(CCoordWGS84* p) => Get(p).Longitude;

        internal static double Altitude(CCoordWGS84* p) => Get(p).Altitude;
    }
}
