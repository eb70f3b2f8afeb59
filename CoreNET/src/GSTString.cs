/*
 * Wraps a native GST sentence object and exposes its accuracy statistics as floats. These are an
 * RMS deviation, the major and minor axis deviations with the major axis orientation, deviations
 * for latitude, longitude and altitude, a position deviation, and the sentence's UTC time. Every
 * property checks HasValidPtr before it casts the base's native pointer to CGSTString* and calls
 * one native accessor. Without a native object, each returns a fixed fallback and makes no native
 * call. No state is kept beyond the NMEAString base.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CoreNET
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
    public class GSTString : NMEAString
    {
        #region Construction
        /// <summary>
        /// The typed pointer is upcast to CNMEAString* for the base constructor. Every getter later
        /// casts GetNativePtr back to CGSTString*, so the object must have been built from a GST
        /// pointer.
        /// </summary>
        internal unsafe GSTString(valrarix.CGSTString* pNative)
            : base((valrarix.CNMEAString*)pNative)
        { }

        /// <summary>
        /// Gives code in this assembly the typed native pointer. The cast is unchecked and does not
        /// test HasValidPtr, so the result can be whatever the base currently holds.
        /// </summary>
        [System.CLSCompliant(false)]
        internal unsafe valrarix.CGSTString* GetNativeGST()
        {
            return (valrarix.CGSTString*)GetNativePtr();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every GST accuracy value reads as 0 when there is no native object, so 0 does not prove
        /// a perfect fix.
        /// </summary>
        public unsafe float DeviationRMS
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSTString_DeviationRMS((valrarix.CGSTString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        /// <summary>
        /// DeviationMajor and DeviationMinor are read independently, and no ordering between them
        /// is enforced on the managed side.
        /// </summary>
        public unsafe float DeviationMajor
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSTString_DeviationMajor((valrarix.CGSTString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        public unsafe float DeviationMinor
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSTString_DeviationMinor((valrarix.CGSTString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        /// <summary>
        /// Like the deviations, this reads as 0 when there is no native object.
        /// </summary>
        public unsafe float OrientationMajor
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSTString_OrientationMajor((valrarix.CGSTString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        /// <summary>
        /// The latitude, longitude and altitude deviations each come from their own native
        /// accessor. Nothing here combines them into DeviationPosition, which has a separate native
        /// call.
        /// </summary>
        public unsafe float DeviationLatitude
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSTString_DeviationLatitude((valrarix.CGSTString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        public unsafe float DeviationLongitude
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSTString_DeviationLongitude((valrarix.CGSTString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        public unsafe float DeviationAltitude
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSTString_DeviationAltitude((valrarix.CGSTString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        public unsafe float DeviationPosition
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSTString_DeviationPosition((valrarix.CGSTString*)GetNativePtr());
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
                    // The native call yields a nullable DateTime here, and ?? turns a missing
                    // value into DateTime.MinValue. That is the same value returned without a
                    // native object, so a caller cannot tell the two cases apart.
                    return CGSTString_UTCTime((valrarix.CGSTString*)GetNativePtr()) ?? DateTime.MinValue;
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
