/*
 * Wraps a native NMEA sentence object and exposes its fields through static accessors grouped by
 * sentence type (GGA, GSA, GST, GSV, HDT, RMC). Each accessor takes the typed native pointer and
 * reads one value. The wrapper can own or borrow its pointer: ReleaseNative deletes it and runs
 * OnPreDestroyNative only when it is owned, and clears it in both cases. GGA positions come back
 * as a coordinate pointer whose latitude, longitude and altitude are read through Module1's
 * CoordWGS84 helpers.
 */
using System;
using valrarix;

namespace CoreNET
{
    public partial class NativeNmeaStringBase
    {
        #region Construction
        /// <summary>
        /// With destroy false the sentence belongs to someone else, and release only drops the
        /// pointer.
        /// </summary>
        internal unsafe NativeNmeaStringBase(CNMEAString* pNative, bool destroy, bool logTrace)
        {
            m_pNative = pNative;
            m_Destroy = destroy;
            m_LogTrace = logTrace;
        }

        ~NativeNmeaStringBase()
        {
            Dispose(false);
        }
        #endregion

        #region Member functions
        internal unsafe bool HasValidPtr()
        {
            return m_pNative != null;
        }

        /// <summary>
        /// OnPreDestroyNative runs only for owned objects, and nothing runs once the pointer is
        /// null, so a second release does nothing.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (m_pNative != null)
            {
                if (m_Destroy)
                {
                    OnPreDestroyNative();
                    Heap.Delete(m_pNative);
                }
                m_pNative = null;
            }
        }

        private void FinalizeNative()
        {
            ReleaseNative();
        }
        #endregion

        #region Natives
        internal static unsafe bool CNMEAString_IsValid(CNMEAString* p) => CNMEAString.Get(p).IsValid;
        /// <summary>
        /// Text fields come back as sbyte* pointers to narrow native text; no managed string is
        /// made here.
        /// </summary>
        internal static unsafe sbyte* CNMEAString_TypeName(CNMEAString* p) => CNMEAString.Get(p).TypeText;
        internal static unsafe sbyte* CNMEAString_TalkerId(CNMEAString* p) => CNMEAString.Get(p).TalkerText;
        internal static unsafe NMEAEnums.Sources CNMEAString_NMEASource(CNMEAString* p) => CNMEAString.Get(p).Source;
        internal static unsafe byte CNMEAString_CheckSum(CNMEAString* p) => CNMEAString.Get(p).CheckSum;
        internal static unsafe uint CNMEAString_ErrorCode(CNMEAString* p) => CNMEAString.Get(p).Error;
        /// <summary>
        /// This check is static: it needs only a sentence type and a mask, not a sentence object.
        /// </summary>
        internal static bool NMEAString_IsTypeSetInMask(NMEAEnums.Types type, uint mask) => CNMEAString.IsTypeSetInMask(type, mask);

        /// <summary>
        /// Returns a pointer, not a copy; the three accessors below read its components.
        /// </summary>
        internal static unsafe CCoordWGS84* CGGAString_Position(valrarix.CGGAString* p) => valrarix.CGGAString.Get(p).Position;
        internal static unsafe double CCoordWGS84_Latitude(CCoordWGS84* p) => Module1.CoordWGS84_GetLatitude(p);
        internal static unsafe double CCoordWGS84_Longitude(CCoordWGS84* p) => Module1.CoordWGS84_GetLongitude(p);
        internal static unsafe double CCoordWGS84_Altitude(CCoordWGS84* p) => Module1.CoordWGS84_GetAltitude(p);
        internal static unsafe valrarix.CGGAString.Qualities CGGAString_GPSQuality(valrarix.CGGAString* p) => valrarix.CGGAString.Get(p).Quality;
        internal static unsafe ushort CGGAString_UsedSatCount(valrarix.CGGAString* p) => valrarix.CGGAString.Get(p).UsedSats;
        internal static unsafe ushort CGGAString_DGPSStation(valrarix.CGGAString* p) => valrarix.CGGAString.Get(p).Station;
        internal static unsafe float CGGAString_HDOP(valrarix.CGGAString* p) => valrarix.CGGAString.Get(p).Hdop;
        internal static unsafe float CGGAString_DGPSAge(valrarix.CGGAString* p) => valrarix.CGGAString.Get(p).Age;
        internal static unsafe float CGGAString_GeoidHeight(valrarix.CGGAString* p) => valrarix.CGGAString.Get(p).GeoidHeight;
        /// <summary>
        /// The result is nullable, so callers must handle a missing time.
        /// </summary>
        internal static unsafe DateTime? CGGAString_UTCTime(valrarix.CGGAString* p) => valrarix.CGGAString.Get(p).Time;

        internal static unsafe CGSAString.Selections CGSAString_Selection(CGSAString* p) => CGSAString.Get(p).Selection;
        internal static unsafe CGSAString.FixModes CGSAString_FixMode(CGSAString* p) => CGSAString.Get(p).FixMode;
        internal static unsafe float CGSAString_PDOP(CGSAString* p) => CGSAString.Get(p).Pdop;
        internal static unsafe float CGSAString_HDOP(CGSAString* p) => CGSAString.Get(p).Hdop;
        internal static unsafe float CGSAString_VDOP(CGSAString* p) => CGSAString.Get(p).Vdop;

        internal static unsafe float CGSTString_DeviationRMS(CGSTString* p) => CGSTString.Get(p).Rms;
        internal static unsafe float CGSTString_DeviationMajor(CGSTString* p) => CGSTString.Get(p).Major;
        internal static unsafe float CGSTString_DeviationMinor(CGSTString* p) => CGSTString.Get(p).Minor;
        internal static unsafe float CGSTString_OrientationMajor(CGSTString* p) => CGSTString.Get(p).Orientation;
        internal static unsafe float CGSTString_DeviationLatitude(CGSTString* p) => CGSTString.Get(p).Latitude;
        internal static unsafe float CGSTString_DeviationLongitude(CGSTString* p) => CGSTString.Get(p).Longitude;
        internal static unsafe float CGSTString_DeviationAltitude(CGSTString* p) => CGSTString.Get(p).Altitude;
        internal static unsafe float CGSTString_DeviationPosition(CGSTString* p) => CGSTString.Get(p).Position;
        internal static unsafe DateTime? CGSTString_UTCTime(CGSTString* p) => CGSTString.Get(p).Time;

        /// <summary>
        /// A GSV report can span several sentences: Messages is their total and MessageNr is this
        /// sentence's number, for example 2 of 3.
        /// </summary>
        internal static unsafe byte CGSVString_Messages(CGSVString* p) => CGSVString.Get(p).Messages;
        internal static unsafe byte CGSVString_MessageNr(CGSVString* p) => CGSVString.Get(p).MessageNr;
        internal static unsafe ushort CGSVString_SatellitesInView(CGSVString* p) => CGSVString.Get(p).InView;
        internal static unsafe ushort CGSVString_SatellitesInUse(CGSVString* p) => CGSVString.Get(p).InUse;
        internal static unsafe bool CGSVString_IsComplete(CGSVString* p) => CGSVString.Get(p).IsComplete;
        /// <summary>
        /// The satellite at index is written to satData, and the bool from the native call is
        /// passed through unchanged.
        /// </summary>
        internal static unsafe bool CGSVString_GetSatelliteInfo(CGSVString* p, ushort index, out GSVSatData satData) => CGSVString.GetSatelliteInfo(p, index, out satData);

        internal static unsafe float CHDTString_Heading(CHDTString* p) => CHDTString.Get(p).Heading;

        /// <summary>
        /// RMC gives speed over ground in knots.
        /// </summary>
        internal static unsafe float CRMCString_Speed(CRMCString* p) => CRMCString.Get(p).Speed;
        /// <summary>
        /// One knot is 1.852 km/h, so a speed of 10 becomes 18.52 in float arithmetic.
        /// </summary>
        internal static unsafe float CRMCString_SpeedKmh(CRMCString* p) => CRMCString.Get(p).Speed * 1.852F;
        internal static unsafe float CRMCString_Course(CRMCString* p) => CRMCString.Get(p).Course;
        /// <summary>
        /// RMC carries the magnetic variation in this field.
        /// </summary>
        internal static unsafe float CRMCString_Variation(CRMCString* p) => CRMCString.Get(p).Variation;
        #endregion
    }
}
