using System.Diagnostics.CodeAnalysis;

namespace CoreNET
{
    /// <summary>
    /// Specifies a geographical coordinate (2D)
    /// in WGS84.
    /// </summary>
    public class CoordWGS84 : Coord
    {
        #region Construction
        public CoordWGS84()
        { }
        
        /// <summary>
        /// Longitude comes first in the argument list, but it is stored in Y and latitude in X,
        /// following the northing/easting layout of the base class.
        /// </summary>
        public CoordWGS84(double longitude, double latitude, double height)
        {
            Latitude = latitude;
            Longitude = longitude;
            Height = height;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Latitude is an alias of base X, which is also Northing, so writing either changes both.
        /// </summary>
        public double Latitude
        {
            get { return base.X; }
            set { base.X = value; }
        }
        /// <summary>
        /// Longitude is an alias of base Y, which is also Easting.
        /// </summary>
        public double Longitude
        {
            get { return base.Y; }
            set { base.Y = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Splits the absolute latitude into degrees, minutes and seconds and returns the signed
        /// latitude (negative south).
        /// </summary>
        [System.CLSCompliant(false)]
        public double GetLatitude(out ushort deg, out ushort min, out double sec)
        {
            return ToDegMinSec(Latitude, out deg, out min, out sec);
        }

        /// <summary>
        /// Splits the absolute longitude into degrees, minutes and seconds and returns the signed
        /// longitude (negative west).
        /// </summary>
        [System.CLSCompliant(false)]
        public double GetLongitude(out ushort deg, out ushort min, out double sec)
        {
            return ToDegMinSec(Longitude, out deg, out min, out sec);
        }

        private static double ToDegMinSec(double value, out ushort deg, out ushort min, out double sec)
        {
            double abs = System.Math.Abs(value);
            deg = (ushort)abs;
            double minutes = (abs - deg) * 60.0;
            min = (ushort)minutes;
            sec = (minutes - min) * 60.0;
            return value;
        }
        #endregion
    }
}
