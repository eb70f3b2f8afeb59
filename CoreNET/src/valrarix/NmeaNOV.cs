/*
 * Parses NovAtel ASCII logs into NovData. Parse takes the body between the first character and the
 * last '*', checks its CRC32 against the hex after '*', and requires at least 10 header fields
 * before ';'. It reads the receiver status word from header field 7, and for INSPVAXA it also
 * reads the data fields through NovData.Read. The native Position belongs to the NovData and is
 * freed by Dispose. The CNOVString accessors use the Empty instance when the pointer holds no
 * NovData.
 */
using System;
using System.Globalization;

namespace valrarix
{
    /// <summary>
    /// A NovAtel ASCII log "#NAME,header...;data...*crc32": the header's receiver status word, and
    /// for #INSPVAXA the position, velocities, attitude, their standard deviations and the
    /// extended status. Other logs carry no position.
    /// </summary>
    internal sealed unsafe class NovData : NmeaData
    {
        internal static readonly new NovData Empty = new NovData();

        internal bool HasPosition;
        internal CCoordWGS84* Position;
        internal double VeloNorth, VeloEast, VeloUp;
        internal double Roll, Pitch, Azimuth;
        internal float DevLatitude, DevLongitude, DevAltitude;
        internal float DevVeloNorth, DevVeloEast, DevVeloUp;
        internal float DevRoll, DevPitch, DevAzimuth;
        internal uint ExtStatus;
        internal uint PosUpdTime;
        internal uint ReceiverStatus;

        /// <summary>The #INSPVAXA fields: status, position type, lat, lon, height, undulation, 3 velocities, 3 angles, 9 deviations, ext status, update time.</summary>
        internal override int MinFields => 23;

        internal override bool Read(NmeaFields f)
        {
            // HasPosition is false only when the position-type text is exactly "NONE"; any other
            // value, including an empty field, counts as a position.
            HasPosition = f.Text(2) != "NONE";
            // Read allocates a new native coordinate from fields 3 to 5 and skips field 6
            // (undulation); Dispose is what frees it.
            Position = CCoordWGS84.Create(f.Number(3), f.Number(4), f.Number(5));
            VeloNorth = f.Number(7);
            VeloEast = f.Number(8);
            VeloUp = f.Number(9);
            Roll = f.Number(10);
            Pitch = f.Number(11);
            Azimuth = f.Number(12);
            DevLatitude = (float)f.Number(13);
            DevLongitude = (float)f.Number(14);
            DevAltitude = (float)f.Number(15);
            DevVeloNorth = (float)f.Number(16);
            DevVeloEast = (float)f.Number(17);
            DevVeloUp = (float)f.Number(18);
            DevRoll = (float)f.Number(19);
            DevPitch = (float)f.Number(20);
            DevAzimuth = (float)f.Number(21);
            // The extended status is read as hex, the other fields as decimal numbers.
            ExtStatus = f.Hex(22);
            PosUpdTime = (uint)f.Number(23);
            return true;
        }

        public override void Dispose()
        {
            Heap.Delete(Position);
            Position = null;
        }
    }

    internal unsafe partial struct CNOVString
    {
        /// <summary>
        /// This falls back to Empty for a null or cleared pointer, so callers never get null.
        /// </summary>
        internal static NovData Get(CNOVString* p) => Heap.Get<NovData>(p) ?? NovData.Empty;

        /// <summary>Speed from the north, east and up velocities; horizontal leaves out up.</summary>
        internal static double GetSpeed(CNOVString* p, bool horizontal)
        {
            NovData d = Get(p);
            double up = horizontal ? 0.0 : d.VeloUp;
            // With north 3, east 4 and up 12, horizontal gives 5 and the full speed gives 13.
            return Math.Sqrt(d.VeloNorth * d.VeloNorth + d.VeloEast * d.VeloEast + up * up);
        }

        /// <summary>One bit of the header's receiver status word.</summary>
        internal static bool StatusBit(CNOVString* p, int bit) => (Get(p).ReceiverStatus & (1u << bit)) != 0;

        internal static NmeaData Parse(string text)
        {
            int star = text.LastIndexOf('*');
            // The body leaves out the first character and everything from the last '*'; with no
            // '*' it runs to the end of the text.
            string body = text.Substring(1, (star < 0 ? text.Length : star) - 1);
            int semicolon = body.IndexOf(';');
            string[] header = body.Substring(0, semicolon < 0 ? body.Length : semicolon).Split(',');
            NovData data = new NovData { Type = header[0] };
            uint crc = Crc32(body);
            // Only the low byte of the 32-bit CRC fits the shared CheckSum field.
            data.CheckSum = (byte)crc;

            // The checksum is checked before the field count, so a short log with a wrong CRC
            // reports a checksum error.
            if (star < 0
                || !uint.TryParse(text.Substring(star + 1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint sent)
                || sent != crc)
            {
                data.Error = ErrorTexts.NMEA_CHECKSUM;
                return data;
            }
            // Needing 10 header fields keeps h.Hex(7) in range.
            if (semicolon < 0 || header.Length < 10)
            {
                data.Error = ErrorTexts.NMEA_TOO_FEW_FIELDS;
                return data;
            }
            NmeaFields h = new NmeaFields(header);
            data.ReceiverStatus = h.Hex(7);
            bool ok = h.Ok;
            if (data.Type == "INSPVAXA")
            {
                // [0] stands for the address, so the log's fields count from 1
                NmeaFields f = new NmeaFields(("INSPVAXA," + body.Substring(semicolon + 1)).Split(','));
                if (f.Count < data.MinFields)
                {
                    data.Error = ErrorTexts.NMEA_TOO_FEW_FIELDS;
                    return data;
                }
                // A failure in the header, in Read or in any field parse marks the log malformed,
                // but the values already read stay in data.
                ok &= data.Read(f) && f.Ok;
            }
            if (!ok)
            {
                data.Error = ErrorTexts.NMEA_MALFORMED;
            }
            return data;
        }

        /// <summary>The 32-bit CRC of NovAtel logs (reflected polynomial 0xEDB88320, start 0, no final XOR).</summary>
        internal static uint Crc32(string body)
        {
            uint crc = 0;
            foreach (char c in body)
            {
                // Each character is cut to its low byte before it enters the CRC.
                crc ^= (byte)c;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return crc;
        }
    }
}
