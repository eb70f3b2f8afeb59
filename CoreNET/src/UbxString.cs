/*
 * Holds managed snapshots of UBX receiver data, namely fix status, navigation status, attitude,
 * PVT values, and ESF sensor status, dynamics and alignment, and adds a thin UBXString wrapper
 * over a native UBX string. The holder classes are plain get/set containers with no link to native
 * code and no validation, so values are exactly what other code assigns. UBXNavPVT refers to a
 * UBXFixStatus, and UBXEsfStatus refers to a list of UBXEsfSensor, both by reference. UBXString
 * only stores its native pointer through the NMEAString base and casts it back in GetNativeUBX.
 */
using System;
using System.Collections.Generic;

namespace CoreNET
{
    //=========================================================================
    // class UBXFixStatus
    //=========================================================================
    public class UBXFixStatus
    {
        /// <summary>
        /// Plain data holder with no native link. It is filled and read by other code, and every
        /// flag starts as false in the constructor.
        /// </summary>
        private bool m_IsGnssFix;
        private bool m_DiffSolution;
        private bool m_HasHeading;
        private bool m_HasRelPos;
        private bool m_IsMoving;

        /// <summary>
        /// PowerSaveMode and RtkSolState are public fields rather than properties, so they can be
        /// assigned directly or passed by ref, unlike the boolean flags above.
        /// </summary>
        public EUbxPSMState PowerSaveMode;
        public EUbxRtkState RtkSolState;

        public bool IsGnssFix
        {
            get { return m_IsGnssFix; }
            set { m_IsGnssFix = value; }
        }

        public bool DiffSolution
        {
            get { return m_DiffSolution; }
            set { m_DiffSolution = value; }
        }

        public bool HasHeading
        {
            get { return m_HasHeading; }
            set { m_HasHeading = value; }
        }

        public bool HasRelPos
        {
            get { return m_HasRelPos; }
            set { m_HasRelPos = value; }
        }

        public bool IsMoving
        {
            get { return m_IsMoving; }
            set { m_IsMoving = value; }
        }

        /// <summary>
        /// A fresh instance therefore reads false for all five flags, PSMOFF and RTK_NONE, until
        /// other code fills it.
        /// </summary>
        public UBXFixStatus()
        {
            m_IsGnssFix = false;
            m_DiffSolution = false;
            m_HasHeading = false;
            m_HasRelPos = false;
            m_IsMoving = false;

            // The enums are set explicitly here rather than left to the enum's zero value.
            PowerSaveMode = EUbxPSMState.PSMOFF;
            RtkSolState = EUbxRtkState.RTK_NONE;
        }
    }
    //=========================================================================
    // class UBXNavStatus
    //=========================================================================
    public class UBXNavStatus
    {
        /// <summary>
        /// Mutable snapshot with no validation. The fields take the default value of their type
        /// until someone assigns them.
        /// </summary>
        private EUbxGpsFix m_GpsFix;
        /// <summary>
        /// UBXNavStatus has no constructor, so a new instance reads false for every flag and 0 for
        /// both counters. Each enum field holds the numeric value 0, which need not be one of that
        /// enum's named members.
        /// </summary>
        private bool m_IsGnssFix;
        private bool m_DiffSolution;
        private bool m_DiffCorrections;
        private bool m_CarrierSolution;
        private EUbxRtkState m_CarrierSolState;
        private EUbxPSMState m_PowerSaveMode;
        private EUbxMatching m_MapMatching;
        private EUbxSpoofing m_SpoofingState;
        /// <summary>
        /// Both counters are unsigned, so neither can hold a negative value. A caller subtracting
        /// them must guard against wraparound: in an unchecked context, 5u minus 10u gives
        /// 4294967291.
        /// </summary>
        private uint m_FirstFixMs;
        private uint m_StartUpMs;

        public EUbxGpsFix GpsFix
        {
            get { return m_GpsFix; }
            set { m_GpsFix = value; }
        }

        public bool IsGnssFix
        {
            get { return m_IsGnssFix; }
            set { m_IsGnssFix = value; }
        }

        public bool DiffSolution
        {
            get { return m_DiffSolution; }
            set { m_DiffSolution = value; }
        }

        public bool DiffCorrections
        {
            get { return m_DiffCorrections; }
            set { m_DiffCorrections = value; }
        }

        public bool CarrierSolution
        {
            get { return m_CarrierSolution; }
            set { m_CarrierSolution = value; }
        }

        public EUbxRtkState CarrierSolState
        {
            get { return m_CarrierSolState; }
            set { m_CarrierSolState = value; }
        }

        public EUbxPSMState PowerSaveMode
        {
            get { return m_PowerSaveMode; }
            set { m_PowerSaveMode = value; }
        }

        public EUbxMatching MapMatching
        {
            get { return m_MapMatching; }
            set { m_MapMatching = value; }
        }

        public EUbxSpoofing SpoofingState
        {
            get { return m_SpoofingState; }
            set { m_SpoofingState = value; }
        }

        public uint FirstFixMs
        {
            get { return m_FirstFixMs; }
            set { m_FirstFixMs = value; }
        }

        public uint StartUpMs
        {
            get { return m_StartUpMs; }
            set { m_StartUpMs = value; }
        }
    }
    //=========================================================================
    // class UBXNavAttitude
    //=========================================================================
    public class UBXNavAttitude
    {
        /// <summary>
        /// Angles and accuracies are kept as raw integers. No scaling or unit conversion happens in
        /// this class.
        /// </summary>
        private int m_Roll;
        private int m_Pitch;
        private int m_Heading;
        /// <summary>
        /// The accuracies are unsigned while the angles are signed, so an angle may be stored as
        /// negative but an accuracy cannot.
        /// </summary>
        private uint m_AccRoll;
        private uint m_AccPitch;
        private uint m_AccHeading;

        public int Roll
        {
            get { return m_Roll; }
            set { m_Roll = value; }
        }

        public int Pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }

        public int Heading
        {
            get { return m_Heading; }
            set { m_Heading = value; }
        }

        public uint AccRoll
        {
            get { return m_AccRoll; }
            set { m_AccRoll = value; }
        }

        public uint AccPitch
        {
            get { return m_AccPitch; }
            set { m_AccPitch = value; }
        }

        public uint AccHeading
        {
            get { return m_AccHeading; }
            set { m_AccHeading = value; }
        }
    }
    //=========================================================================
    // class UBXNavPVT
    //=========================================================================
    public class UBXNavPVT
    {
        /// <summary>
        /// FixStatus is a reference that starts as null. Readers must check it before
        /// dereferencing.
        /// </summary>
        private EUbxGpsFix m_GpsFix;
        /// <summary>
        /// Assigning FixStatus stores the reference. Two UBXNavPVT objects given the same
        /// UBXFixStatus share it and see each other's changes to its flags.
        /// </summary>
        private UBXFixStatus m_FixStatus;
        /// <summary>
        /// The velocities are raw integers, and the third component points down, unlike
        /// NOVString.VeloUp, which points up.
        /// </summary>
        private int m_VeloNorth;
        private int m_VeloEast;
        private int m_VeloDown;

        public EUbxGpsFix GpsFix
        {
            get { return m_GpsFix; }
            set { m_GpsFix = value; }
        }

        public UBXFixStatus FixStatus
        {
            get { return m_FixStatus; }
            set { m_FixStatus = value; }
        }

        public int VeloNorth
        {
            get { return m_VeloNorth; }
            set { m_VeloNorth = value; }
        }

        public int VeloEast
        {
            get { return m_VeloEast; }
            set { m_VeloEast = value; }
        }

        public int VeloDown
        {
            get { return m_VeloDown; }
            set { m_VeloDown = value; }
        }
    }
    //=========================================================================
    // class UBXEsfSensor
    //=========================================================================
    public class UBXEsfSensor
    {
        /// <summary>
        /// Type, Frequency and Faults are single bytes stored as given, so each holds 0 to 255.
        /// Faults is kept as a raw value, and this class does not decode it.
        /// </summary>
        private byte m_Type;
        private bool m_IsUsed;
        private bool m_IsReady;
        private EUbxEsfCalib m_Calibration;
        private EUbxEsfTime m_TimeStatus;
        /// <summary>
        /// The public property for this field is called Frequency, not BiasFrequency.
        /// </summary>
        private byte m_BiasFrequency;
        private byte m_Faults;

        public byte Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public bool IsUsed
        {
            get { return m_IsUsed; }
            set { m_IsUsed = value; }
        }

        public bool IsReady
        {
            get { return m_IsReady; }
            set { m_IsReady = value; }
        }

        public EUbxEsfCalib Calibration
        {
            get { return m_Calibration; }
            set { m_Calibration = value; }
        }

        public EUbxEsfTime TimeStatus
        {
            get { return m_TimeStatus; }
            set { m_TimeStatus = value; }
        }

        public byte Frequency
        {
            get { return m_BiasFrequency; }
            set { m_BiasFrequency = value; }
        }

        public byte Faults
        {
            get { return m_Faults; }
            set { m_Faults = value; }
        }
    }
    //=========================================================================
    // class UBXEsfStatus
    //=========================================================================
    public class UBXEsfStatus
    {
        private EUbxEsfState m_TickStatus;
        private EUbxEsfState m_MountStatus;
        private EUbxEsfState m_InsStatus;
        private EUbxEsfState m_ImuStatus;
        private EUbxEsfFusion m_FusionMode;
        /// <summary>
        /// NumSensors is a byte, so it can count at most 255 sensors, even if SensorList holds more
        /// entries.
        /// </summary>
        private byte m_NumSensors;
        /// <summary>
        /// SensorList starts as null and is not kept in step with NumSensors. A consumer should not
        /// assume the count matches the list length.
        /// </summary>
        private List<UBXEsfSensor> m_SensorList;

        /// <summary>
        /// Maps the native ESF state to the managed enum. Off, Initializing and Time map one to
        /// one.
        /// </summary>
        private EUbxEsfState convert(valrarix.CUBXString.EsfState state)
        {
            // For example, EsfState.Time matches neither case label, reaches default, passes the
            // equality test and returns EUbxEsfState.Time. Any other unmatched value fails that
            // test and returns MountAngle.
            switch (state)
            {
            case valrarix.CUBXString.EsfState.Off:
                return EUbxEsfState.Off;

            case valrarix.CUBXString.EsfState.Initializing:
                return EUbxEsfState.Initializing;

                default:
                    if (state == valrarix.CUBXString.EsfState.Time)
                    {
                        return EUbxEsfState.Time;
                    }
                    else
                    {
                        // Any native state other than Off, Initializing or Time falls through to
                        // MountAngle. A new native state would therefore be reported as MountAngle
                        // without any error.
                        return EUbxEsfState.MountAngle;
                    }
            }
        }

        public EUbxEsfState TickStatus
        {
            get { return m_TickStatus; }
            set { m_TickStatus = value; }
        }

        public EUbxEsfState MountStatus
        {
            get { return m_MountStatus; }
            set { m_MountStatus = value; }
        }

        public EUbxEsfState InsStatus
        {
            get { return m_InsStatus; }
            set { m_InsStatus = value; }
        }

        public EUbxEsfState ImuStatus
        {
            get { return m_ImuStatus; }
            set { m_ImuStatus = value; }
        }

        public EUbxEsfFusion FusionMode
        {
            get { return m_FusionMode; }
            set { m_FusionMode = value; }
        }

        public byte NumSensors
        {
            get { return m_NumSensors; }
            set { m_NumSensors = value; }
        }

        /// <summary>
        /// The setter keeps the caller's list object itself. Later Add or Remove calls on that list
        /// change what SensorList returns, and a null list is stored as null.
        /// </summary>
        public List<UBXEsfSensor> SensorList
        {
            get { return m_SensorList; }
            set { m_SensorList = value; }
        }
    }

    //=========================================================================
    // class UBXEsfDynamics
    //=========================================================================
    public class UBXEsfDynamics
    {
        /// <summary>
        /// Each Point3D&lt;bool&gt; marks which axes of the matching value triple are valid. All
        /// four references start as null.
        /// </summary>
        private Point3D<int> m_AngleRateXYZ;
        /// <summary>
        /// The validity triples are separate objects from the value triples. Nothing in this class
        /// keeps a validity flag in step with its value, so replacing AngleRateXYZ leaves
        /// AngleRateValid unchanged.
        /// </summary>
        private Point3D<bool> m_AngleRateValid;
        private Point3D<int> m_AccelerationXYZ;
        private Point3D<bool> m_AccelationValid;

        public Point3D<int> AngleRateXYZ
        {
            get { return m_AngleRateXYZ; }
            set { m_AngleRateXYZ = value; }
        }

        public Point3D<bool> AngleRateValid
        {
            get { return m_AngleRateValid; }
            set { m_AngleRateValid = value; }
        }

        public Point3D<int> AccelerationXYZ
        {
            get { return m_AccelerationXYZ; }
            set { m_AccelerationXYZ = value; }
        }

        public Point3D<bool> AccelerationValid
        {
            get { return m_AccelationValid; }
            set { m_AccelationValid = value; }
        }
    }
    //=========================================================================
    // class UBXEsfAlignment
    //=========================================================================
    public class UBXEsfAlignment
    {
        private bool m_AutoMount;
        private EUbxEsfAlign m_MountAlign;
        private int m_MountError;
        /// <summary>
        /// AngleRPY starts as null, like the Point3D members of UBXEsfDynamics. MountError is a
        /// signed integer stored without any range check.
        /// </summary>
        private Point3D<int> m_AngleRPY;

        public bool AutoMount
        {
            get { return m_AutoMount; }
            set { m_AutoMount = value; }
        }

        public EUbxEsfAlign MountAlign
        {
            get { return m_MountAlign; }
            set { m_MountAlign = value; }
        }

        public int MountError
        {
            get { return m_MountError; }
            set { m_MountError = value; }
        }

        public Point3D<int> AngleRPY
        {
            get { return m_AngleRPY; }
            set { m_AngleRPY = value; }
        }
    }

    //=========================================================================
    // class UBXString
    //=========================================================================
    public class UBXString : NMEAString
    {
        /// <summary>
        /// Follows the same pattern as NOVString and PTLString: the pointer is cast to CNMEAString
        /// so the base can hold it. UBXString adds no UBX-specific properties of its own.
        /// </summary>
        internal unsafe UBXString(valrarix.CUBXString* pNative)
            : base((valrarix.CNMEAString*)pNative)
        { }

        /// <summary>
        /// Unlike the NOVString getters, this method does not call HasValidPtr. A caller must check
        /// HasValidPtr before passing the result to native code.
        /// </summary>
        internal unsafe valrarix.CUBXString* GetNativeUBX()
        {
            return (valrarix.CUBXString*)GetNativePtr();
        }
    }
}
