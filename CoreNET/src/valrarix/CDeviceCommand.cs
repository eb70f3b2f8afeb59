/*
 * Keeps receiver commands as managed DeviceCmd objects behind CDeviceCommand pointers and offers
 * the pointer-based functions that set, query and serialise them. A command's send text can hold
 * input fields. Callers walk these with ExtractNextFields, which remembers its place in FieldPos,
 * and fill them with ReplaceNextFields, which consumes the first remaining field and restarts the
 * walk. After a reply lands in Received, ReadBoardInfo pulls firmware and serial number out of it
 * with the command's own patterns. ToPayload and FromPayload carry a command as one
 * comma-separated line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace valrarix
{
    /// <summary>
    /// The managed state behind a CDeviceCommand*: one receiver command (send text, expected reply)
    /// and what the receiver answered.
    /// </summary>
    internal sealed class DeviceCmd : NativeData
    {
        internal uint Ident;
        internal string Title = string.Empty;
        internal string Send;
        internal string ExpBegin;
        internal string ExpEnd;
        internal string NotAck;
        internal uint Timeout;
        internal string FirmwarePattern;
        internal string SerialPattern;
        internal string Received = string.Empty;
        internal string Firmware = string.Empty;
        internal string SerialNo = string.Empty;
        internal int FieldPos;

        /// <summary>
        /// FieldPos is not carried over, so the copy walks its input fields from the first one.
        /// </summary>
        internal DeviceCmd Copy()
        {
            return new DeviceCmd
            {
                Ident = Ident, Title = Title, Send = Send, ExpBegin = ExpBegin, ExpEnd = ExpEnd, NotAck = NotAck,
                Timeout = Timeout, FirmwarePattern = FirmwarePattern, SerialPattern = SerialPattern,
                Received = Received, Firmware = Firmware, SerialNo = SerialNo,
            };
        }

        /// <summary>
        /// Takes firmware and serial number out of the reply: group 1 of the pattern, or the whole
        /// match when the pattern has no group.
        /// </summary>
        internal void ReadBoardInfo()
        {
            Firmware = Find(FirmwarePattern);
            SerialNo = Find(SerialPattern);
        }

        private string Find(string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return string.Empty;
            }
            // Example: the pattern FW:\s*(\S+) on the reply "FW: 1.20" gives "1.20"; without a
            // group the whole match "FW: 1.20" would be taken.
            Match m = Regex.Match(Received ?? string.Empty, pattern);
            if (!m.Success)
            {
                return string.Empty;
            }
            return (m.Groups.Count > 1 ? m.Groups[1].Value : m.Value).Trim();
        }
    }

    internal unsafe partial struct CDeviceCommand
    {
        /// <summary>
        /// A user-input field in the send text: {name} or {name|choice|choice...}.
        /// </summary>
        internal static readonly Regex FieldRegex = new Regex(@"\{([^{}|]*)((?:\|[^{}|]*)*)\}");

        /// <summary>
        /// Receive timeout in milliseconds of every command that sets none of its own.
        /// </summary>
        internal static uint DefaultTimeout = 3000;

        internal static CDeviceCommand* New(DeviceCmd cmd)
        {
            // A null argument still gets a fresh, empty DeviceCmd, so the new pointer has data
            // behind it.
            return Heap.New<CDeviceCommand>(cmd ?? new DeviceCmd());
        }

        internal static DeviceCmd Get(CDeviceCommand* p)
        {
            return Heap.Get<DeviceCmd>(p);
        }

        internal static void Delete(CDeviceCommand* p)
        {
            Heap.Delete(p);
        }

        internal static uint CreateStrEA(CDeviceCommand* p, sbyte* send, sbyte* expBegin, sbyte* expEnd, sbyte* notAck)
        {
            DeviceCmd cmd = Get(p);
            // The send text is required: null or an empty string is rejected with INVALID_ARG, and
            // the command stays unchanged.
            if (cmd == null || send == null || *send == 0)
            {
                return ErrorTexts.INVALID_ARG;
            }
            cmd.Send = new string(send);
            cmd.ExpBegin = Text(expBegin);
            cmd.ExpEnd = Text(expEnd);
            cmd.NotAck = Text(notAck);
            // A new send text invalidates the old reply, the board info taken from it and the
            // field walk.
            cmd.Received = cmd.Firmware = cmd.SerialNo = string.Empty;
            cmd.FieldPos = 0;
            return 0;
        }

        private static string Text(sbyte* text)
        {
            // Empty native text counts as none, so an empty expected begin or end is stored as
            // null.
            return (text == null || *text == 0) ? null : new string(text);
        }

        internal static bool IsValid(CDeviceCommand* p)
        {
            DeviceCmd cmd = Get(p);
            return cmd != null && !string.IsNullOrEmpty(cmd.Send);
        }

        internal static uint CmdIdent(CDeviceCommand* p)
        {
            DeviceCmd cmd = Get(p);
            return cmd == null ? 0 : cmd.Ident;
        }

        internal static void SetCmdIdent(CDeviceCommand* p, uint value)
        {
            DeviceCmd cmd = Get(p);
            if (cmd != null)
            {
                cmd.Ident = value;
            }
        }

        internal static sbyte* CmdTitle(CDeviceCommand* p)
        {
            DeviceCmd cmd = Get(p);
            return cmd == null ? null : cmd.Ansi("title", cmd.Title);
        }

        internal static void SetCmdTitle(CDeviceCommand* p, sbyte* title)
        {
            DeviceCmd cmd = Get(p);
            if (cmd != null)
            {
                cmd.Title = title == null ? string.Empty : new string(title);
            }
        }

        internal static sbyte* CmdDebugText(CDeviceCommand* p)
        {
            DeviceCmd cmd = Get(p);
            if (cmd == null)
            {
                return null;
            }
            // Uses ReceiveTimeout, so a command without its own timeout shows the current default.
            string text = $"[{cmd.Ident}] {cmd.Title}: send '{cmd.Send}', begin '{cmd.ExpBegin}', end '{cmd.ExpEnd}', " +
                $"nak '{cmd.NotAck}', timeout {ReceiveTimeout(p)} ms, received '{cmd.Received}'";
            return cmd.Ansi("debug", text);
        }

        internal static bool NeedUserInput(CDeviceCommand* p)
        {
            DeviceCmd cmd = Get(p);
            // True when the send text still holds at least one field, e.g. "BAUD
            // {rate|9600|115200}".
            return cmd != null && cmd.Send != null && FieldRegex.IsMatch(cmd.Send);
        }

        internal static uint ReceiveTimeout(CDeviceCommand* p)
        {
            DeviceCmd cmd = Get(p);
            // A timeout of 0 means the command has none of its own, so it falls back to
            // DefaultTimeout (3000 ms unless changed); an unknown pointer gets the default too.
            return (cmd == null || cmd.Timeout == 0) ? DefaultTimeout : cmd.Timeout;
        }

        internal static void SetReceiveTimeout(CDeviceCommand* p, uint value)
        {
            DeviceCmd cmd = Get(p);
            if (cmd != null)
            {
                cmd.Timeout = value;
            }
        }

        internal static sbyte* ReceivedData(CDeviceCommand* p)
        {
            DeviceCmd cmd = Get(p);
            return cmd == null ? null : cmd.Ansi("received", cmd.Received);
        }

        internal static sbyte* Firmware(CDeviceCommand* p)
        {
            DeviceCmd cmd = Get(p);
            return cmd == null ? null : cmd.Ansi("firmware", cmd.Firmware);
        }

        internal static sbyte* SerialNo(CDeviceCommand* p)
        {
            DeviceCmd cmd = Get(p);
            return cmd == null ? null : cmd.Ansi("serial", cmd.SerialNo);
        }

        internal static sbyte* CmdSendData(CDeviceCommand* p)
        {
            DeviceCmd cmd = Get(p);
            return cmd == null ? null : cmd.Ansi("send", cmd.Send);
        }

        /// <summary>
        /// The next input field after the last one extracted; false (and back to the first field)
        /// when there is none left.
        /// </summary>
        internal static bool ExtractNextFields(CDeviceCommand* p, out string name, out List<string> values)
        {
            name = null;
            values = new List<string>();
            DeviceCmd cmd = Get(p);
            if (cmd == null || cmd.Send == null)
            {
                return false;
            }
            // A position at or past the end means no field is left; this also keeps Regex.Match
            // from being given a start beyond the text.
            Match m = cmd.FieldPos < cmd.Send.Length ? FieldRegex.Match(cmd.Send, cmd.FieldPos) : Match.Empty;
            if (!m.Success)
            {
                cmd.FieldPos = 0;
                return false;
            }
            // For "BAUD {rate|9600|115200}", group 1 is "rate" and group 2 is "|9600|115200",
            // which splits into the choices 9600 and 115200. A field without '|' gives no choices.
            name = m.Groups[1].Value.Trim();
            foreach (string choice in m.Groups[2].Value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                values.Add(choice.Trim());
            }
            // The next call searches right after this field; FieldPos is a character index into
            // the current send text.
            cmd.FieldPos = m.Index + m.Length;
            return true;
        }

        /// <summary>
        /// Puts the value in place of the first input field still in the send text.
        /// </summary>
        internal static void ReplaceNextFields(CDeviceCommand* p, string value)
        {
            DeviceCmd cmd = Get(p);
            if (cmd == null || cmd.Send == null)
            {
                return;
            }
            Match m = FieldRegex.Match(cmd.Send);
            if (m.Success)
            {
                // Filling shifts the later text, so FieldPos goes back to 0. Because the filled
                // field is gone, a fresh walk starts with the field that followed it. A null value
                // removes the field.
                cmd.Send = cmd.Send.Substring(0, m.Index) + (value ?? string.Empty) + cmd.Send.Substring(m.Index + m.Length);
                cmd.FieldPos = 0;
            }
        }

        /// <summary>
        /// One command as a single text line for the clients: ident, timeout, then title, send
        /// text, expected begin, end, not-acknowledged text, received data, firmware and serial
        /// number, each Base64 of UTF-8 (empty for none), separated by commas.
        /// </summary>
        internal static string ToPayload(CDeviceCommand* p)
        {
            return ToPayload(Get(p));
        }

        internal static string ToPayload(DeviceCmd cmd)
        {
            if (cmd == null)
            {
                return string.Empty;
            }
            // Eight texts after ident and timeout make ten comma-separated parts, and Base64 has
            // no comma, so the split in FromPayload recovers them. Example: ident 5, timeout 0,
            // title "A" and send text "X" give "5,0,QQ==,WA==,,,,,,". A timeout of 0 is written as
            // 0, not as the default.
            string[] texts = { cmd.Title, cmd.Send, cmd.ExpBegin, cmd.ExpEnd, cmd.NotAck, cmd.Received, cmd.Firmware, cmd.SerialNo };
            StringBuilder sb = new StringBuilder();
            sb.Append(cmd.Ident).Append(',').Append(cmd.Timeout);
            foreach (string text in texts)
            {
                sb.Append(',');
                if (!string.IsNullOrEmpty(text))
                {
                    sb.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(text)));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// A new command from ToPayload's text; null when the text is not one.
        /// </summary>
        internal static CDeviceCommand* FromPayload(string payload)
        {
            string[] parts = (payload ?? string.Empty).Split(',');
            // Anything but exactly ten parts, or an ident or timeout that is not an unsigned
            // number, is rejected.
            if (parts.Length != 10 || !uint.TryParse(parts[0], out uint ident) || !uint.TryParse(parts[1], out uint timeout))
            {
                return null;
            }
            string[] texts = new string[8];
            try
            {
                for (int i = 0; i < texts.Length; i++)
                {
                    // An empty part reads back as null; a FormatException from a bad Base64 part
                    // turns the whole payload into null.
                    texts[i] = parts[i + 2].Length == 0 ? null : Encoding.UTF8.GetString(Convert.FromBase64String(parts[i + 2]));
                }
            }
            catch (FormatException)
            {
                return null;
            }
            // Title, received, firmware and serial number get string.Empty for none, while send
            // and expected texts stay null, so a payload with an empty send text gives a command
            // that IsValid rejects.
            return New(new DeviceCmd
            {
                Ident = ident, Timeout = timeout, Title = texts[0] ?? string.Empty, Send = texts[1], ExpBegin = texts[2],
                ExpEnd = texts[3], NotAck = texts[4], Received = texts[5] ?? string.Empty,
                Firmware = texts[6] ?? string.Empty, SerialNo = texts[7] ?? string.Empty,
            });
        }
    }
}
