/*
 * Wraps a native GSA sentence object and exposes its selection mode, fix mode and three
 * dilution-of-precision values. Each property checks HasValidPtr, casts the base's native pointer
 * to CGSAString* and calls the matching native accessor. Without a native object, it returns a
 * fixed fallback and makes no native call. The class keeps no fields of its own beyond what the
 * NMEAString base holds.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CoreNET
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
    public class GSAString : NMEAString
    {
        #region Construction
        /// <summary>
        /// The typed pointer is upcast to CNMEAString* for the base constructor. GetNativeGSA and
        /// the properties cast GetNativePtr back to CGSAString*, which assumes the object was built
        /// from a GSA pointer.
        /// </summary>
        internal unsafe GSAString(valrarix.CGSAString* pNative)
            : base((valrarix.CNMEAString*)pNative)
        { }

        [System.CLSCompliant(false)]
        internal unsafe valrarix.CGSAString* GetNativeGSA()
        {
            return (valrarix.CGSAString*)GetNativePtr();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The native values are cast to the managed enums unchecked. Without a native object they
        /// fall back to Undefined.
        /// </summary>
        public unsafe GPSSelections Selection
        {
            get
            {
                if (HasValidPtr())
                {
                    return (GPSSelections)CGSAString_Selection((valrarix.CGSAString*)GetNativePtr());
                }
                else
                {
                    return (GPSSelections)GPSSelections.Undefined;
                }
            }
        }

        public unsafe GPSFixModes FixMode
        {
            get
            {
                if (HasValidPtr())
                {
                    // As with Selection, a native number with no named GPSFixModes member comes
                    // through as an unnamed enum value rather than an error.
                    return (GPSFixModes)CGSAString_FixMode((valrarix.CGSAString*)GetNativePtr());
                }
                else
                {
                    return (GPSFixModes)GPSFixModes.Undefined;
                }
            }
        }

        /// <summary>
        /// Without a native object the dilution values read as 0 rather than as a missing value.
        /// </summary>
        public unsafe float PDOP
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSAString_PDOP((valrarix.CGSAString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        public unsafe float HDOP
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSAString_HDOP((valrarix.CGSAString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        /// <summary>
        /// VDOP, like PDOP and HDOP, is read fresh from native code on each access and is not
        /// cached.
        /// </summary>
        public unsafe float VDOP
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSAString_VDOP((valrarix.CGSAString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }
        #endregion
    }
}
