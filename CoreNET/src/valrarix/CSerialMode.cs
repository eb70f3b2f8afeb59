/*
 * Holds the settings of a serial port for native callers and converts them to and from a six-field
 * text line. On each call, the CSerialMode functions look up the SerialModeData behind the pointer
 * and read or write its fields directly. serialize and deserialize go through Serialize and
 * Deserialize, and isValidCSerialMode checks the fields afterwards. A new instance starts at COM1,
 * 9600 baud, 8 data bits, one stop bit, no parity and no flow control.
 */
using System;
using System.Globalization;

namespace valrarix
{
    /// <summary>The settings of a serial port (the state behind CSerialMode*).</summary>
    internal sealed class SerialModeData : NativeData
    {
        internal string PortName = "COM1";
        internal uint BaudRate = 9600;
        internal byte DataBits = 8;
        internal CDeviceMode.StopBits StopBits = CDeviceMode.StopBits.One;
        internal CDeviceMode.Parities Parity = CDeviceMode.Parities.None;
        internal CDeviceMode.FlowCtrls FlowControl = CDeviceMode.FlowCtrls.None;

        /// <summary>"port;baud;dataBits;stopBits;parity;flowControl", the enums as their native numbers, e.g. "COM3;115200;8;0;0;0".</summary>
        internal string Serialize()
        {
            // The enums are written as numbers, which is the form Deserialize parses and casts
            // back.
            return string.Join(";", PortName, BaudRate, DataBits, (int)StopBits, (int)Parity, (int)FlowControl);
        }

        /// <summary>Reads what Serialize wrote; false (and nothing changed) when the text has another form.</summary>
        internal bool Deserialize(string text)
        {
            string[] parts = text.Split(';');
            // Every field is parsed before any is assigned, so bad text leaves the settings
            // untouched. NumberStyles.None rejects signs, spaces and separators, so '+8' or '
            // 9600' fails, and the byte parse rejects data bits above 255. The port name in the
            // first field is taken as it is, even when empty.
            if (parts.Length != 6
                || !uint.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out uint baud)
                || !byte.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out byte dataBits)
                || !int.TryParse(parts[3], NumberStyles.None, CultureInfo.InvariantCulture, out int stopBits)
                || !int.TryParse(parts[4], NumberStyles.None, CultureInfo.InvariantCulture, out int parity)
                || !int.TryParse(parts[5], NumberStyles.None, CultureInfo.InvariantCulture, out int flow))
            {
                return false;
            }
            PortName = parts[0];
            BaudRate = baud;
            DataBits = dataBits;
            // The numbers are cast without checking that they name a defined member, so any
            // non-negative value is stored, and isValidCSerialMode does not check these three
            // fields either.
            StopBits = (CDeviceMode.StopBits)stopBits;
            Parity = (CDeviceMode.Parities)parity;
            FlowControl = (CDeviceMode.FlowCtrls)flow;
            return true;
        }
    }

    internal unsafe partial struct CSerialMode
    {
        internal static CSerialMode* Create() { return Heap.New<CSerialMode>(new SerialModeData()); }
        internal static void Delete(CSerialMode* p) { Heap.Delete(p); }
        internal static SerialModeData Data(CSerialMode* p) { return Heap.Get<SerialModeData>(p); }

        internal static char* serialize(CSerialMode* p) { SerialModeData d = Data(p); return d.Wide("serialized", d.Serialize()); }
        internal static bool deserialize(CSerialMode* p, char* text) { return Data(p).Deserialize(new string(text)); }
        internal static char* getPortName(CSerialMode* p) { SerialModeData d = Data(p); return d.Wide("port", d.PortName); }
        /// <summary>
        /// A null pointer becomes an empty name, which isValidCSerialMode then rejects.
        /// </summary>
        internal static void setPortName(CSerialMode* p, char* port) { Data(p).PortName = port == null ? string.Empty : new string(port); }
        internal static uint getBaudRateDeviceMode(CSerialMode* p) { return Data(p).BaudRate; }
        internal static void setBaudRateDeviceMode(CSerialMode* p, uint value) { Data(p).BaudRate = value; }
        /// <summary>
        /// Stored as a byte and cast to the DataBits enum only on the way out; the setter accepts
        /// any byte.
        /// </summary>
        internal static CDeviceMode.DataBits getDataBitsDeviceMode(CSerialMode* p) { return (CDeviceMode.DataBits)Data(p).DataBits; }
        internal static void setDataBitsDeviceMode(CSerialMode* p, byte value) { Data(p).DataBits = value; }
        internal static CDeviceMode.StopBits getStopBitsDeviceMode(CSerialMode* p) { return Data(p).StopBits; }
        internal static void setStopBitsDeviceMode(CSerialMode* p, CDeviceMode.StopBits value) { Data(p).StopBits = value; }
        internal static CDeviceMode.Parities getParityDeviceMode(CSerialMode* p) { return Data(p).Parity; }
        internal static void setParityDeviceMode(CSerialMode* p, CDeviceMode.Parities value) { Data(p).Parity = value; }
        internal static CDeviceMode.FlowCtrls getFlowControlDeviceMode(CSerialMode* p) { return Data(p).FlowControl; }
        internal static void setFlowControlDeviceMode(CSerialMode* p, CDeviceMode.FlowCtrls value) { Data(p).FlowControl = value; }

        /// <summary>A port name, a baud rate and 5 to 8 data bits.</summary>
        internal static bool isValidCSerialMode(CSerialMode* p)
        {
            SerialModeData d = Data(p);
            // Data bits must be 5 to 8 inclusive, so 4 or 9 fails, as does an empty port name or a
            // baud rate of zero. Stop bits, parity and flow control are not checked.
            return d.PortName.Length > 0 && d.BaudRate > 0 && d.DataBits >= 5 && d.DataBits <= 8;
        }
    }
}
