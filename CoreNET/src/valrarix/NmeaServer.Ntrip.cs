/*
 * Runs one NTRIP mountpoint connection. NtripConnect checks the mountpoint in the caster's source
 * table, requests the stream and starts a reader thread. NtripRead passes each chunk to NtripData,
 * which forwards it, appends it to the raw file, broadcasts it as Base64 and splits RTCM 3 frames
 * with an Rtcm3Parser. NtripLine, hooked on LineReceived, keeps the latest GGA and uploads it to
 * streams that ask for NMEA. An optional auto loop polls every 100 ms and closes or reconnects by
 * fix, time or distance. The link, the GGA state and the raw file share m_NtripLock. A reader
 * thread treats its link as current only while m_NtripLink still refers to it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CoreNET;

namespace valrarix
{
    /// <summary>
    /// The server's NTRIP client: one mountpoint connection at a time. The received RTCM goes to
    /// the open input, to the raw data file and to the clients (RTCM group); the message numbers
    /// of its RTCM 3 frames go to the clients as well. Auto-connect keeps the connection up.
    /// </summary>
    internal sealed partial class NmeaServer
    {
        /// <summary>
        /// Minimum gap between two unforced GGA uploads to the caster: 10 s.
        /// </summary>
        private const int NtripGgaIntervalMs = 10000;
        /// <summary>
        /// Used as the socket ReceiveTimeout. A read that gets no data for 30 s throws, which ends
        /// the reader, and the link counts as closed.
        /// </summary>
        private const int NtripDataTimeoutMs = 30000;

        /// <summary>
        /// Guards the link, the GGA position and quality, the send time and the raw file stream.
        /// </summary>
        private readonly object m_NtripLock = new object();
        private TcpClient m_NtripLink;
        private bool m_NtripSendNmea;
        private DateTime m_NtripGgaSent;
        private string m_NtripGga;
        private double[] m_NtripPos;
        private int m_NtripQuality;
        private FileStream m_NtripRaw;
        private bool m_NtripHooked;
        private Thread m_NtripAuto;
        /// <summary>
        /// Volatile because the auto loop polls it from its own thread; clearing it ends the loop
        /// within about one 100 ms poll, or after a connect attempt that is already running.
        /// </summary>
        private volatile bool m_NtripAutoRun;

        /// <summary>Auto-connect: close this many seconds after the first RTK fix (0 off).</summary>
        internal ushort NtripStopOnFixSec;
        /// <summary>Auto-connect: connect anew this many seconds after the last connect or stop (0 off).</summary>
        internal ushort NtripReconnectSec;
        /// <summary>Auto-connect: connect anew after moving this many metres since then (0 off).</summary>
        internal ushort NtripReconnectMeters;
        /// <summary>Auto-connect: wait before the next try after a failure or a dropped link.</summary>
        internal int NtripRetryMs = 2000;

        /// <summary>
        /// Connects to the mountpoint (closing a connection that is open); reports opened or failed.
        /// </summary>
        internal bool NtripConnect(string host, ushort port, string mountpoint, string user, string password)
        {
            // Hooks before connecting, so GGA lines are kept even before the first link opens.
            NtripHook();
            // Closes any open link first. Its reader thread then finds it is no longer current and
            // does not report a second close.
            NtripClose();
            // Reads the source table first to confirm the mountpoint exists. A connect error gets
            // "host:port" as its text insert; other errors get none.
            List<NtripEntry> table = CNtripTable.FetchSourceTable(host, port, out uint error);
            if (table == null)
            {
                return NtripFail(error, error == ErrorTexts.NTRIP_CONNECT ? host + ":" + port : null);
            }
            // Mountpoint names are compared exactly, so case matters.
            NtripEntry stream = table.FirstOrDefault(e => e[CNtripSource.Fields.Mountpoint] == mountpoint);
            if (stream == null)
            {
                return NtripFail(ErrorTexts.NTRIP_NO_MOUNTPOINT, mountpoint);
            }
            CNtripTable.Answer answer = CNtripTable.Request(host, port, "/" + mountpoint, user, password, out TcpClient client);
            if (answer != CNtripTable.Answer.Stream)
            {
                client?.Close();
                // If the caster answers with a source table instead of the stream, the mountpoint
                // counts as missing. Other answers map through ErrorOf, and only a connect error
                // is reported with host:port.
                uint code = answer == CNtripTable.Answer.SourceTable ? ErrorTexts.NTRIP_NO_MOUNTPOINT : CNtripTable.ErrorOf(answer);
                return NtripFail(code, code == ErrorTexts.NTRIP_CONNECT ? host + ":" + port : mountpoint);
            }
            client.ReceiveTimeout = NtripDataTimeoutMs;
            lock (m_NtripLock)
            {
                m_NtripLink = client;
                m_NtripSendNmea = stream.SendNmea;
                // MinValue lets the first unforced upload pass the interval check.
                m_NtripGgaSent = DateTime.MinValue;
            }
            // Forced upload, so a caster that expects NMEA gets the latest GGA at once, if one has
            // arrived.
            NtripSendGga(true);
            Broadcast(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_NTRIP_OPENED, string.Empty);
            // The thread keeps this client and later compares it with m_NtripLink to tell whether
            // it is still the current link.
            new Thread(() => NtripRead(client)) { IsBackground = true, Name = "NTRIP" }.Start();
            return true;
        }

        internal void NtripStartAuto(string host, ushort port, string mountpoint, string user, string password)
        {
            NtripHook();
            // Stops and joins any previous loop first, so only one auto loop runs.
            NtripStopAuto();
            m_NtripAutoRun = true;
            m_NtripAuto = new Thread(() => NtripAutoLoop(host, port, mountpoint, user, password)) { IsBackground = true, Name = "NTRIP auto" };
            m_NtripAuto.Start();
        }

        /// <summary>Ends auto-connect and closes the connection.</summary>
        internal void NtripStop()
        {
            NtripStopAuto();
            NtripClose();
        }

        /// <summary>Writes the received RTCM to the file (created anew); null stops.</summary>
        internal void NtripSaveRaw(string path)
        {
            lock (m_NtripLock)
            {
                m_NtripRaw?.Dispose();
                m_NtripRaw = null;
                if (path != null)
                {
                    try
                    {
                        // Create truncates an existing file; FileShare.Read lets other readers
                        // open it while it is written. If opening fails, saving stays off without
                        // any report.
                        m_NtripRaw = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
                    }
                    catch (Exception)
                    {
                        m_NtripRaw = null;
                    }
                }
            }
        }

        /// <summary>Stops everything NTRIP; for the server's Dispose.</summary>
        internal void NtripShutdown()
        {
            NtripStop();
            NtripSaveRaw(null);
        }

        private void NtripHook()
        {
            lock (m_NtripLock)
            {
                if (!m_NtripHooked)
                {
                    LineReceived += NtripLine;
                    m_NtripHooked = true;
                }
            }
        }

        private bool NtripFail(uint code, string insert)
        {
            Broadcast(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_NTRIP_FAILED, ErrorTexts.Get(code, insert));
            return false;
        }

        /// <summary>
        /// The link is taken and cleared under the lock and closed outside it. CLOSED is broadcast
        /// only when there was a link, so repeated calls report once.
        /// </summary>
        private void NtripClose()
        {
            TcpClient client;
            lock (m_NtripLock)
            {
                client = m_NtripLink;
                m_NtripLink = null;
            }
            if (client != null)
            {
                client.Close();
                Broadcast(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_NTRIP_CLOSED, string.Empty);
            }
        }

        private void NtripStopAuto()
        {
            m_NtripAutoRun = false;
            Thread auto = m_NtripAuto;
            m_NtripAuto = null;
            // Never joins its own thread; from inside the auto loop a join would wait for itself
            // forever.
            if (auto != null && auto != Thread.CurrentThread)
            {
                auto.Join();
            }
        }

        private void NtripRead(TcpClient client)
        {
            Rtcm3Parser parser = new Rtcm3Parser();
            byte[] buffer = new byte[4096];
            try
            {
                NetworkStream stream = client.GetStream();
                int count;
                // Reads until the caster closes the stream (0 bytes) or an exception ends it.
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // Copied because the buffer is reused for the next read while the data is
                    // handed on.
                    byte[] data = new byte[count];
                    Array.Copy(buffer, data, count);
                    NtripData(data, parser);
                }
            }
            catch (Exception)
            {
                // closed by us, dropped by the caster or no data in time
            }
            bool current;
            lock (m_NtripLock)
            {
                // Only the current link is cleared and reported closed; when NtripClose or a new
                // connect replaced it, that code has already done so.
                current = m_NtripLink == client;
                if (current)
                {
                    m_NtripLink = null;
                }
            }
            client.Close();
            if (current)
            {
                Broadcast(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_NTRIP_CLOSED, string.Empty);
            }
        }

        private void NtripData(byte[] data, Rtcm3Parser parser)
        {
            // Forwarding comes first, before the file and the clients, so the target receives the
            // corrections with the least delay.
            ForwardRtcmData(data);
            lock (m_NtripLock)
            {
                if (m_NtripRaw != null)
                {
                    m_NtripRaw.Write(data, 0, data.Length);
                    // Flushed after each chunk so the file holds everything received so far.
                    m_NtripRaw.Flush();
                }
            }
            Broadcast(EIpcGroups.RTCM, IpcGrpRTCM.SUB_RTCM_RAW_DATA, Convert.ToBase64String(data));
            List<byte[]> messages = new List<byte[]>();
            // One parser lives for each connection and keeps a partial frame until the next chunk.
            List<ushort> ids = parser.Add(data, messages);
            if (ids.Count > 0)
            {
                // first the number of transformation messages (1021-1027), then every message number
                int trans = ids.Count(id => id >= 1021 && id <= 1027);
                Broadcast(EIpcGroups.RTCM, IpcGrpRTCM.SUB_RTCM_MSG_LIST, trans + "," + string.Join(",", ids));
            }
            // RtcmMessage gets each message body, without header or CRC.
            messages.ForEach(RtcmMessage);
        }

        /// <summary>Keeps the latest GGA (position and quality) and sends it to a stream that wants NMEA.</summary>
        private void NtripLine(string line)
        {
            // Accepts any two-letter talker, "$GPGGA" or "$GNGGA" for example, by comparing the
            // three characters after it.
            if (line.Length < 7 || line[0] != '$' || string.CompareOrdinal(line, 3, "GGA", 0, 3) != 0)
            {
                return;
            }
            string[] f = line.Split(',');
            if (f.Length < 7)
            {
                return;
            }
            // A quality field that does not parse leaves 0.
            int.TryParse(f[6], NumberStyles.None, CultureInfo.InvariantCulture, out int quality);
            double[] pos = null;
            if (double.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)
                && double.TryParse(f[4], NumberStyles.Float, CultureInfo.InvariantCulture, out double lon))
            {
                // Converts ddmm.mmmm to degrees: 4807.038 becomes 48 + 7.038 / 60 = 48.1173.
                lat = Math.Floor(lat / 100) + (lat % 100) / 60;
                lon = Math.Floor(lon / 100) + (lon % 100) / 60;
                pos = new[] { f[3] == "S" ? -lat : lat, f[5] == "W" ? -lon : lon };
            }
            lock (m_NtripLock)
            {
                m_NtripGga = line;
                m_NtripQuality = quality;
                // A GGA with empty latitude or longitude keeps the previous position but still
                // updates the line and the quality.
                if (pos != null)
                {
                    m_NtripPos = pos;
                }
            }
            NtripSendGga(false);
        }

        private void NtripSendGga(bool now)
        {
            lock (m_NtripLock)
            {
                if (m_NtripLink == null || !m_NtripSendNmea || m_NtripGga == null
                    || (!now && (DateTime.UtcNow - m_NtripGgaSent).TotalMilliseconds < NtripGgaIntervalMs))
                {
                    return;
                }
                try
                {
                    byte[] gga = Encoding.ASCII.GetBytes(m_NtripGga + "\r\n");
                    // Written under the lock, so uploads never interleave. A failed write leaves
                    // m_NtripGgaSent unchanged.
                    m_NtripLink.GetStream().Write(gga, 0, gga.Length);
                    m_NtripGgaSent = DateTime.UtcNow;
                }
                catch (Exception)
                {
                    // the reader sees the broken link
                }
            }
        }

        private void NtripAutoLoop(string host, ushort port, string mountpoint, string user, string password)
        {
            // since is the time of the last connect attempt or fix stop, nextTry the earliest
            // retry after a failure, and fixSince the time RTK fixed was first seen on the current
            // link.
            DateTime since = DateTime.MinValue, nextTry = DateTime.MinValue, fixSince = DateTime.MinValue;
            double[] at = null;
            bool stopped = false;
            while (m_NtripAutoRun)
            {
                DateTime now = DateTime.UtcNow;
                bool open;
                double[] pos;
                int quality;
                lock (m_NtripLock)
                {
                    open = m_NtripLink != null;
                    pos = m_NtripPos;
                    quality = m_NtripQuality;
                }
                // The distance reference is set to the first known position and is later reset at
                // each connect attempt or fix stop.
                at = at ?? pos;
                if (!open)
                {
                    fixSince = DateTime.MinValue;
                }
                else if (quality == (int)GPSQualities.RTKFixed && fixSince == DateTime.MinValue)
                {
                    fixSince = now;
                }
                // Stop on fix: for example, with 30 the link closes 30 s after RTK fixed first
                // appears.
                if (open && NtripStopOnFixSec > 0 && fixSince != DateTime.MinValue
                    && (now - fixSince).TotalSeconds >= NtripStopOnFixSec)
                {
                    NtripClose();
                    // stopped keeps the reconnect-on-drop rule from reopening at once; only the
                    // time or distance rules reconnect after a fix stop.
                    stopped = true;
                    since = now;
                    at = pos;
                    continue;
                }
                bool due = !open && !stopped && now >= nextTry;
                // This also holds while the link is open. With 600 the link is reopened every 10
                // minutes, and NtripConnect closes the old link first.
                due |= NtripReconnectSec > 0 && since != DateTime.MinValue && (now - since).TotalSeconds >= NtripReconnectSec;
                due |= NtripReconnectMeters > 0 && at != null && pos != null && Distance(at, pos) >= NtripReconnectMeters;
                if (due)
                {
                    stopped = false;
                    fixSince = DateTime.MinValue;
                    if (!NtripConnect(host, port, mountpoint, user, password))
                    {
                        // Only a failure sets a retry delay. since and the distance reference move
                        // forward on every attempt, so the time and distance rules count from the
                        // latest attempt.
                        nextTry = DateTime.UtcNow.AddMilliseconds(NtripRetryMs);
                    }
                    since = DateTime.UtcNow;
                    at = pos;
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>Metres between two positions (lat, lon in degrees), near enough for a few km.</summary>
        private static double Distance(double[] a, double[] b)
        {
            // Flat-earth approximation: 0.001° of latitude gives 6371000 × 0.001 × π/180 ≈ 111.2
            // m. Longitude is scaled by the cosine of the mean latitude.
            const double R = 6371000.0, Rad = Math.PI / 180;
            double dLat = (b[0] - a[0]) * Rad;
            double dLon = (b[1] - a[1]) * Rad * Math.Cos((a[0] + b[0]) / 2 * Rad);
            return R * Math.Sqrt(dLat * dLat + dLon * dLon);
        }
    }

    /// <summary>
    /// Finds the RTCM 3 frames in a byte stream: preamble 0xD3, 6 reserved bits 0, 10-bit length,
    /// the message (its number in the first 12 bits), CRC-24Q over all before it.
    /// </summary>
    internal sealed class Rtcm3Parser
    {
        /// <summary>
        /// Keeps received bytes across Add calls until they form a frame or are passed over as
        /// noise.
        /// </summary>
        private readonly List<byte> m_Buffer = new List<byte>();

        /// <summary>Adds data; returns the message numbers of the frames it completes (their messages go to messages, if given).</summary>
        internal List<ushort> Add(byte[] data, List<byte[]> messages = null)
        {
            m_Buffer.AddRange(data);
            List<ushort> ids = new List<ushort>();
            int pos = 0;
            while (true)
            {
                while (pos < m_Buffer.Count && m_Buffer[pos] != 0xD3)
                {
                    pos++;
                }
                // 6 bytes is the smallest frame: 3 header bytes plus 3 CRC bytes with no message.
                if (m_Buffer.Count - pos < 6)
                {
                    break;
                }
                // The length is the low 2 bits of byte 1 followed by byte 2; 0x00 then 0x13 gives
                // 19.
                int length = ((m_Buffer[pos + 1] & 0x03) << 8) | m_Buffer[pos + 2];
                // A 0xD3 whose reserved bits are not zero is not a frame start; the search moves
                // on by one byte.
                if ((m_Buffer[pos + 1] & 0xFC) != 0)
                {
                    pos++;
                    continue;
                }
                // Incomplete frame: the loop stops, and the bytes from pos on stay for the next
                // call.
                if (m_Buffer.Count - pos < length + 6)
                {
                    break;
                }
                int end = pos + 3 + length;
                uint crc = ((uint)m_Buffer[end] << 16) | ((uint)m_Buffer[end + 1] << 8) | m_Buffer[end + 2];
                // On a CRC mismatch the 0xD3 is treated as a false preamble and the search moves
                // on one byte.
                if (Crc24Q(m_Buffer, pos, length + 3) != crc)
                {
                    pos++;
                    continue;
                }
                // A valid frame shorter than 2 bytes has no message number; it is consumed without
                // being reported.
                if (length >= 2)
                {
                    // The number is the first 12 bits: 0x3E then 0xD0 give 0x3ED = 1005.
                    ids.Add((ushort)((m_Buffer[pos + 3] << 4) | (m_Buffer[pos + 4] >> 4)));
                    messages?.Add(m_Buffer.GetRange(pos + 3, length).ToArray());
                }
                pos = end + 3;
            }
            // Drops the consumed frames and any noise before pos. When no preamble was found, pos
            // equals the count and the whole buffer is cleared.
            m_Buffer.RemoveRange(0, pos);
            return ids;
        }

        /// <summary>
        /// Bitwise CRC, most significant bit first, in a 24-bit register. Each byte enters at bits
        /// 16 to 23. A bit shifted out into bit 24 triggers the XOR, and because the constant has
        /// bit 24 set, the XOR also clears that bit.
        /// </summary>
        internal static uint Crc24Q(IList<byte> data, int offset, int count)
        {
            uint crc = 0;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= (uint)data[i] << 16;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc <<= 1;
                    if ((crc & 0x1000000) != 0)
                    {
                        crc ^= 0x1864CFB;
                    }
                }
            }
            // Keeps only the 24 CRC bits for comparison with the 3 trailing frame bytes.
            return crc & 0xFFFFFF;
        }
    }
}
