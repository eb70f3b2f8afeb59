using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CoreNET;

namespace valrarix
{
    /// <summary>
    /// The reader server behind CIpcNMEAServer* / CNMEAServer*: it reads one input at a time (serial
    /// port, TCP connection or log file), splits it into lines, parses the sentences and sends every
    /// event to each connected client as one text line "group;sub;payload". The other parts of the
    /// server (commands, NTRIP, transformation) are partial files beside this one.
    /// </summary>
    internal sealed partial class NmeaServer : NativeData, IDisposable
    {
        #region Clients
        private readonly object m_ClientLock = new object();
        private readonly List<StreamWriter> m_Clients = new List<StreamWriter>();
        private TcpListener m_Listener;
        private Thread m_AcceptThread;

        /// <summary>Listens for clients on 127.0.0.1:port; false when it listens already or the port is taken.</summary>
        internal bool StartServer(ushort port)
        {
            if (m_Listener != null)
            {
                return false;
            }
            try
            {
                TcpListener listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                m_Listener = listener;
                m_AcceptThread = new Thread(() => AcceptClients(listener)) { IsBackground = true, Name = "NmeaServer accept" };
                m_AcceptThread.Start();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>Closes the listener, every client and the input.</summary>
        internal void StopServer()
        {
            StopReader();
            SaveDataLog(null, false);
            TcpListener listener = m_Listener;
            m_Listener = null;
            if (listener != null)
            {
                listener.Stop();
                m_AcceptThread.Join();
            }
            lock (m_ClientLock)
            {
                foreach (StreamWriter client in m_Clients)
                {
                    client.Dispose();
                }
                m_Clients.Clear();
            }
        }

        private void AcceptClients(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (Exception e) when (e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                client.NoDelay = true;
                StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                lock (m_ClientLock)
                {
                    // The first line tells the client that it is registered and gets every event from now on.
                    try
                    {
                        writer.WriteLine("0;0;");
                        m_Clients.Add(writer);
                    }
                    catch (IOException)
                    {
                        // the client left at once
                        writer.Dispose();
                    }
                }
            }
        }

        /// <summary>Sends one event to every connected client; a client that cannot be written to is dropped.</summary>
        internal void Broadcast(EIpcGroups group, uint sub, string payload)
        {
            string line = (uint)group + ";" + sub + ";" + (payload ?? string.Empty).Replace('\r', ' ').Replace('\n', ' ');
            lock (m_ClientLock)
            {
                for (int i = m_Clients.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        m_Clients[i].WriteLine(line);
                    }
                    catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                    {
                        m_Clients[i].Dispose();
                        m_Clients.RemoveAt(i);
                    }
                }
            }
        }
        #endregion

        #region Input
        /// <summary>The open input: its stream (or file), its device and the thread that reads it.</summary>
        private sealed class Input
        {
            internal EDeviceSources Device;
            internal Stream Stream;
            internal IDisposable Owner;
            internal Thread Thread;
            internal volatile bool Stopping;
        }

        private readonly object m_InputLock = new object();
        private Input m_Input;
        /// <summary>The input read last, kept after it closed so that StopReader can wait for its thread.</summary>
        private Input m_Reader;
        private volatile bool m_Paused;
        private readonly List<byte> m_Line = new List<byte>();
        private DateTime m_LastData;
        private readonly Dictionary<uint, DateTime> m_LastSeen = new Dictionary<uint, DateTime>();
        private Timer m_Watchdog;
        private GsvCycleCollector m_GsvCycle = new GsvCycleCollector();
        private readonly List<ushort> m_UsedPrns = new List<ushort>();
        private bool m_LastWasGsa;

        /// <summary>Seconds of silence after which DATA_MISSING (or NMEA_MISSING for one sentence type) is sent.</summary>
        internal int MissingSeconds = 5;
        internal bool ParseNmeaAscii = true;
        /// <summary>Binary protocols parsed: bit 0 Ashtech, 1 NovAtel, 2 MAVLink, 3 u-blox (none is parsed).</summary>
        internal byte ParseBinary;
        /// <summary>True: the RAW group gets complete lines (SUB_RAW_FORMATTED); false: the bytes as read.</summary>
        internal bool FormatRawData;

        internal event Action<EDeviceSources> InputOpened;
        internal event Action<EDeviceSources> InputClosed;
        /// <summary>Every complete text line from the input, raised on the reader thread after it is parsed and sent, so a PTL follows its GGA.</summary>
        internal event Action<string> LineReceived;

        internal EDeviceSources InputSource
        {
            get { Input input = m_Input; return input == null ? EDeviceSources.Offline : input.Device; }
        }

        internal bool StartSerialReader(SerialModeData mode)
        {
            SerialPort port = null;
            try
            {
                // the constructor refuses an empty port name or an invalid setting
                port = new SerialPort(mode.PortName, (int)mode.BaudRate, ToParity(mode.Parity), mode.DataBits, ToStopBits(mode.StopBits))
                {
                    Handshake = ToHandshake(mode.FlowControl)
                };
                port.Open();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is InvalidOperationException)
            {
                port?.Dispose();
                return false;
            }
            Open(new Input { Device = EDeviceSources.Port, Stream = port.BaseStream, Owner = port }, false, 0);
            Broadcast(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_DEV_BAUDRATES, mode.BaudRate + "," + mode.BaudRate);
            return true;
        }

        internal bool StartTcpIpReader(TcpIpModeData mode)
        {
            string host = string.IsNullOrEmpty(mode.HostName) ? mode.IpAddress : mode.HostName;
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }
            TcpClient client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(host, mode.PortNr).Wait((int)(mode.ConnectTimeout == 0 ? 2000 : mode.ConnectTimeout)))
                {
                    client.Dispose();
                    return false;
                }
            }
            catch (AggregateException)
            {
                client.Dispose();
                return false;
            }
            Open(new Input { Device = EDeviceSources.TcpIp, Stream = client.GetStream(), Owner = client }, false, 0);
            return true;
        }

        /// <summary>Replays a log file; replay starts it again at its end, readCount is the pace in lines per second (0: no pause).</summary>
        internal bool StartFileReader(string path, bool replay, uint readCount)
        {
            FileStream file;
            try
            {
                file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return false;
            }
            Open(new Input { Device = EDeviceSources.File, Stream = file, Owner = file }, replay, readCount);
            return true;
        }

        private void Open(Input input, bool replay, uint readCount)
        {
            StopReader();
            if (input.Device == EDeviceSources.File)
            {
                input.Thread = new Thread(() => ReadFile(input, replay, readCount));
            }
            else
            {
                input.Thread = new Thread(() => ReadStream(input));
            }
            input.Thread.IsBackground = true;
            input.Thread.Name = "NmeaServer input";
            lock (m_InputLock)
            {
                m_Input = input;
                m_Reader = input;
                m_Paused = false;
                m_Line.Clear();
                m_LastSeen.Clear();
                m_UsedPrns.Clear();
                m_GsvCycle = new GsvCycleCollector();
                m_LastData = DateTime.UtcNow;
            }
            Broadcast(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_OPENED, ((uint)input.Device).ToString());
            InputOpened?.Invoke(input.Device);
            m_Watchdog = new Timer(_ => CheckMissing(), null, 1000, 1000);
            input.Thread.Start();
        }

        /// <summary>Closes the input; INPUT_CLOSED is sent before this returns.</summary>
        internal void StopReader()
        {
            Input input = m_Reader;
            if (input == null)
            {
                return;
            }
            input.Stopping = true;
            input.Owner.Dispose();
            // a thread not started yet ends at once when it starts
            if (Thread.CurrentThread != input.Thread && (input.Thread.ThreadState & ThreadState.Unstarted) == 0)
            {
                input.Thread.Join();
            }
        }

        internal void PauseReader(bool pause)
        {
            m_Paused = pause;
            m_LastData = DateTime.UtcNow;
        }

        internal bool WriteToInput(byte[] data)
        {
            Input input = m_Input;
            if (input == null || input.Device == EDeviceSources.File || data == null)
            {
                return false;
            }
            try
            {
                lock (input)
                {
                    input.Stream.Write(data, 0, data.Length);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                return false;
            }
            Broadcast(EIpcGroups.RAW, IpcGrpRAW.SUB_RAW_SEND_ECHO, (uint)input.Device + "," + Convert.ToBase64String(data));
            return true;
        }

        private void ReadStream(Input input)
        {
            byte[] buffer = new byte[4096];
            try
            {
                while (!input.Stopping)
                {
                    int count = input.Stream.Read(buffer, 0, buffer.Length);
                    if (count <= 0)
                    {
                        break;
                    }
                    if (!m_Paused)
                    {
                        Deliver(input, buffer, count);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // the input was closed
            }
            Close(input);
        }

        private void ReadFile(Input input, bool replay, uint readCount)
        {
            Stream file = input.Stream;
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            long lines = 0;
            try
            {
                while (!input.Stopping)
                {
                    byte[] line = ReadFileLine(file);
                    if (line == null)
                    {
                        // the end of the file: start again, unless the file holds no line at all
                        if (!replay || file.Length == 0)
                        {
                            break;
                        }
                        file.Position = 0;
                        // the end of the file ends the GSV run of its last epoch
                        SendGsvCycle(m_GsvCycle.End());
                        continue;
                    }
                    while (m_Paused && !input.Stopping)
                    {
                        Thread.Sleep(20);
                        clock.Restart();
                        lines = 0;
                    }
                    if (readCount > 0)
                    {
                        long due = lines * 1000 / readCount;
                        while (!input.Stopping && clock.ElapsedMilliseconds < due)
                        {
                            Thread.Sleep((int)Math.Min(50, due - clock.ElapsedMilliseconds));
                        }
                    }
                    if (input.Stopping)
                    {
                        break;
                    }
                    Deliver(input, line, line.Length);
                    lines++;
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // the file was closed
            }
            Close(input);
        }

        /// <summary>One line of the file with its line end, or null at the end of the file.</summary>
        private static byte[] ReadFileLine(Stream file)
        {
            List<byte> line = new List<byte>();
            int b;
            while ((b = file.ReadByte()) >= 0)
            {
                line.Add((byte)b);
                if (b == '\n')
                {
                    break;
                }
            }
            return line.Count == 0 ? null : line.ToArray();
        }

        private void Close(Input input)
        {
            input.Owner.Dispose();
            // the end of the input ends the GSV run of its last epoch (unless another input took over)
            if (m_Reader == input)
            {
                SendGsvCycle(m_GsvCycle.End());
            }
            lock (m_InputLock)
            {
                if (m_Input == input)
                {
                    m_Input = null;
                }
            }
            if (m_Input == null && m_Watchdog != null)
            {
                m_Watchdog.Dispose();
                m_Watchdog = null;
            }
            Broadcast(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED, ((uint)input.Device).ToString());
            InputClosed?.Invoke(input.Device);
        }

        /// <summary>Hands on what the input delivered: raw data, the log file, then line by line.</summary>
        private void Deliver(Input input, byte[] data, int count)
        {
            m_LastData = DateTime.UtcNow;
            WriteLog(data, count);
            if (!FormatRawData)
            {
                Broadcast(EIpcGroups.RAW, (uint)input.Device, (uint)input.Device + "," + Convert.ToBase64String(data, 0, count));
            }
            for (int i = 0; i < count; i++)
            {
                if (data[i] == '\n')
                {
                    if (m_Line.Count > 0 && m_Line[m_Line.Count - 1] == '\r')
                    {
                        m_Line.RemoveAt(m_Line.Count - 1);
                    }
                    byte[] line = m_Line.ToArray();
                    m_Line.Clear();
                    if (line.Length > 0)
                    {
                        OnLine(input, line);
                    }
                }
                else
                {
                    m_Line.Add(data[i]);
                }
            }
        }

        private void OnLine(Input input, byte[] line)
        {
            bool binary = false;
            foreach (byte b in line)
            {
                binary |= (b < 0x20 && b != '\t') || b > 0x7E;
            }
            string text = binary ? BitConverter.ToString(line).Replace('-', ' ') : Encoding.ASCII.GetString(line);
            if (FormatRawData)
            {
                Broadcast(EIpcGroups.RAW, IpcGrpRAW.SUB_RAW_FORMATTED, (uint)input.Device + "," + (binary ? "1" : "0") + "," + text);
            }
            if (binary)
            {
                return;
            }
            WriteLogLine(text);
            if (ParseNmeaAscii)
            {
                ParseLine(text);
            }
            LineReceived?.Invoke(text);
        }
        #endregion

        #region Sentences
        /// <summary>Sends a sentence to the NMEA group under the bit of its type; a sentence that does not parse goes as SUB_NMEA_NMEA.</summary>
        private unsafe void ParseLine(string text)
        {
            if (text[0] != '$' && text[0] != '#')
            {
                return;
            }
            string type = SentenceType(text);
            CNMEAString* parsed = CNMEAString.Create(text);
            bool valid = NativeNmeaStringBase.CNMEAString_IsValid(parsed);
            ushort[] usedPrns = CGSAString.UsedPrns((CGSAString*)parsed);
            Heap.Delete(parsed);
            if (!valid)
            {
                Broadcast(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_NMEA, text);
                return;
            }
            // the GSV cycle of the epoch goes out when its run ends, before the sentence that ended it
            SendGsvCycle(type == "GSV" ? m_GsvCycle.Add(text) : m_GsvCycle.End());
            Broadcast(EIpcGroups.NMEA, SubOfType(type), text);
            if (Enum.TryParse("NT_" + type, out NMEAEnums.Types bit))
            {
                lock (m_LastSeen)
                {
                    m_LastSeen[(uint)bit] = DateTime.UtcNow;
                }
            }
            if (type == "GSA")
            {
                // the GSA sentences of one epoch (one per system) together give the PRNs in use
                if (!m_LastWasGsa)
                {
                    m_UsedPrns.Clear();
                }
                m_UsedPrns.AddRange(usedPrns);
            }
            m_LastWasGsa = type == "GSA";
        }

        /// <summary>Sends a complete GSV cycle (null: none) with the PRNs in use of the last GSA sentences.</summary>
        private void SendGsvCycle(string[] cycle)
        {
            if (cycle != null)
            {
                Broadcast(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_GSV_CYCLE, string.Join("|", cycle) + "|" + string.Join(",", m_UsedPrns));
            }
        }

        /// <summary>"GGA" for "$GPGGA,...", "PTL" for the proprietary "$PTL...", "NOV" for a NovAtel "#...A" log.</summary>
        internal static string SentenceType(string text)
        {
            if (text[0] == '#')
            {
                return "NOV";
            }
            int end = text.IndexOf(',');
            string address = end < 0 ? text.Substring(1) : text.Substring(1, end - 1);
            if (address.StartsWith("PTL"))
            {
                return "PTL";
            }
            return address.Length == 5 ? address.Substring(2) : address;
        }

        private static uint SubOfType(string type)
        {
            switch (type)
            {
                case "GGA": return IpcGrpNMEA.SUB_NMEA_GGA;
                case "GLL": return IpcGrpNMEA.SUB_NMEA_GLL;
                case "GSA": return IpcGrpNMEA.SUB_NMEA_GSA;
                case "GSV": return IpcGrpNMEA.SUB_NMEA_GSV;
                case "GST": return IpcGrpNMEA.SUB_NMEA_GST;
                case "ZDA": return IpcGrpNMEA.SUB_NMEA_ZDA;
                case "RMC": return IpcGrpNMEA.SUB_NMEA_RMC;
                case "HDT": return IpcGrpNMEA.SUB_NMEA_HDT;
                case "PTL": return IpcGrpNMEA.SUB_NMEA_PTL;
                case "NOV": return IpcGrpNMEA.SUB_NMEA_NOV;
                default: return IpcGrpNMEA.SUB_NMEA_NMEA;
            }
        }

        /// <summary>Once a second: DATA_MISSING when the input is silent, else NMEA_MISSING for the sentence types that stopped.</summary>
        private void CheckMissing()
        {
            if (m_Input == null || m_Paused)
            {
                return;
            }
            DateTime now = DateTime.UtcNow;
            uint silent = (uint)(now - m_LastData).TotalSeconds;
            if (silent >= MissingSeconds)
            {
                Broadcast(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_DATA_MISSING, silent.ToString());
                return;
            }
            uint mask = 0, since = 0;
            lock (m_LastSeen)
            {
                foreach (KeyValuePair<uint, DateTime> seen in m_LastSeen)
                {
                    uint seconds = (uint)(now - seen.Value).TotalSeconds;
                    if (seconds >= MissingSeconds)
                    {
                        mask |= seen.Key;
                        since = Math.Max(since, seconds);
                    }
                }
            }
            if (mask != 0)
            {
                Broadcast(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_NMEA_MISSING, mask + "," + since);
            }
        }
        #endregion

        #region Data log
        private readonly object m_LogLock = new object();
        private FileStream m_Log;
        private bool m_LogTimestamp;

        /// <summary>Writes what the input delivers to path (each line after a time stamp if addTimestamp); null stops.</summary>
        internal uint SaveDataLog(string path, bool addTimestamp)
        {
            lock (m_LogLock)
            {
                m_Log?.Dispose();
                m_Log = null;
                if (path == null)
                {
                    return 0;
                }
                try
                {
                    m_Log = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.Read);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
                {
                    return ErrorTexts.INPUT_FILE;
                }
                m_LogTimestamp = addTimestamp;
                return 0;
            }
        }

        private void WriteLog(byte[] data, int count)
        {
            lock (m_LogLock)
            {
                if (m_Log != null && !m_LogTimestamp)
                {
                    m_Log.Write(data, 0, count);
                    m_Log.Flush();
                }
            }
        }

        private void WriteLogLine(string text)
        {
            lock (m_LogLock)
            {
                if (m_Log != null && m_LogTimestamp)
                {
                    byte[] line = Encoding.ASCII.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + "\r\n");
                    m_Log.Write(line, 0, line.Length);
                    m_Log.Flush();
                }
            }
        }
        #endregion

        #region Serial settings
        private static Parity ToParity(CDeviceMode.Parities parity)
        {
            switch (parity)
            {
                case CDeviceMode.Parities.Odd: return Parity.Odd;
                case CDeviceMode.Parities.Even: return Parity.Even;
                case CDeviceMode.Parities.Mark: return Parity.Mark;
                case CDeviceMode.Parities.Space: return Parity.Space;
                default: return Parity.None;
            }
        }

        private static StopBits ToStopBits(CDeviceMode.StopBits stopBits)
        {
            // the native values are those of the Win32 DCB: 0 one stop bit, 1 one and a half, 2 two
            switch (stopBits)
            {
                case CDeviceMode.StopBits.OnePointFive: return StopBits.OnePointFive;
                case CDeviceMode.StopBits.Two: return StopBits.Two;
                default: return StopBits.One;
            }
        }

        private static Handshake ToHandshake(CDeviceMode.FlowCtrls flow)
        {
            switch (flow)
            {
                case CDeviceMode.FlowCtrls.Hardware: return Handshake.RequestToSend;
                case CDeviceMode.FlowCtrls.Software: return Handshake.XOnXOff;
                case CDeviceMode.FlowCtrls.Both: return Handshake.RequestToSendXOnXOff;
                default: return Handshake.None;
            }
        }
        #endregion

        public void Dispose()
        {
            NtripShutdown();
            ForwardShutdown();
            StopServer();
        }
    }
}
