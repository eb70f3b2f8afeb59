namespace valrarix
{
    /// <summary>A u-blox UBX frame: B5 62, class, id, length (little endian), payload, two Fletcher checksum bytes.</summary>
    internal sealed class UbxData : NmeaData
    {
        internal byte[] Frame;
    }

    internal unsafe partial struct CUBXString
    {
        /// <summary>
        /// Accepts one UBX frame; a frame with a wrong sync, length or checksum gives an object with
        /// an error code. Null for null or empty input. The caller owns the object.
        /// </summary>
        internal static CUBXString* Create(byte[] frame)
        {
            if (frame == null || frame.Length == 0)
            {
                return null;
            }
            UbxData data = new UbxData { Frame = frame, Type = "UBX" };
            if (frame.Length < 8 || frame[0] != 0xB5 || frame[1] != 0x62)
            {
                data.Error = ErrorTexts.NMEA_MALFORMED;
            }
            else if (frame.Length != 8 + (frame[4] | (frame[5] << 8)))
            {
                data.Error = ErrorTexts.NMEA_TOO_FEW_FIELDS;
            }
            else
            {
                byte a = 0, b = 0;
                for (int i = 2; i < frame.Length - 2; i++)
                {
                    a += frame[i];
                    b += a;
                }
                data.CheckSum = a;
                if (a != frame[frame.Length - 2] || b != frame[frame.Length - 1])
                {
                    data.Error = ErrorTexts.NMEA_CHECKSUM;
                }
            }
            return (CUBXString*)CNMEAString.New(data);
        }
    }
}
