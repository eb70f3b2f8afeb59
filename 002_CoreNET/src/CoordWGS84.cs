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
    }
}
