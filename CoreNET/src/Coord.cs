/*
 * Holds a point as three doubles and exposes the same storage under two sets of names. X, Y and Z
 * are one set; Northing, Easting and Height are the other. Northing shares m_x with X, and Easting
 * shares m_y with Y. Instances are built directly or, internally, copied from a native CCoord.
 */
using System;
using System.Diagnostics.CodeAnalysis;

// so that we can use the CLSCompliant attribute
[assembly: CLSCompliant(true)]

namespace CoreNET
{
    /// <summary>
    /// Specifies a coordinate (2D) in east oriented coordinate system 
    /// with northing, easting and optional the height value.
    /// </summary>
    public class Coord
    {
        #region Data
        private double m_x, m_y, m_z;
        #endregion

        #region Construction
        /// <summary>
        /// With NorthingEasting the first two arguments are swapped into storage. For example,
        /// Coord(NorthingEasting, 500, 200, 10) gives Easting and Y 500, and Northing and X 200.
        /// Any other type stores them as given, so X and Northing get the first argument.
        /// </summary>
        public Coord(GeoTypes type, double x_easting, double y_northing, double z)
	    {
            if (GeoTypes.NorthingEasting == type)
            {
                m_y = x_easting;
                m_x = y_northing;
            }
            else
            { // type == coord_x_y
                m_x = x_easting;
                m_y = y_northing;
            }
            m_z = z;
	    }
        public Coord(double x, double y, double z)
	    {
            m_x = x;
            m_y = y;
            m_z = z;
	    }
        public Coord()
	    {
            m_x = 0.0;
            m_y = 0.0;
            m_z = 0.0;
	    }
        /// <summary>
        /// Copies X, Y and Z from the native object once through the three-value constructor, with
        /// no swap, so later changes on either side are not mirrored.
        /// </summary>
        internal unsafe Coord(valrarix.CCoord* pNative)
            : this(valrarix.CCoord.GetX(pNative), valrarix.CCoord.GetY(pNative), valrarix.CCoord.GetZ(pNative))
        { }
        #endregion

        #region Properties
        [CLSCompliant(false)]
        public double X { get { return m_x; } set { m_x = value; } }
        [CLSCompliant(false)]
        public double Y { get { return m_y; } set { m_y = value; } }
        [CLSCompliant(false)]
        public double Z { get { return m_z; } set { m_z = value; } }

        [CLSCompliant(false)]
        public double Easting { get { return m_y; } set { m_y = value; } }
        [CLSCompliant(false)]
        public double Northing { get { return m_x; } set { m_x = value; } }

        public double Height { get { return m_z; } set { m_z = value; } }
        #endregion

        #region Methods
        public void SetZero()
        {
            m_x = 0.0;
            m_y = 0.0;
            m_z = 0.0;
        }
        #endregion
    }
}
