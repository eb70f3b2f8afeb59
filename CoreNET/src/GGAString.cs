/*
 * Wraps a native GGA sentence. The pointer is stored as a CNMEAString* in the NMEAString base, and
 * each property casts it back to CGGAString* to read one field. Without a native object the
 * properties return null, NoFix, 0, 0.0F or DateTime.MinValue. Position builds a new CoordWGS84 on
 * every read, so edits to the returned object do not reach the sentence.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CoreNET
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
    public class GGAString : NMEAString
    {
        #region Construction
        internal unsafe GGAString(valrarix.CGGAString* pNative)
            : base((valrarix.CNMEAString*)pNative)
        { }

        /// <summary>
        /// Returns the base pointer cast back to the GGA type that the constructor received.
        /// </summary>
        [System.CLSCompliant(false)]
        internal unsafe valrarix.CGGAString* GetNativeGGA()
        {
            return (valrarix.CGGAString*)GetNativePtr();
        }
        #endregion

        #region Properties
        public unsafe CoordWGS84 Position
        {
            get
            {
                if (HasValidPtr())
                {
                    valrarix.CCoordWGS84* pNativePosition = CGGAString_Position(
                        (valrarix.CGGAString*)GetNativePtr());
                    // Arguments follow the CoordWGS84 constructor order of longitude, latitude,
                    // height. Altitude becomes Height, and Latitude and Longitude end up in X and
                    // Y.
                    return new CoordWGS84(
                        CCoordWGS84_Longitude(pNativePosition),
                        CCoordWGS84_Latitude(pNativePosition),
                        CCoordWGS84_Altitude(pNativePosition));
                }
                return null;
            }
        }

        public unsafe GPSQualities GPSQuality
        {
            get
            {
                if (HasValidPtr())
                {
                    // A plain numeric cast: a native value with no matching GPSQualities member
                    // passes through unnamed.
                    return (GPSQualities)CGGAString_GPSQuality((valrarix.CGGAString*)GetNativePtr());
                }
                else
                {
                    return GPSQualities.NoFix;
                }
            }
        }

        [CLSCompliant(false)]
        public unsafe ushort UsedSatCount
        {
            get
            {
                if (HasValidPtr())
                {
                    // The native count is narrowed to ushort; DGPSStation below is narrowed the
                    // same way.
                    return (ushort)CGGAString_UsedSatCount((valrarix.CGGAString*)GetNativePtr());
                }
                else
                {
                    return 0;
                }
            }
        }

        [CLSCompliant(false)]
        public unsafe ushort DGPSStation
        {
            get
            {
                if (HasValidPtr())
                {
                    return (ushort)CGGAString_DGPSStation((valrarix.CGGAString*)GetNativePtr());
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// HDOP, DGPSAge and GeoidHeight return 0.0F without a native object, so a 0.0F result
        /// alone does not show whether a native value was read.
        /// </summary>
        public unsafe float HDOP
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGGAString_HDOP((valrarix.CGGAString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        public unsafe float DGPSAge
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGGAString_DGPSAge((valrarix.CGGAString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        public unsafe float GeoidHeight
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGGAString_GeoidHeight((valrarix.CGGAString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        /// <summary>
        /// The UTC time of the sentence on the date 0001-01-01 (the sentence carries no date);
        /// 00:00:00 when its time field is empty or there is no native object.
        /// </summary>
        public unsafe DateTime UTCTime
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGGAString_UTCTime((valrarix.CGGAString*)GetNativePtr()) ?? DateTime.MinValue;
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
        }
        #endregion
    }
}
