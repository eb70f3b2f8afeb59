using System;
using System.Globalization;

namespace valrarix
{
    /// <summary>
    /// The managed state behind a CNMEAString*: the header of one sentence (talker, type, checksum,
    /// error). Each sentence type derives from it and reads its own fields.
    /// </summary>
    internal unsafe class NmeaData : NativeData, IDisposable
    {
        internal static readonly NmeaData Empty = new NmeaData();

        internal string Talker = string.Empty;
        internal string Type = string.Empty;
        internal byte CheckSum;
        internal uint Error;
        internal NMEAEnums.Sources Source = NMEAEnums.Sources.User;
        internal sbyte* TypeText;
        internal sbyte* TalkerText;

        internal bool IsValid => Error == 0;

        /// <summary>The number of data fields (after the address) the sentence must have.</summary>
        internal virtual int MinFields => 0;

        /// <summary>Reads the data fields; false when a field holds no valid value.</summary>
        internal virtual bool Read(NmeaFields f) => true;

        public virtual void Dispose()
        { }
    }

    /// <summary>The fields of one sentence; [0] is the address. An empty field reads as 0.</summary>
    internal sealed class NmeaFields
    {
        private readonly string[] m_Fields;

        /// <summary>False once a field could not be read.</summary>
        internal bool Ok = true;

        internal NmeaFields(string[] fields)
        {
            m_Fields = fields;
        }

        internal int Count => m_Fields.Length - 1;

        internal string Text(int i) => i < m_Fields.Length ? m_Fields[i] : string.Empty;

        internal double Number(int i)
        {
            string s = Text(i);
            if (s.Length == 0)
            {
                return 0.0;
            }
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
            {
                return value;
            }
            Ok = false;
            return 0.0;
        }

        internal uint Hex(int i)
        {
            string s = Text(i);
            if (s.Length == 0)
            {
                return 0;
            }
            if (uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
            {
                return value;
            }
            Ok = false;
            return 0;
        }

        /// <summary>An angle written (d)ddmm.mmmm, negative when the next field is S or W.</summary>
        internal double Angle(int i)
        {
            double v = Number(i);
            double deg = Math.Floor(v / 100.0);
            double angle = deg + (v - deg * 100.0) / 60.0;
            string hemisphere = Text(i + 1);
            return (hemisphere == "S" || hemisphere == "W") ? -angle : angle;
        }

        /// <summary>A time hhmmss(.ss) on the date 0001-01-01 (UTC); null when the field is empty.</summary>
        internal DateTime? Time(int i)
        {
            string s = Text(i);
            if (s.Length == 0)
            {
                return null;
            }
            if (s.Length >= 6
                && int.TryParse(s.Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out int h)
                && int.TryParse(s.Substring(2, 2), NumberStyles.None, CultureInfo.InvariantCulture, out int m)
                && double.TryParse(s.Substring(4), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double sec)
                && h < 24 && m < 60 && sec < 60.0)
            {
                return new DateTime(1, 1, 1, h, m, 0, DateTimeKind.Utc).AddTicks((long)Math.Round(sec * TimeSpan.TicksPerSecond));
            }
            Ok = false;
            return null;
        }
    }

    internal unsafe partial struct CNMEAString
    {
        /// <summary>
        /// Parses one sentence ($ NMEA, the $PTL sentence, or a # NovAtel ASCII log) into the native
        /// object of its type, cast to CNMEAString*; a sentence that does not parse gives an object
        /// with an error code. Null only for null or empty input. The caller owns the object.
        /// </summary>
        internal static CNMEAString* Create(string sentence)
        {
            if (string.IsNullOrEmpty(sentence))
            {
                return null;
            }
            return New(Parse(sentence));
        }

        /// <summary>Makes the native object of parsed data (its texts stay until it is deleted).</summary>
        internal static CNMEAString* New(NmeaData data)
        {
            data.TypeText = data.Ansi("type", data.Type);
            data.TalkerText = data.Ansi("talker", data.Talker);
            return Heap.New<CNMEAString>(data);
        }

        internal static NmeaData Get(CNMEAString* p) => Heap.Get<NmeaData>(p) ?? NmeaData.Empty;

        internal static bool IsTypeSetInMask(NMEAEnums.Types type, uint mask) => (mask & (uint)type) != 0;

        internal static NmeaData Parse(string sentence)
        {
            string text = sentence.Trim();
            return text.StartsWith("#", StringComparison.Ordinal) ? CNOVString.Parse(text) : ParseNmea(text);
        }

        private static NmeaData ParseNmea(string text)
        {
            if (!text.StartsWith("$", StringComparison.Ordinal))
            {
                return new NmeaData { Error = ErrorTexts.NMEA_MALFORMED };
            }
            int star = text.LastIndexOf('*');
            string body = text.Substring(1, (star < 0 ? text.Length : star) - 1);
            string[] fields = body.Split(',');
            string address = fields[0];
            if (address.Length < 3)
            {
                return new NmeaData { Error = ErrorTexts.NMEA_MALFORMED };
            }

            // Proprietary sentences ($P...) have the talker P and the whole address as their type.
            bool proprietary = address[0] == 'P';
            string type = proprietary ? address : address.Substring(2);
            NmeaData data = NewData(type);
            data.Talker = proprietary ? "P" : address.Substring(0, 2);
            data.Type = type;
            data.CheckSum = Checksum(body);

            if (star < 0
                || !byte.TryParse(text.Substring(star + 1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out byte sent)
                || sent != data.CheckSum)
            {
                data.Error = ErrorTexts.NMEA_CHECKSUM;
            }
            else if (data.GetType() == typeof(NmeaData))
            {
                data.Error = ErrorTexts.NMEA_UNKNOWN_TYPE;
            }
            else if (fields.Length - 1 < data.MinFields)
            {
                data.Error = ErrorTexts.NMEA_TOO_FEW_FIELDS;
            }
            else
            {
                NmeaFields f = new NmeaFields(fields);
                if (!data.Read(f) || !f.Ok)
                {
                    data.Error = ErrorTexts.NMEA_MALFORMED;
                }
            }
            return data;
        }

        private static NmeaData NewData(string type)
        {
            switch (type)
            {
                case "GGA": return new GgaData();
                case "GSA": return new GsaData();
                case "GST": return new GstData();
                case "GSV": return new GsvData();
                case "HDT": return new HdtData();
                case "RMC": return new RmcData();
                case "ZDA": return new ZdaData();
                case "PTL": return new PtlData();
                default: return new NmeaData();
            }
        }

        /// <summary>The XOR of the characters between $ and *.</summary>
        internal static byte Checksum(string body)
        {
            byte sum = 0;
            foreach (char c in body)
            {
                sum ^= (byte)c;
            }
            return sum;
        }

        /// <summary>"$" + body + "*" + the checksum in two hex digits.</summary>
        internal static string Frame(string body)
        {
            return "$" + body + "*" + Checksum(body).ToString("X2", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>ZDA: time and date; nothing reads it beyond the parse (the client's handler is empty).</summary>
    internal sealed class ZdaData : NmeaData
    {
        internal DateTime? Time;

        internal override int MinFields => 4;

        internal override bool Read(NmeaFields f)
        {
            Time = f.Time(1);
            if (Time.HasValue && f.Text(2).Length > 0 && f.Text(3).Length > 0 && f.Text(4).Length > 0)
            {
                int day = (int)f.Number(2), month = (int)f.Number(3), year = (int)f.Number(4);
                if (year < 1 || month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
                {
                    return false;
                }
                Time = new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc).Add(Time.Value.TimeOfDay);
            }
            return true;
        }
    }
}
