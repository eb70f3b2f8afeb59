/*
 * Wraps a native RMC sentence object and exposes its speed, course and variation readings as
 * floats. Each getter checks HasValidPtr, casts the base's native pointer to CRMCString* and calls
 * one native accessor. Without a native object, it returns 0 and makes no native call. Nothing is
 * cached, so every read goes back to the native object.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CoreNET
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
    public class RMCString : NMEAString
    {
        #region Construction
        /// <summary>
        /// The typed pointer is upcast to CNMEAString* for the base constructor. The getters cast
        /// GetNativePtr back to CRMCString*, which assumes an RMC object.
        /// </summary>
        internal unsafe RMCString(valrarix.CRMCString* pNative)
            : base((valrarix.CNMEAString*)pNative)
        { }

        [System.CLSCompliant(false)]
        internal unsafe valrarix.CRMCString* GetNativeRMC()
        {
            return (valrarix.CRMCString*)GetNativePtr();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Speed and SpeedKmh are separate native readings of one speed field. All values read 0
        /// when there is no native object.
        /// </summary>
        public unsafe float Speed
        {
            get
            {
                if (HasValidPtr())
                {
                    return CRMCString_Speed((valrarix.CRMCString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        /// <summary>
        /// No unit conversion happens in this class. Any difference between Speed and SpeedKmh
        /// comes from the two native accessors.
        /// </summary>
        public unsafe float SpeedKmh
        {
            get
            {
                if (HasValidPtr())
                {
                    return CRMCString_SpeedKmh((valrarix.CRMCString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        /// <summary>
        /// Course and Variation read 0 when there is no native object, which cannot be told apart
        /// from a real 0.
        /// </summary>
        public unsafe float Course
        {
            get
            {
                if (HasValidPtr())
                {
                    return CRMCString_Course((valrarix.CRMCString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }

        public unsafe float Variation
        {
            get
            {
                if (HasValidPtr())
                {
                    return CRMCString_Variation((valrarix.CRMCString*)GetNativePtr());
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
