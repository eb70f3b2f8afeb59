/*
 * Holds the host, address, port and connect timeout of a TCP connection to a receiver for native
 * callers, and converts them to and from a four-field text line. On each call, the CTcpIpMode
 * functions fetch the TcpIpModeData behind the pointer and read or set its fields directly.
 * deserializeDefault puts back the same values a new instance starts with: empty host and address,
 * port 0 and a 2000 ms timeout.
 */
using System;
using System.Globalization;

namespace valrarix
{
    /// <summary>The settings of a TCP connection to a receiver (the state behind CTcpIpMode*).</summary>
    internal sealed class TcpIpModeData : NativeData
    {
        internal string HostName = string.Empty;
        internal string IpAddress = string.Empty;
        internal ushort PortNr;
        /// <summary>
        /// In milliseconds, as the serialized form describes it; 2000 is also what
        /// deserializeDefault restores.
        /// </summary>
        internal uint ConnectTimeout = 2000;

        /// <summary>"hostName;ipAddress;port;connectTimeoutMs", e.g. "receiver.local;;5017;2000".</summary>
        internal string Serialize()
        {
            return string.Join(";", HostName, IpAddress, PortNr, ConnectTimeout);
        }

        internal bool Deserialize(string text)
        {
            string[] parts = text.Split(';');
            // Both numbers are parsed before any field changes, so a failed read leaves everything
            // as it was. A port above 65535, such as 70000, fails the ushort parse. Host and
            // address are stored as given and may both be empty, as in
            // 'receiver.local;;5017;2000'.
            if (parts.Length != 4
                || !ushort.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out ushort port)
                || !uint.TryParse(parts[3], NumberStyles.None, CultureInfo.InvariantCulture, out uint timeout))
            {
                return false;
            }
            HostName = parts[0];
            IpAddress = parts[1];
            PortNr = port;
            ConnectTimeout = timeout;
            return true;
        }
    }

    internal unsafe partial struct CTcpIpMode
    {
        internal static CTcpIpMode* Create() { return Heap.New<CTcpIpMode>(new TcpIpModeData()); }
        internal static void Delete(CTcpIpMode* p) { Heap.Delete(p); }
        internal static TcpIpModeData Data(CTcpIpMode* p) { return Heap.Get<TcpIpModeData>(p); }

        /// <summary>The receiver's host is set, by name or by address.</summary>
        internal static bool isHostNameValid(CTcpIpMode* p)
        {
            TcpIpModeData d = Data(p);
            // Either field is enough. The port is not checked, so port 0 still passes.
            return d.HostName.Length > 0 || d.IpAddress.Length > 0;
        }
        internal static char* getHostName(CTcpIpMode* p) { TcpIpModeData d = Data(p); return d.Wide("host", d.HostName); }
        /// <summary>
        /// A null pointer clears the field instead of failing; setIpAddress does the same.
        /// </summary>
        internal static void setHostName(CTcpIpMode* p, char* value) { Data(p).HostName = value == null ? string.Empty : new string(value); }
        internal static char* getIpAddress(CTcpIpMode* p) { TcpIpModeData d = Data(p); return d.Wide("ip", d.IpAddress); }
        internal static void setIpAddress(CTcpIpMode* p, char* value) { Data(p).IpAddress = value == null ? string.Empty : new string(value); }
        internal static ushort getPortNr(CTcpIpMode* p) { return Data(p).PortNr; }
        internal static void setPortNr(CTcpIpMode* p, ushort value) { Data(p).PortNr = value; }
        internal static uint getConnectTimeout(CTcpIpMode* p) { return Data(p).ConnectTimeout; }
        internal static void setConnectTimeout(CTcpIpMode* p, uint value) { Data(p).ConnectTimeout = value; }
        internal static char* serialize(CTcpIpMode* p) { TcpIpModeData d = Data(p); return d.Wide("serialized", d.Serialize()); }
        internal static bool deserialize(CTcpIpMode* p, char* text) { return Data(p).Deserialize(new string(text)); }
        internal static void deserializeDefault(CTcpIpMode* p)
        {
            TcpIpModeData d = Data(p);
            d.HostName = string.Empty;
            d.IpAddress = string.Empty;
            d.PortNr = 0;
            d.ConnectTimeout = 2000;
        }
    }
}
