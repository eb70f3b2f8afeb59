/*
 * Declares the native handle types of valrarix and CoreNET as partial structs that each hold one
 * IntPtr named Slot, together with the enums nested in them or grouped in small static classes. A
 * handle has no data besides that pointer, so copying the struct copies only the pointer, and both
 * copies refer to the same slot. Partial declarations merge: a type declared twice here, such as
 * CGGAString or CGSAString, is one struct whose Slot comes from the first part and whose enums
 * come from the second. Adding a second Slot field in another part would not compile.
 */
using System;

namespace valrarix
{
    // The native types of valrarix. Each object is one slot (see Heap); the functions of a type
    // are static members that take the object pointer first, in the partial files beside this one.
    internal unsafe partial struct CNOVString { internal IntPtr Slot; }
    internal unsafe partial struct CNMEAServer { internal IntPtr Slot; }
    internal unsafe partial struct CDeviceCommand { internal IntPtr Slot; }
    internal unsafe partial struct CAString { internal IntPtr Slot; }
    internal unsafe partial struct CWString { internal IntPtr Slot; }
    internal unsafe partial struct CGSTString { internal IntPtr Slot; }
    internal unsafe partial struct CGGAString { internal IntPtr Slot; }
    internal unsafe partial struct CTcpIpMode { internal IntPtr Slot; }
    internal unsafe partial struct CRefSystem { internal IntPtr Slot; }
    internal unsafe partial struct CRefSystemManager { internal IntPtr Slot; }
    internal unsafe partial struct CGSVString { internal IntPtr Slot; }
    internal unsafe partial struct CGSAString { internal IntPtr Slot; }
    internal unsafe partial struct CCoordWGS84 { internal IntPtr Slot; }
    internal unsafe partial struct CSerialMode { internal IntPtr Slot; }
    internal unsafe partial struct CRMCString { internal IntPtr Slot; }
    internal unsafe partial struct CNMEAString { internal IntPtr Slot; }
    internal unsafe partial struct CPTLString { internal IntPtr Slot; }
    internal unsafe partial struct CNtripSource { internal IntPtr Slot; }
    internal unsafe partial struct CLicence { internal IntPtr Slot; }
    internal unsafe partial struct CNMEACmdList { internal IntPtr Slot; }
    internal unsafe partial struct CIpcNMEAClient { internal IntPtr Slot; }
    internal unsafe partial struct CHDTString { internal IntPtr Slot; }
    internal unsafe partial struct CNtripTable { internal IntPtr Slot; }
    internal unsafe partial struct CModemAPN { internal IntPtr Slot; }
    internal unsafe partial struct CIpcNMEAServer { internal IntPtr Slot; }
    internal unsafe partial struct CCoord { internal IntPtr Slot; }
    internal unsafe partial struct CModemAPNTable { internal IntPtr Slot; }
    internal unsafe partial struct CHttpErrorInfo { internal IntPtr Slot; }
    internal unsafe partial struct NativeCasterList { internal IntPtr Slot; }
    internal unsafe partial struct CNMEATime { internal IntPtr Slot; }
    internal unsafe partial struct am { internal IntPtr Slot; }
    internal unsafe partial struct CArraySet { internal IntPtr Slot; }
    internal unsafe partial struct q { internal IntPtr Slot; }
    internal unsafe partial struct bo { internal IntPtr Slot; }
    internal unsafe partial struct bn { internal IntPtr Slot; }
    internal unsafe partial struct bm { internal IntPtr Slot; }
    internal unsafe partial struct bl { internal IntPtr Slot; }
    internal unsafe partial struct bk { internal IntPtr Slot; }
    internal unsafe partial struct CIpcClient { internal IntPtr Slot; }
    internal unsafe partial struct r { internal IntPtr Slot; }
    internal unsafe partial struct cu { internal IntPtr Slot; }
    internal unsafe partial struct cn { internal IntPtr Slot; }
    internal unsafe partial struct au { internal IntPtr Slot; }
    internal unsafe partial struct al { internal IntPtr Slot; }
    internal unsafe partial struct CZDAString { internal IntPtr Slot; }
    internal unsafe partial struct CVtArg { internal IntPtr Slot; }
    internal unsafe partial struct CRefSys { internal IntPtr Slot; }

    internal unsafe partial struct CArrayList { internal IntPtr Slot; internal partial struct CBaseConstIterator { internal IntPtr Slot; } }
    internal unsafe partial struct CArrayMap { internal IntPtr Slot; internal partial struct CConstIterator { internal IntPtr Slot; } }
    internal unsafe partial struct cv { internal IntPtr Slot; internal partial struct ConstIterator { internal IntPtr Slot; } }
    internal unsafe partial struct CAngle { internal IntPtr Slot; internal enum Systems { Degrees = 0, Radians = 1, Gon = 2 } }
    internal unsafe partial struct CDeviceMode
    {
        /// <summary>
        /// The only field of the handle; the four nested enums add no instance data.
        /// </summary>
        internal IntPtr Slot;
        /// <summary>
        /// Each member has an explicit number, so reordering the members leaves the integer each
        /// one converts to unchanged (OnePointFive stays 1).
        /// </summary>
        internal enum StopBits { One = 0, OnePointFive = 1, Two = 2 }
        internal enum Parities { None = 0, Odd = 1, Even = 2, Mark = 3, Space = 4 }
        /// <summary>
        /// Both is 3, which is Hardware | Software (1 | 2), so the value can also be tested bit by
        /// bit.
        /// </summary>
        internal enum FlowCtrls { None = 0, Hardware = 1, Software = 2, Both = 3 }
        /// <summary>
        /// The values are the bit counts themselves, so (int)DataBits.Eight is 8. No member is 0,
        /// so default(DataBits) is an unnamed value.
        /// </summary>
        internal enum DataBits { Seven = 7, Eight = 8 }
    }
    /// <summary>
    /// Holds only an enum, with no Slot, so it is a grouping for the enum and not a handle.
    /// </summary>
    internal static class RTCMEnums { internal enum FixModes { None = 0, System = 1, XYZ = 2, XY = 3, Z = 4 } }
    internal static class NMEAEnums
    {
        /// <summary>
        /// Every member except NT_NONE is a single distinct bit, so types combine into a mask:
        /// NT_GGA | NT_RMC is 0x102, (mask &amp; NT_HDT) != 0 tests one type, and NT_NONE is the
        /// empty mask.
        /// </summary>
        internal enum Types : uint
        {
            // the sub bits of IpcGrpNMEA; VTG, PTNL and DPT have none there and take the next free bits
            NT_NONE = 0, NT_GGA = 0x2, NT_GSA = 0x8, NT_GSV = 0x10, NT_GST = 0x40, NT_ZDA = 0x80, NT_RMC = 0x100,
            /// <summary>
            /// These three leave 0x400 to 0x1000 unused, so a new type added to this enum must pick
            /// a free single bit.
            /// </summary>
            NT_HDT = 0x200, NT_VTG = 0x2000, NT_PTNL = 0x4000, NT_DPT = 0x8000
        }
        /// <summary>
        /// NMEA input source numbering; compare DeviceEnums.Sources, which uses other numbers for
        /// the same names.
        /// </summary>
        internal enum Sources { User = 0, Serial = 1, TcpIp = 2, File = 3 }
    }
    internal static class CNMEAManager { internal enum TransModes { GgaOrg = 0, RtcmFix = 1, RtcmSys = 2, UserFix = 3, UserSys = 4 } }
    internal static partial class CLogger { internal enum LogLevel { TraLog_Error = 0, TraLog_Info = 1, TraLog_Debug = 2, TraLog_Verbose = 3 } }
    internal static class LangEnums { internal enum Languages { Lang_GER = 0, Lang_GBR = 1 } }
    /// <summary>
    /// Declares no members, so every value of it is an unnamed integer, default 0.
    /// </summary>
    internal static class IpcEnums { internal enum Groups { } }
    /// <summary>
    /// Same member names as NMEAEnums.Sources but different numbers (File is 2 here and 3 there,
    /// TcpIp is 16 here and 2 there). A plain cast between the two enums gives the wrong member, so
    /// map them by name.
    /// </summary>
    internal static class DeviceEnums { internal enum Sources { Offline = 0, Serial = 1, File = 2, TcpIp = 16 } }
    internal static class CGeoidFile { internal enum FileTypes { GSF_GEOID_FILE = 0 } }
    internal static class CNMEARouter { internal enum ForwardHeight { Ellipsoidal = 0, Orthometric = 1, LocalHeight = 2 } }
    internal unsafe partial struct CProjectionSystem { internal IntPtr Slot; internal enum Types { Unknown = 0, TM = 1, OM = 2, HOM = 3, OS = 4, LCC1SP = 5, LCC2SP = 6 } }
    internal unsafe partial struct CLicInfo { internal IntPtr Slot; internal enum LicApps { EVVOZO_COMMANDER = 1 } internal enum Status { Invalid = 0, Demo = 1, Pro = 2, Full = 3, Locked = 4 } }
    internal unsafe partial struct CGGAString { internal enum Qualities { } }
    internal unsafe partial struct CGSAString { internal enum FixModes { Undefined = 0, NoFix = 1, Fix2D = 2, Fix3D = 3 } internal enum Selections { Undefined = 0, Manual = 1, Automatic = 2 } }
    internal unsafe partial struct CNOVString { internal enum NovTypes { } }
    internal unsafe partial struct CGSVString { internal partial struct _tSatData { internal IntPtr Slot; } }
    internal unsafe partial struct CUBXString
    {
        /// <summary>
        /// Slot of the outer handle; each nested struct below holds its own Slot, apart from this
        /// one.
        /// </summary>
        internal IntPtr Slot;
        internal enum EsfState { Off = 0, Initializing = 1, Time = 2 }
        /// <summary>
        /// Declares no members, so any UbxType value is an unnamed integer.
        /// </summary>
        internal enum UbxType { }
        internal partial struct TEsfAlignment { internal IntPtr Slot; }
        internal partial struct TEsfDynamics { internal IntPtr Slot; }
        internal partial struct TEsfStatus { internal IntPtr Slot; }
        internal partial struct NavPvt { internal IntPtr Slot; }
        internal partial struct TNavAttitude { internal IntPtr Slot; }
        internal partial struct TNavStatus { internal IntPtr Slot; }
    }
}

namespace CoreNET
{
    // CoreNET's own native types, in the same slot layout.
    internal unsafe partial struct CGSSimpleRSA { internal IntPtr Slot; }
    internal unsafe partial struct CNetLicence { internal IntPtr Slot; }
    internal unsafe partial struct CWLanManager { internal IntPtr Slot; }
    internal unsafe partial struct CNMEADataListener { internal IntPtr Slot; }
}
