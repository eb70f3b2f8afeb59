/*
 * Passes the NTRIP settings and actions of the reader server on to the NmeaServer behind the
 * handle. For an unknown handle, the bool functions return false and the others do nothing. The
 * ANSI text arguments are turned into strings before each call, and the three timeout setters only
 * store their value for the server.
 */
namespace valrarix
{
    /// <summary>The NTRIP natives of the reader server (IpcNMEAServer.cs's NTRIP members call them).</summary>
    internal unsafe partial struct CNMEAServer
    {
        /// <summary>
        /// True only when the handle is known and NtripConnect reports success.
        /// </summary>
        internal static bool loadNtripData(CIpcNMEAServer* p, sbyte* server, ushort port, sbyte* mountpoint, sbyte* user, sbyte* password)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            return s != null && s.NtripConnect(new string(server), port, new string(mountpoint), new string(user), new string(password));
        }

        internal static void startNtripAutoConnect(CIpcNMEAServer* p, sbyte* server, ushort port, sbyte* mountpoint, sbyte* user, sbyte* password)
        {
            Heap.Get<NmeaServer>(p)?.NtripStartAuto(new string(server), port, new string(mountpoint), new string(user), new string(password));
        }

        internal static void stopNtripAutoConnect(CIpcNMEAServer* p)
        {
            Heap.Get<NmeaServer>(p)?.NtripStop();
        }

        /// <summary>
        /// The value is stored unchanged and no range is checked here, so 0 reaches the server as
        /// it is; the other two setters below work the same way.
        /// </summary>
        internal static void setRtcmTimeoutStopOnPositionFix(CIpcNMEAServer* p, ushort value)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            if (s != null)
            {
                s.NtripStopOnFixSec = value;
            }
        }

        internal static void setRtcmTimeoutReconnectOnTimePos(CIpcNMEAServer* p, ushort value)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            if (s != null)
            {
                s.NtripReconnectSec = value;
            }
        }

        internal static void setRtcmTimeoutReconnectOnDistPos(CIpcNMEAServer* p, ushort value)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            if (s != null)
            {
                s.NtripReconnectMeters = value;
            }
        }

        internal static bool startRTCMToTcpIpRouting(CIpcNMEAServer* p)
        {
            // The received RTCM goes to the open input from now on; this tells whether that is a
            // receiver on TCP/IP.
            NmeaServer s = Heap.Get<NmeaServer>(p);
            s?.ForwardRtcmToInput();
            // The forwarding call above runs whatever the input source is; the result only reports
            // whether that source is TCP/IP, and it is also false for an unknown handle.
            return s != null && s.InputSource == CoreNET.EDeviceSources.TcpIp;
        }

        internal static void saveNtripRawData(CIpcNMEAServer* p, char* path)
        {
            // A null path is passed on as null.
            Heap.Get<NmeaServer>(p)?.NtripSaveRaw(path == null ? null : new string(path));
        }
    }
}
