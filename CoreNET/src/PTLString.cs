/*
 * Wraps a native PTL sentence object as a managed NMEAString. The constructor hands the native
 * pointer to the base class, and each property first checks the base's HasValidPtr. It then calls
 * a Module1 function on the pointer cast back to the PTL type and wraps the result in a managed
 * GGAString or Coord. Without a valid pointer, properties return null, or RTCMFixModes.Off for the
 * fix mode.
 */
namespace CoreNET
{
    //=========================================================================
    // class PTLString
    //=========================================================================
    public unsafe class PTLString : NMEAString
    {
        /// <summary>
        /// The pointer is upcast so that NMEAString stores it; GetNativePTL depends on it having
        /// been created as a CPTLString.
        /// </summary>
        internal PTLString(valrarix.CPTLString* pNative)
            : base((valrarix.CNMEAString*)pNative)
        { }
        //---------------------------------------------------------------------
        // GetNativePTL
        //---------------------------------------------------------------------
        internal unsafe valrarix.CPTLString* GetNativePTL()
        {
            // Downcasts the base-class pointer, which is valid only because the constructor
            // received a CPTLString.
            return (valrarix.CPTLString*)GetNativePtr();
        }
        //---------------------------------------------------------------------
        // GGAStringSource
        //---------------------------------------------------------------------
        public GGAString GGAStringSource
        {
            get
            {
                // Each read builds a new GGAString wrapper, so two reads give distinct objects.
                if (HasValidPtr())
                    return new GGAString(Module1.PTLString_GetGGAStringSource(GetNativePTL()));

                return null;
            }
        }
        //---------------------------------------------------------------------
        // LocalCoord
        //---------------------------------------------------------------------
        public Coord LocalCoord
        {
            get
            {
                // Each read returns a fresh Coord built from the native result.
                if (HasValidPtr())
                    return new Coord(Module1.PTLString_GetLocalCoord(GetNativePTL()));

                return null;
            }
        }
        //---------------------------------------------------------------------
        // RTCMFixMode
        //---------------------------------------------------------------------
        public RTCMFixModes RTCMFixMode
        {
            get
            {
                if (HasValidPtr())
                    return (RTCMFixModes)Module1.PTLString_GetRTCMFixMode(GetNativePTL());

                // Without a native object the fix mode reads as Off rather than throwing.
                return RTCMFixModes.Off;
            }
        }
        //---------------------------------------------------------------------
        // RTCMFixShift
        //---------------------------------------------------------------------
        public Coord RTCMFixShift
        {
            get
            {
                // The shift of the RTCM fix in millimetres (the PTL sentence carries the height
                // shift); null when there is no native object.
                if (HasValidPtr())
                    return new Coord(Module1.PTLString_GetRTCMFixShift(GetNativePTL()));

                return null;
            }
        }
    }
}
