/*
 * Enumerations shared across the library: input devices, notification groups, serial flow control,
 * NMEA sentence fields and sources, coordinate projections, transformation modes, language, log
 * level, height and geoid options, satellite systems and the EUbx receiver states. Most members
 * carry explicit numbers, which fixes their values regardless of member order. The file ends with
 * the delegate that carries a changed LicInfo.
 */
using System;

namespace CoreNET
{
    /// <summary>Input device of an event; the values are the sub bits of IpcGrpRAW.</summary>
    public enum EDeviceSources : uint
    {
        /// <summary>
        /// Offline is 0; the other values come from the IpcGrpRAW constants, so changing those
        /// constants changes these values too.
        /// </summary>
        Offline = 0,
        Port = IpcGrpRAW.SUB_RAW_PORT,
        File = IpcGrpRAW.SUB_RAW_FILE,
        USB = IpcGrpRAW.SUB_RAW_USB,
        Bluetooth = IpcGrpRAW.SUB_RAW_BLUETOOTH,
        TcpIp = IpcGrpRAW.SUB_RAW_TCPIP,
        External = IpcGrpRAW.SUB_RAW_EXTERNAL
    }

    /// <summary>Notification groups of the reader server; IpcGrp* give the sub bits of each.</summary>
    public enum EIpcGroups : uint
    {
        /// <summary>
        /// The groups are numbered consecutively from 0 to 6.
        /// </summary>
        CMN = 0,
        STATUS = 1,
        RAW = 2,
        NMEA = 3,
        RTCM = 4,
        COMMAND = 5,
        OUTPUT = 6
    }

    /// <summary>
    /// Both = 3 equals Hardware | Software (1 | 2), although the enum is not marked [Flags].
    /// </summary>
    public enum FlowCtrl { None = 0, Hardware = 1, Software = 2, Both = 3 }

    /// <summary>The quality digit of a GGA sentence.</summary>
    public enum GPSQualities
    {
        /// <summary>
        /// Each value matches the digit it names, so a quality digit of 4 is RTKFixed and 5 is
        /// RTKFloat.
        /// </summary>
        NoFix = 0, GPSFix = 1, DGPSFix = 2, PPSFix = 3, RTKFixed = 4, RTKFloat = 5,
        Estimated = 6, Manual = 7, Simulation = 8, WAASFix = 9
    }

    /// <summary>GSA mode 1: M manual, A automatic.</summary>
    public enum GPSSelections { Undefined = 0, Manual = 1, Automatic = 2 }

    /// <summary>GSA mode 2: 1 no fix, 2 2D, 3 3D.</summary>
    public enum GPSFixModes { Undefined = 0, NoFix = 1, Fix2D = 2, Fix3D = 3 }

    /// <summary>
    /// These members have no explicit values: GGA is 0 and GST is 9, so inserting a member
    /// renumbers every member after it.
    /// </summary>
    public enum NMEATypes { GGA, GSA, GSV, RMC, VTG, ZDA, HDT, PTNL, DPT, GST }

    public enum NMEASources { User = 0, Serial = 1, TcpIp = 2, File = 3 }

    public enum GeoTypes { NorthingEasting = 0, EastingNorthing = 1 }

    /// <summary>
    /// Unknown = 0 is what a zero-initialised value reads as.
    /// </summary>
    public enum ProjectionTypes
    {
        Unknown = 0, TransversalMercator = 1, ObliqueMercator = 2, HotineObliqueMercator = 3,
        ObliqueStereographic = 4, LambertConicConformal1SP = 5, LambertConicConformal2SP = 6
    }

    /// <summary>RTCM fix modes in the order of the transformation dialog's list.</summary>
    public enum RTCMFixModes { Off = 0, System = 1, XYZ = 2, XY = 3, Z = 4 }

    public enum GGATransformModes { None = 0, RtcmFix = 1, RtcmSys = 2, UserFix = 3, UserSys = 4 }

    public enum Languages { German = 0, English = 1 }

    public enum LogLevel { Error = 0, Info = 1, Debug = 2, Verbose = 3 }

    public enum ForwardHeight { Ellipsoidal = 0, Orthometric = 1, LocalHeight = 2 }

    public enum GeoidFileTypes { GSF_GEOID_FILE = 0 }

    /// <summary>
    /// Only Unknown is numbered explicitly; the rest follow implicitly, from GPS = 1 to IRNSS = 7.
    /// </summary>
    public enum SATSystems { Unknown = 0, GPS, GLONASS, SBAS, Galileo, Beidou, Quasi_Zenit, IRNSS }

    /// <summary>
    /// The EUbx* enums each start at 0 with explicit, consecutive values.
    /// </summary>
    public enum EUbxGpsFix { NoFix = 0, DeadReckoning = 1, Fix2D = 2, Fix3D = 3, GnssDeadReckoning = 4, TimeOnly = 5 }
    public enum EUbxRtkState { RTK_NONE = 0, RTK_FLOAT = 1, RTK_FIXED = 2 }
    public enum EUbxPSMState { PSMOFF = 0, ENABLED = 1, ACQUISITION = 2, TRACKING = 3, POWER_OPTIMIZED = 4, INACTIVE = 5 }
    public enum EUbxMatching { None = 0, Valid = 1, Used = 2, DeadReckoning = 3 }
    public enum EUbxSpoofing { Unknown = 0, NoSpoofing = 1, Spoofing = 2, MultipleSpoofing = 3 }
    public enum EUbxEsfState { Off = 0, Initializing = 1, Time = 2, MountAngle = 3 }
    public enum EUbxEsfTime { NoData = 0, FirstByte = 1, Event = 2, Tag = 3 }
    public enum EUbxEsfFusion { Initialization = 0, Fusion = 1, Suspended = 2, Disabled = 3 }
    public enum EUbxEsfCalib { NotCalibrated = 0, Calibrating = 1, Calibrated = 2 }
    public enum EUbxEsfAlign { UserDefined = 0, RollPitch = 1, RollPitchYaw = 2, Coarse = 3, Fine = 4 }

    public delegate void LicenceChanged(LicInfo licInfo);
}
