using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using CoreNET;

namespace valrarix
{
    /// <summary>
    /// The server's output forwarding: the received NMEA sentences (or the GGA only) to a serial
    /// port, the RTCM of the NTRIP client to its one target (the input or a serial port), and the
    /// position of each GGA with a fix, with the chosen height, to the clients of the OUTPUT group
    /// (the location provider is one).
    /// </summary>
    internal sealed partial class NmeaServer
    {
        private readonly object m_ForwardLock = new object();
        private SerialPort m_NmeaForward;
        private bool m_NmeaForwardGgaOnly;
        private SerialPort m_RtcmForward;
        private bool m_RtcmToInput;
        private bool m_ProviderForward;
        private CNMEARouter.ForwardHeight m_ProviderHeight;
        private bool m_ForwardHooked;

        /// <summary>Writes every received NMEA sentence (only the GGA if ggaOnly) to the port; null stops. False if the port does not open.</summary>
        internal bool ForwardNmea(SerialModeData mode, bool ggaOnly)
        {
            lock (m_ForwardLock)
            {
                m_NmeaForward = ReopenForward(m_NmeaForward, mode);
                m_NmeaForwardGgaOnly = ggaOnly;
                ForwardHook();
                return mode == null || m_NmeaForward != null;
            }
        }

        /// <summary>Makes the port the one target of the RTCM the NTRIP client receives; null: none. False if the port does not open.</summary>
        internal bool ForwardRtcm(SerialModeData mode)
        {
            lock (m_ForwardLock)
            {
                m_RtcmForward = ReopenForward(m_RtcmForward, mode);
                m_RtcmToInput = false;
                return mode == null || m_RtcmForward != null;
            }
        }

        /// <summary>While use is set, each valid GGA with a fix goes to the OUTPUT group with the chosen height.</summary>
        internal void ForwardToProvider(bool use, CNMEARouter.ForwardHeight height)
        {
            lock (m_ForwardLock)
            {
                m_ProviderForward = use;
                m_ProviderHeight = height;
                ForwardHook();
            }
        }

        /// <summary>Closes the forwarding ports; for the server's Dispose.</summary>
        internal void ForwardShutdown()
        {
            ForwardNmea(null, false);
            ForwardRtcm(null);
        }

        /// <summary>Makes the open input the one target of the RTCM the NTRIP client receives.</summary>
        internal void ForwardRtcmToInput()
        {
            lock (m_ForwardLock)
            {
                ForwardRtcm(null);
                m_RtcmToInput = true;
            }
        }

        /// <summary>Called by the NTRIP client with the RTCM it received: to its target, if one is set.</summary>
        private void ForwardRtcmData(byte[] data)
        {
            bool input;
            lock (m_ForwardLock)
            {
                input = m_RtcmToInput;
                WriteForward(m_RtcmForward, data);
            }
            if (input)
            {
                WriteToInput(data);
            }
        }

        private void ForwardHook()
        {
            if (!m_ForwardHooked)
            {
                LineReceived += ForwardLine;
                m_ForwardHooked = true;
            }
        }

        private void ForwardLine(string line)
        {
            if (line[0] != '$')
            {
                return;
            }
            bool gga = SentenceType(line) == "GGA";
            bool provider;
            CNMEARouter.ForwardHeight height;
            lock (m_ForwardLock)
            {
                if (gga || !m_NmeaForwardGgaOnly)
                {
                    WriteForward(m_NmeaForward, Encoding.ASCII.GetBytes(line + "\r\n"));
                }
                provider = m_ProviderForward;
                height = m_ProviderHeight;
            }
            if (provider && gga)
            {
                string position = ProviderPosition(line, height);
                if (position != null)
                {
                    Broadcast(EIpcGroups.OUTPUT, IpcGrpOUTPUT.SUB_OUT_POSITION, position);
                }
            }
        }

        /// <summary>
        /// The GGA with its altitude field replaced by the chosen height, or null without a valid fix:
        /// Ellipsoidal = altitude + geoid separation (the separation field then 0), Orthometric = the
        /// GGA altitude, LocalHeight = the height of the PTL the active transformation makes of this
        /// GGA (orthometric without one).
        /// </summary>
        private string ProviderPosition(string line, CNMEARouter.ForwardHeight height)
        {
            if (!ReadGGA(line, out double latitude, out double longitude, out double altitude, out double separation))
            {
                return null;
            }
            int star = line.LastIndexOf('*');
            string[] f = line.Substring(1, (star < 0 ? line.Length : star) - 1).Split(',');
            if (f.Length < 12)
            {
                return null;
            }
            if (height == CNMEARouter.ForwardHeight.Ellipsoidal)
            {
                f[9] = (altitude + separation).ToString("0.000", CultureInfo.InvariantCulture);
                f[11] = "0.0";
            }
            else if (height == CNMEARouter.ForwardHeight.LocalHeight)
            {
                string ptl = TransformGGA(line, latitude, longitude, altitude, separation);
                if (ptl != null)
                {
                    f[9] = ptl.Split(',')[3];
                }
            }
            return CNMEAString.Frame(string.Join(",", f));
        }

        private static SerialPort ReopenForward(SerialPort port, SerialModeData mode)
        {
            port?.Dispose();
            if (mode == null)
            {
                return null;
            }
            port = null;
            try
            {
                port = new SerialPort(mode.PortName, (int)mode.BaudRate, ToParity(mode.Parity), mode.DataBits, ToStopBits(mode.StopBits))
                {
                    Handshake = ToHandshake(mode.FlowControl),
                    WriteTimeout = 1000
                };
                port.Open();
                return port;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is InvalidOperationException)
            {
                port?.Dispose();
                return null;
            }
        }

        private static void WriteForward(SerialPort port, byte[] data)
        {
            if (port == null)
            {
                return;
            }
            try
            {
                port.Write(data, 0, data.Length);
            }
            catch (Exception e) when (e is IOException || e is TimeoutException || e is InvalidOperationException || e is UnauthorizedAccessException)
            {
                // the port went away or does not take the data; the next write tries again
            }
        }
    }
}
