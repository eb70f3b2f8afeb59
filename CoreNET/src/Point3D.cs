/*
 * Plain generic container for three values of one type, with read-write X, Y and Z and no
 * arithmetic or validation.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CoreNET
{
    /// <summary>
    /// This is a container for 3 element type point.
    /// </summary>
    /// <typeparam name="ValueType"></typeparam>
    public class Point3D<ValueType>
    {
        #region Data
        private ValueType m_x, m_y, m_z;
        #endregion

        #region Properties
        public ValueType X { get { return m_x; } set { m_x = value; } }
        public ValueType Y { get { return m_y; } set { m_y = value; } }
        public ValueType Z { get { return m_z; } set { m_z = value; } }
        #endregion

        #region Construction
        /// <summary>
        /// default(ValueType) gives 0 for numeric types and null for reference types.
        /// </summary>
        public Point3D()
        {
            m_x = default(ValueType);
            m_y = default(ValueType);
            m_z = default(ValueType);
        }

        public Point3D(ValueType x, ValueType y, ValueType z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }
        #endregion
    }
}
