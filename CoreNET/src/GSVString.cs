/*
 * Wraps a native GSV sentence in the same way as GGAString, casting the base pointer back to
 * CGSVString* for each read. It reports the message count and number, the satellites in view and
 * in use, and whether the sentence set is complete. Per-satellite data is filled into a GSVSatData
 * struct by index. Without a native object every getter returns 0 or false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace CoreNET
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
    public class GSVString : NMEAString
    {
        #region Construction
        internal unsafe GSVString(valrarix.CGSVString* pNative)
            : base((valrarix.CNMEAString*)pNative)
        { }

        [System.CLSCompliant(false)]
        internal unsafe valrarix.CGSVString* GetNativeGSV()
        {
            return (valrarix.CGSVString*)GetNativePtr();
        }
        #endregion

        #region Properties
        public unsafe byte Messages
        {
            get
            {
                if (HasValidPtr())
                {
                    // Messages and MessageNr are passed straight through from native code and are
                    // not checked against each other.
                    return CGSVString_Messages((valrarix.CGSVString*)GetNativePtr());
                }
                else
                {
                    return 0;
                }
            }
        }

        public unsafe byte MessageNr
        {
            get
            {
                if (HasValidPtr())
                {
                    return CGSVString_MessageNr((valrarix.CGSVString*)GetNativePtr());
                }
                else
                {
                    return 0;
                }
            }
        }

        [System.CLSCompliant(false)]
        public unsafe ushort SatellitesInView
        {
            get
            {
                if (HasValidPtr())
                {
                    // The native count is narrowed to ushort, as for SatellitesInUse below.
                    return (ushort)CGSVString_SatellitesInView((valrarix.CGSVString*)GetNativePtr());
                }
                else
                {
                    return 0;
                }
            }
        }

        [System.CLSCompliant(false)]
        public unsafe ushort SatellitesInUse
        {
            get
            {
                if (HasValidPtr())
                {
                    return (ushort)CGSVString_SatellitesInUse((valrarix.CGSVString*)GetNativePtr());
                }
                else
                {
                    return 0;
                }
            }
        }

        public unsafe bool IsComplete
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (HasValidPtr())
                {
                    return CGSVString_IsComplete((valrarix.CGSVString*)GetNativePtr());
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        #region Member functions
        /// <summary>
        /// The satellite at index (0 to SatellitesInView - 1, in the order of the sentences); false
        /// when the sentences hold no satellite at that index.
        /// </summary>
        [System.CLSCompliant(false)]
        public unsafe bool GetSatelliteInfo(ushort index, out GSVSatData satData)
        {
            if (HasValidPtr())
            {
                // The index is passed to native code unchecked, so range handling happens there.
                return CGSVString_GetSatelliteInfo((valrarix.CGSVString*)GetNativePtr(), index, out satData);
            }
            // Without a native object satData is all zeros, with system at its default enum value
            // and inUse false, and the result is false.
            satData = default(GSVSatData);
            return false;
        }
        #endregion
    }

    /// <summary>
    /// One satellite of a GSV: PRN, elevation and azimuth (degrees), SNR (dB-Hz, 0 when not
    /// tracked), its system, the two talker characters of its sentence, and whether the GSA uses it.
    /// </summary>
    [System.CLSCompliant(false)]
    public struct GSVSatData
    {
        /// <summary>
        /// Plain public fields. The struct is copied on assignment, so changing a copy does not
        /// change the sentence.
        /// </summary>
        public ushort prn;
        /// <summary>
        /// Signed, unlike the other numeric fields, so a negative elevation can be held.
        /// </summary>
        public short elevation;
        public ushort azimuth;
        public ushort strength;
        public SATSystems system;
        public byte talker1;
        public byte talker2;
        public bool inUse;
    }
}
