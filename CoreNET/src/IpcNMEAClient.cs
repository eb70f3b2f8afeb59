/*
 * Wraps a native NMEA client object so that .NET code can choose which notification groups it
 * receives and can subscribe to the resulting callbacks as ordinary events. SetNotificiations and
 * ClearNotificiations pass the pointer from GetNativePtr(), the group and a sub-bit mask to the
 * native setNotifications and clearNotifications functions through the nested emUnmanaged helpers.
 * Code elsewhere in the assembly delivers incoming data by calling the internal Fire* methods, and
 * each of these raises exactly one public event. The Fire* methods run subscribers synchronously
 * on the caller's thread, so an exception thrown by a handler propagates back to whoever called
 * Fire*.
 */
using System.Linq;
using System.Runtime.InteropServices;

namespace CoreNET
{
    /// <summary>
    /// Inherits from NativeResource, which supplies the native pointer used by both notification
    /// calls; all event state is held in the event fields declared below.
    /// </summary>
    public class IpcNMEAClient : NativeResource
    {
        /// <summary>
        /// Each helper casts the untyped pointer to the native client type and forwards the group
        /// and sub arguments unchanged, returning the native bool result.
        /// </summary>
        private static class emUnmanaged
        {
            /// <summary>
            /// Declares the boolean result as a single byte for interop, matching a one-byte native
            /// bool rather than the four-byte Win32 BOOL default.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            unsafe public static bool setNotifications(void* client, uint group, uint sub) { return valrarix.CIpcNMEAClient.setNotifications((valrarix.CIpcNMEAClient*)client, group, sub); }
            [return: MarshalAs(UnmanagedType.U1)]
            unsafe public static bool clearNotifications(void* client, uint group, uint sub) { return valrarix.CIpcNMEAClient.clearNotifications((valrarix.CIpcNMEAClient*)client, group, sub); }
        }

        /// <summary>
        /// Set the notifications we are interested in.
        /// sub holds bits of the group's IpcGrp* class (IpcGrpCMN.SUB_GRP_ALL: all of them).
        /// </summary>
        /// <param name="group">The group we need notifications from.</param>
        /// <param name="sub">As explained above.</param>
        unsafe public bool SetNotificiations(EIpcGroups group, uint sub)
        {
            // The enum is cast to its raw uint value before crossing into native code, so the
            // native side sees the numeric group value, not the name; the result is returned
            // unchanged.
            return emUnmanaged.setNotifications(GetNativePtr(), (uint)group, sub);
        }
        /// <summary>
        /// Clear the notifications we are no longer interested in.
        /// sub holds bits of the group's IpcGrp* class (IpcGrpCMN.SUB_GRP_ALL: all of them).
        /// </summary>
        /// <param name="group">The group we need notifications from.</param>
        /// <param name="sub">As explained above.</param>
        unsafe public bool ClearNotificiations(EIpcGroups group, uint sub)
        {
            // Mirrors SetNotificiations with the same group and sub conventions; passing the same
            // bits that were set stops those notifications.
            return emUnmanaged.clearNotifications(GetNativePtr(), (uint)group, sub);
        }

        #region Callbacks
        unsafe public delegate void NMEAReceivedEvent(NMEAString nmea);
        public event NMEAReceivedEvent OnNMEAReceivedEvent;
        /// <summary>
        /// Copying the event into a local before the null check means a handler that unsubscribes
        /// on another thread between the check and the call cannot leave a null delegate to be
        /// invoked. With no subscribers, the call does nothing.
        /// </summary>
        internal void FireNMEAReceived(NMEAString nmea) { var eventDelegate = OnNMEAReceivedEvent; if (eventDelegate != null) { eventDelegate(nmea); } }

        unsafe public delegate void GGAReceivedEvent(GGAString gga);
        public event GGAReceivedEvent OnGGAReceivedEvent;
        /// <summary>
        /// FireNMEAReceived is overloaded by parameter type, and the compiler chooses the overload
        /// from the argument's declared type: a variable typed GGAString raises OnGGAReceivedEvent,
        /// while a value passed through a variable of another type reaches whichever overload
        /// matches that type.
        /// </summary>
        internal void FireNMEAReceived(GGAString gga) { var eventDelegate = OnGGAReceivedEvent; if (eventDelegate != null) { eventDelegate(gga); } }

        unsafe public delegate void GSAReceivedEvent(GSAString gsa);
        public event GSAReceivedEvent OnGSAReceivedEvent;
        internal void FireNMEAReceived(GSAString gsa) { var eventDelegate = OnGSAReceivedEvent; if (eventDelegate != null) { eventDelegate(gsa); } }

        unsafe public delegate void GSTReceivedEvent(GSTString gst);
        public event GSTReceivedEvent OnGSTReceivedEvent;
        internal void FireNMEAReceived(GSTString gst) { var eventDelegate = OnGSTReceivedEvent; if (eventDelegate != null) { eventDelegate(gst); } }

        unsafe public delegate void GSVReceivedEvent(GSVString gsv);
        public event GSVReceivedEvent OnGSVReceivedEvent;
        /// <summary>
        /// Raised for each GSV value passed in; OnGSVCompleteEvent below is a separate event with
        /// the same argument type and only fires through FireGSVComplete.
        /// </summary>
        internal void FireNMEAReceived(GSVString gsv) { var eventDelegate = OnGSVReceivedEvent; if (eventDelegate != null) { eventDelegate(gsv); } }

        unsafe public delegate void HDTReceivedEvent(HDTString hdt);
        public event HDTReceivedEvent OnHDTReceivedEvent;
        internal void FireNMEAReceived(HDTString hdt) { var eventDelegate = OnHDTReceivedEvent; if (eventDelegate != null) { eventDelegate(hdt); } }

        unsafe public delegate void RMCReceivedEvent(RMCString rmc);
        public event RMCReceivedEvent OnRMCReceivedEvent;
        internal void FireNMEAReceived(RMCString rmc) { var eventDelegate = OnRMCReceivedEvent; if (eventDelegate != null) { eventDelegate(rmc); } }

        unsafe public delegate void NOVReceivedEvent(NOVString nov);
        public event NOVReceivedEvent OnNOVReceivedEvent;
        internal void FireNMEAReceived(NOVString nov) { var eventDelegate = OnNOVReceivedEvent; if (eventDelegate != null) { eventDelegate(nov); } }

        unsafe public delegate void UBXReceivedEvent(UBXString ubx);
        public event UBXReceivedEvent OnUBXReceivedEvent;
        internal void FireNMEAReceived(UBXString ubx) { var eventDelegate = OnUBXReceivedEvent; if (eventDelegate != null) { eventDelegate(ubx); } }

        unsafe public delegate void PTLReceivedEvent(PTLString ptl);
        public event PTLReceivedEvent OnPTLReceivedEvent;
        internal void FireNMEAReceived(PTLString ptl) { var eventDelegate = OnPTLReceivedEvent; if (eventDelegate != null) { eventDelegate(ptl); } }

        unsafe public delegate void GSVCompleteEvent(GSVString gsv);
        public event GSVCompleteEvent OnGSVCompleteEvent;
        /// <summary>
        /// Uses a different method name from the FireNMEAReceived overloads, so calling it never
        /// raises OnGSVReceivedEvent, and calling the GSV overload of FireNMEAReceived never raises
        /// this event.
        /// </summary>
        internal void FireGSVComplete(GSVString gsv) { var eventDelegate = OnGSVCompleteEvent; if (eventDelegate != null) { eventDelegate(gsv); } }

        unsafe public delegate void RawDataReceived(EDeviceSources dev, byte[] data);
        public event RawDataReceived OnRawDataReceived;
        /// <summary>
        /// The same array reference is handed to every subscriber, so a handler that changes its
        /// contents changes what later handlers see.
        /// </summary>
        internal void FireRawDataReceived(EDeviceSources dev, byte[] data) { var eventDelegate = OnRawDataReceived; if (eventDelegate != null) { eventDelegate(dev, data); } }

        /// <summary>
        /// The marshalling attributes describe how the delegate's arguments cross a native
        /// boundary: the text as a null-terminated ANSI string pointer and wasBinary as a one-byte
        /// boolean.
        /// </summary>
        unsafe public delegate void RawLineReceived(EDeviceSources dev, [MarshalAs(UnmanagedType.LPStr)] string data, [MarshalAs(UnmanagedType.I1)] bool wasBinary);
        public event RawLineReceived OnRawLineReceived;
        /// <summary>
        /// The string and flag reach subscribers exactly as received, with no conversion here.
        /// </summary>
        internal void FireRawLineReceived(EDeviceSources dev, string data, bool wasBinary) { var eventDelegate = OnRawLineReceived; if (eventDelegate != null) { eventDelegate(dev, data, wasBinary); } }

        unsafe public delegate void NMEAStatusOpened(EDeviceSources dev);
        public event NMEAStatusOpened OnNMEAStatusOpened;
        internal void FireNMEAStatusOpened(EDeviceSources dev) { var eventDelegate = OnNMEAStatusOpened; if (eventDelegate != null) { eventDelegate(dev); } }

        unsafe public delegate void NMEAStatusClosed(EDeviceSources dev);
        public event NMEAStatusClosed OnNMEAStatusClosed;
        internal void FireNMEAStatusClosed(EDeviceSources dev) { var eventDelegate = OnNMEAStatusClosed; if (eventDelegate != null) { eventDelegate(dev); } }

        unsafe public delegate void NMEADataMissing(uint since);
        public event NMEADataMissing OnNMEADataMissing;
        /// <summary>
        /// The since value is forwarded unchanged; this method applies no interpretation or
        /// threshold to it.
        /// </summary>
        internal void FireNMEADataMissing(uint since) { var eventDelegate = OnNMEADataMissing; if (eventDelegate != null) { eventDelegate(since); } }

        unsafe public delegate void NMEAStringsMissing(uint nmeaMask, uint secSince);
        public event NMEAStringsMissing OnNMEAStringsMissing;
        /// <summary>
        /// Both the mask and the seconds value are forwarded unchanged, so any decoding of the mask
        /// bits is left to subscribers.
        /// </summary>
        internal void FireNMEAStringsMissing(uint nmeaMask, uint secSince) { var eventDelegate = OnNMEAStringsMissing; if (eventDelegate != null) { eventDelegate(nmeaMask, secSince); } }

        unsafe public delegate void NMEAStatusBaudrates(uint read, uint send);
        public event NMEAStatusBaudrates OnNMEAStatusBaudrates;
        /// <summary>
        /// The read and send values arrive as separate arguments and are passed to subscribers in
        /// that same order.
        /// </summary>
        internal void FireNMEAStatusBaudrates(uint read, uint send) { var eventDelegate = OnNMEAStatusBaudrates; if (eventDelegate != null) { eventDelegate(read, send); } }

        /// <summary>
        /// The four device-command events below use delegate types declared at namespace level, so
        /// their signatures are shared outside this class.
        /// </summary>
        public event DevCommandSent OnDevCommandSent;
        /// <summary>
        /// sendError is passed through unchanged together with the command that was sent.
        /// </summary>
        internal void FireDevCommandSent(DeviceCommand cmd, uint sendError) { var eventDelegate = OnDevCommandSent; if (eventDelegate != null) { eventDelegate(cmd, sendError); } }

        public event DevCommandGotAck OnDevCommandGotAck;
        internal void FireDevCommandGotAck(DeviceCommand cmd) { var eventDelegate = OnDevCommandGotAck; if (eventDelegate != null) { eventDelegate(cmd); } }

        public event DevCommandGotNak OnDevCommandGotNak;
        internal void FireDevCommandGotNak(DeviceCommand cmd) { var eventDelegate = OnDevCommandGotNak; if (eventDelegate != null) { eventDelegate(cmd); } }

        public event DevBoardDetected OnDevBoardDetected;
        /// <summary>
        /// Fires with a DeviceCommand argument, like the acknowledgement events above.
        /// </summary>
        internal void FireDevBoardDetected(DeviceCommand cmd) { var eventDelegate = OnDevBoardDetected; if (eventDelegate != null) { eventDelegate(cmd); } }

        unsafe public delegate void DevCmdForwardData(EDeviceSources dev, byte[] data);
        public event DevCmdForwardData OnDevCmdForwardData;
        /// <summary>
        /// Has the same signature as OnRawDataReceived but is a separate event, so subscribers to
        /// one are never called for the other.
        /// </summary>
        internal void FireDevCmdForwardData(EDeviceSources dev, byte[] data) { var eventDelegate = OnDevCmdForwardData; if (eventDelegate != null) { eventDelegate(dev, data); } }

        unsafe public delegate void RTCMInputOpened();
        public event RTCMInputOpened OnRTCMInputOpened;
        /// <summary>
        /// Takes no arguments; subscribers get only the fact that the event fired.
        /// </summary>
        internal void FireRTCMInputOpened() { var eventDelegate = OnRTCMInputOpened; if (eventDelegate != null) { eventDelegate(); } }

        unsafe public delegate void RTCMInputClosed();
        public event RTCMInputClosed OnRTCMInputClosed;
        internal void FireRTCMInputClosed() { var eventDelegate = OnRTCMInputClosed; if (eventDelegate != null) { eventDelegate(); } }

        /// <summary>
        /// errMsg is marked as a null-terminated ANSI string pointer for when this delegate crosses
        /// into native code.
        /// </summary>
        unsafe public delegate void RTCMInputFailed([MarshalAs(UnmanagedType.LPStr)] string errMsg);
        public event RTCMInputFailed OnRTCMInputFailed;
        internal void FireRTCMInputFailed(string errMsg) { var eventDelegate = OnRTCMInputFailed; if (eventDelegate != null) { eventDelegate(errMsg); } }

        unsafe public delegate void RTCMDataMsgsParsed(byte transMsgIDs, ushort[] rtcmMsgIDs);
        public event RTCMDataMsgsParsed OnRTCMDataMsgsParsed;
        /// <summary>
        /// Both values are forwarded unchanged, and the array reference is shared by every handler
        /// in the same way as for the raw-data events.
        /// </summary>
        internal void FireRTCMDataMsgsParsed(byte transMsgIDs, ushort[] rtcmMsgIDs) { var eventDelegate = OnRTCMDataMsgsParsed; if (eventDelegate != null) { eventDelegate(transMsgIDs, rtcmMsgIDs); } }

        unsafe public delegate void RTCMRawDataReceived(byte[] rawData);
        public event RTCMRawDataReceived OnRTCMRawDataReceived;
        internal void FireRTCMRawDataReceived(byte[] rawData) { var eventDelegate = OnRTCMRawDataReceived; if (eventDelegate != null) { eventDelegate(rawData); } }

        unsafe public delegate void RTCMRefSystemChanged(RefSystem refSystem);
        public event RTCMRefSystemChanged OnRTCMRefSystemChanged;
        /// <summary>
        /// Forwards the RefSystem value as received, with no checks in this class.
        /// </summary>
        internal void FireRTCMRefSystemChanged(RefSystem refSystem) { var eventDelegate = OnRTCMRefSystemChanged; if (eventDelegate != null) { eventDelegate(refSystem); } }
        #endregion
    }

    /// <summary>
    /// These delegates sit at namespace level rather than nested in the client, so callers name
    /// them directly, as in CoreNET.DevCommandSent, when building handlers.
    /// </summary>
    unsafe public delegate void DevCommandSent(DeviceCommand cmd, uint sendError);
    unsafe public delegate void DevCommandGotAck(DeviceCommand cmd);
    unsafe public delegate void DevCommandGotNak(DeviceCommand cmd);
    unsafe public delegate void DevBoardDetected(DeviceCommand cmd);
}
