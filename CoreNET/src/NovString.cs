/*
 * Wraps a native NOV string object and exposes its position, velocity, attitude, accuracy values,
 * status words and error flags as read-only properties. The constructor passes the native pointer
 * to the NMEAString base, and GetNativeNOV casts that stored pointer back to the NOV type whenever
 * a value is needed. Every getter first calls HasValidPtr and then forwards to one matching
 * Module1 function, so the class keeps no values of its own and each read makes a fresh native
 * call. When the check fails, a getter returns null, false or zero instead of throwing.
 */
namespace CoreNET
{
    //=========================================================================
    // class NOVString
    //=========================================================================
    public unsafe class NOVString : NMEAString
    {
        /// <summary>
        /// The pointer is cast up to CNMEAString so the base class can hold it, and GetNativeNOV
        /// reverses that cast. The wrapper declares no fields, so every property reports whatever
        /// the native object holds at the moment it is read.
        /// </summary>
        internal NOVString(valrarix.CNOVString* pNative)
            : base((valrarix.CNMEAString*)pNative)
        { }
        //---------------------------------------------------------------------
        // GetNativeNOV
        //---------------------------------------------------------------------
        internal unsafe valrarix.CNOVString* GetNativeNOV()
        {
            // Reinterprets the base class's native pointer as a NOV string. This is only valid
            // while the wrapped object really is a CNOVString, so every caller first checks
            // HasValidPtr.
            return (valrarix.CNOVString*)GetNativePtr();
        }
        //---------------------------------------------------------------------
        // HasPosition
        //---------------------------------------------------------------------
        public bool HasPosition
        {
            // HasValidPtr is evaluated on every access rather than cached at construction. Each
            // result therefore reflects the pointer state at the time of that read, and two reads
            // of the same property may differ if that state changes in between.
            get
            {
                // Every accessor in this class follows the same guard. With no valid native
                // pointer it returns a neutral default instead of calling into the native core.
                if (HasValidPtr())                    
                    return Module1.NOVString_HasPosition(GetNativeNOV());
                
                // A missing native object reads as "no position" rather than throwing, so callers
                // cannot tell it apart from a message that simply lacks a position.
                return false;
            }
        }
        //---------------------------------------------------------------------
        // Position
        //---------------------------------------------------------------------
        public CoordWGS84 Position
        {
            // Position is the only property in this class that returns a reference type, which is
            // why its fallback is null rather than a zero value like the numeric and flag
            // properties.
            get
            {
                if (HasValidPtr())
                {
                    // The native coordinate is only read here, and the three values are copied
                    // into a new managed CoordWGS84. The returned object therefore does not keep
                    // the native pointer.
                    valrarix.CCoordWGS84 *nCoord = Module1.NOVString_GetPosition(GetNativeNOV());
                    // Three separate Module1 calls read the coordinate parts from the same native
                    // pointer. They are passed in longitude, latitude, altitude order, and that
                    // order has to match the CoordWGS84 constructor's parameters.
                    return new CoordWGS84(Module1.CoordWGS84_GetLongitude(nCoord), Module1.CoordWGS84_GetLatitude(nCoord), Module1.CoordWGS84_GetAltitude(nCoord));
                }

                // Callers must handle null when the native object is gone. The numeric properties
                // return 0.0 in that case instead.
                return null;
            }
        }
        //---------------------------------------------------------------------
        // VeloNorth
        //---------------------------------------------------------------------
        public double VeloNorth
        {
            // The three velocity components come from three separate native calls. Reading
            // VeloNorth, VeloEast and VeloUp one after another is therefore not one combined
            // snapshot if the native object changes between the calls.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetVeloNorth(GetNativeNOV());

                // A zero from this property is ambiguous. It means either a stationary receiver or
                // no native object, so check HasValidPtr or HasPosition when the difference
                // matters.
                return 0.0;
            }
        }
        //---------------------------------------------------------------------
        // VeloEast
        //---------------------------------------------------------------------
        public double VeloEast
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetVeloEast(GetNativeNOV());

                return 0.0;
            }
        }
        //---------------------------------------------------------------------
        // VeloUp
        //---------------------------------------------------------------------
        public double VeloUp
        {
            // These velocities are doubles returned exactly as the native functions give them. No
            // scaling, unit conversion or sign change happens in this class, unlike the integer
            // velocity fields a caller may copy into UBXNavPVT.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetVeloUp(GetNativeNOV());

                return 0.0;
            }
        }
        //---------------------------------------------------------------------
        // Speed
        //---------------------------------------------------------------------
        public double Speed
        {
            // The magnitude is computed entirely by the native function. Nothing here combines
            // VeloNorth, VeloEast and VeloUp, so a change to how those properties read does not
            // change Speed.
            get
            {
                // Speed and SpeedXY share one native call. The flag false asks for the full speed,
                // and true for the horizontal-only value used by SpeedXY.
                if (HasValidPtr())
                    return Module1.NOVString_GetSpeed(GetNativeNOV(), false);

                return 0.0;
            }
        }
        //---------------------------------------------------------------------
        // SpeedXY
        //---------------------------------------------------------------------
        public double SpeedXY
        {
            get
            {
                // Passing true selects the horizontal speed, as opposed to Speed, which passes
                // false.
                if (HasValidPtr())
                    return Module1.NOVString_GetSpeed(GetNativeNOV(), true);

                return 0.0;
            }
        }
        //---------------------------------------------------------------------
        // Roll
        //---------------------------------------------------------------------
        public double Roll
        {
            // Roll, Pitch and Azimuth pass the native double straight through. No unit conversion
            // or range normalisation, such as wrapping Azimuth into a fixed interval, is done in
            // managed code.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetRoll(GetNativeNOV());

                return 0.0;
            }
        }
        //---------------------------------------------------------------------
        // Pitch
        //---------------------------------------------------------------------
        public double Pitch
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetPitch(GetNativeNOV());

                return 0.0;
            }
        }
        //---------------------------------------------------------------------
        // Azimuth
        //---------------------------------------------------------------------
        public double Azimuth
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetAzimuth(GetNativeNOV());

                return 0.0;
            }
        }
        //---------------------------------------------------------------------
        // DevLatitude
        //---------------------------------------------------------------------
        public float DevLatitude
        {
            // Nine Dev* properties each call their own Module1 function, and none is derived from
            // another or from the matching value property in managed code. Adding a new accuracy
            // value means adding another forwarding getter with the same guard.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetDevLatitude(GetNativeNOV());

                // The deviation properties are float, not double, matching the native return type.
                // The fallback 0.0F would read as a perfect deviation, not as "unknown".
                return 0.0F;
            }
        }
        //---------------------------------------------------------------------
        // DevLongitude
        //---------------------------------------------------------------------
        public float DevLongitude
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetDevLongitude(GetNativeNOV());

                return 0.0F;
            }
        }
        //---------------------------------------------------------------------
        // DevAltitude
        //---------------------------------------------------------------------
        public float DevAltitude
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetDevAltitude(GetNativeNOV());

                return 0.0F;
            }
        }
        //---------------------------------------------------------------------
        // DevVeloNorth
        //---------------------------------------------------------------------
        public float DevVeloNorth
        {
            // Comparing a float deviation with the double VeloNorth widens the float to double
            // without loss, but the result still carries only float precision.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetDevVeloNorth(GetNativeNOV());

                return 0.0F;
            }
        }
        //---------------------------------------------------------------------
        // DevVeloEast
        //---------------------------------------------------------------------
        public float DevVeloEast
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetDevVeloEast(GetNativeNOV());

                return 0.0F;
            }
        }
        //---------------------------------------------------------------------
        // DevVeloUp
        //---------------------------------------------------------------------
        public float DevVeloUp
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetDevVeloUp(GetNativeNOV());

                return 0.0F;
            }
        }
        //---------------------------------------------------------------------
        // DevRoll
        //---------------------------------------------------------------------
        public float DevRoll
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetDevRoll(GetNativeNOV());

                return 0.0F;
            }
        }
        //---------------------------------------------------------------------
        // DevPitch
        //---------------------------------------------------------------------
        public float DevPitch
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetDevPitch(GetNativeNOV());

                return 0.0F;
            }
        }
        //---------------------------------------------------------------------
        // DevAzimuth
        //---------------------------------------------------------------------
        public float DevAzimuth
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetDevAzimuth(GetNativeNOV());

                return 0.0F;
            }
        }
        //---------------------------------------------------------------------
        // ExtStatus
        //---------------------------------------------------------------------
        public uint ExtStatus
        {
            // ExtStatus and ReceiverStatus are returned as raw 32-bit words, and no bit of either
            // is decoded in this class. The Error* flags further down are separate native calls,
            // not managed tests on these words.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetExtStatus(GetNativeNOV());

                // With no native object, zero is returned, which looks the same as a status word
                // with no bits set.
                return 0;
            }
        }
        //---------------------------------------------------------------------
        // PosUpdTime
        //---------------------------------------------------------------------
        public ushort PosUpdTime
        {
            // The fallback 0 lies inside the ordinary ushort range, so a zero update time cannot
            // on its own show that the native object is missing.
            get
            {
                // The native value is narrowed to ushort with an unchecked cast, so any bits above
                // 16 are dropped. For example, 65537 would read as 1.
                if (HasValidPtr())
                    return Module1.NOVString_GetPosUpdTime(GetNativeNOV());

                return 0;
            }
        }
        //---------------------------------------------------------------------
        // ReceiverStatus
        //---------------------------------------------------------------------
        public uint ReceiverStatus
        {
            // Reading ReceiverStatus and then several Error* flags makes one native call per
            // property. The word and the flags are therefore not read together in one step.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_GetReceiverStatus(GetNativeNOV());

                return 0;
            }
        }
        //---------------------------------------------------------------------
        // ErrorStatus
        //---------------------------------------------------------------------
        public bool ErrorStatus
        {
            // ErrorStatus comes from its own native function and is not built from the specific
            // Error* properties below. This class gives no basis for assuming it equals their
            // combination.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorStatus(GetNativeNOV());

                // All Error* flags default to false without a native object. False therefore does
                // not prove the receiver reported no error.
                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorTemperature
        //---------------------------------------------------------------------
        public bool ErrorTemperature
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorTemperature(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorVoltage
        //---------------------------------------------------------------------
        public bool ErrorVoltage
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorVoltage(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorAntennaPower
        //---------------------------------------------------------------------
        public bool ErrorAntennaPower
        {
            // The antenna-related flags (AntennaPower, LNA, Disconnected and ShortCircuit) each
            // read a separate native function. A caller that wants one combined antenna fault has
            // to OR them itself.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorAntennaPower(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorLNA
        //---------------------------------------------------------------------
        public bool ErrorLNA
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorLNA(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorDisconnected
        //---------------------------------------------------------------------
        public bool ErrorDisconnected
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorDisconnected(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorShortCircuit
        //---------------------------------------------------------------------
        public bool ErrorShortCircuit
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorShortCircuit(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorOverloadCPU
        //---------------------------------------------------------------------
        public bool ErrorOverloadCPU
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorOverloadCPU(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorCOMOverrun
        //---------------------------------------------------------------------
        public bool ErrorCOMOverrun
        {
            // The four overrun flags (COM, Link, Input and Aux) are likewise independent reads,
            // and this class offers no combined overrun property.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorCOMOverrun(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorLinkOverrun
        //---------------------------------------------------------------------
        public bool ErrorLinkOverrun
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorLinkOverrun(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorInputOverrun
        //---------------------------------------------------------------------
        public bool ErrorInputOverrun
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorInputOverrun(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorAuxOverrun
        //---------------------------------------------------------------------
        public bool ErrorAuxOverrun
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorAuxOverrun(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorOutOfRangeAGC
        //---------------------------------------------------------------------
        public bool ErrorOutOfRangeAGC
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorOutOfRangeAGC(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorJammerDetected
        //---------------------------------------------------------------------
        public bool ErrorJammerDetected
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorJammerDetected(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorResetINS
        //---------------------------------------------------------------------
        public bool ErrorResetINS
        {
            // Like every Error* property, this getter only reports a condition. Nothing in this
            // class clears, resets or acknowledges it on the native side.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorResetINS(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorIMUCommunication
        //---------------------------------------------------------------------
        public bool ErrorIMUCommunication
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorIMUCommunication(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorAlmanac
        //---------------------------------------------------------------------
        public bool ErrorAlmanac
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorAlmanac(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorPosition
        //---------------------------------------------------------------------
        public bool ErrorPosition
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorPosition(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorPositionFIX
        //---------------------------------------------------------------------
        public bool ErrorPositionFIX
        {
            // ErrorPosition and ErrorPositionFIX are distinct native calls, and neither is derived
            // from HasPosition or Position in managed code.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorPositionFIX(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorClockSteering
        //---------------------------------------------------------------------
        public bool ErrorClockSteering
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorClockSteering(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorClockModel
        //---------------------------------------------------------------------
        public bool ErrorClockModel
        {
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorClockModel(GetNativeNOV());

                return false;
            }
        }
        //---------------------------------------------------------------------
        // ErrorOscillator
        //---------------------------------------------------------------------
        public bool ErrorOscillator
        {
            // A new error flag added after this one should keep the same HasValidPtr guard and
            // false fallback, so callers see the same behaviour when no native object is present.
            get
            {
                if (HasValidPtr())
                    return Module1.NOVString_ErrorOscillator(GetNativeNOV());

                return false;
            }
        }
    }
}
