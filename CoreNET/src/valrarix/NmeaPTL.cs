using System.Globalization;

namespace valrarix
{
    /// <summary>
    /// The server's own sentence after a GGA while a local reference system is active:
    /// $PTL,northing,easting,height,geoType,fixMode,shiftN,shiftE,shiftH,&lt;the GGA sentence without $ and checksum&gt;*hh
    /// (metres; geoType a CoreNET.GeoTypes number, 0 = northing first; fixMode a CoreNET.RTCMFixModes
    /// number; shiftN/E/H the RTCM fix shift in millimetres).
    /// </summary>
    internal sealed unsafe class PtlData : NmeaData
    {
        internal static readonly new PtlData Empty = new PtlData();

        internal CCoord* LocalCoord;
        internal CCoord* FixShift;
        internal RTCMEnums.FixModes FixMode;
        internal string GgaSentence = string.Empty;

        /// <summary>Eight fields of its own, then the 15 fields of the GGA (its address included).</summary>
        internal override int MinFields => 23;

        internal override bool Read(NmeaFields f)
        {
            double first = f.Number(1), second = f.Number(2);
            bool eastingFirst = (int)f.Number(4) == (int)CoreNET.GeoTypes.EastingNorthing;
            LocalCoord = CCoord.Create(eastingFirst ? second : first, eastingFirst ? first : second, f.Number(3));
            FixMode = (RTCMEnums.FixModes)(int)f.Number(5);
            FixShift = CCoord.Create(f.Number(6), f.Number(7), f.Number(8));

            string[] gga = new string[f.Count - 8];
            for (int i = 0; i < gga.Length; i++)
            {
                gga[i] = f.Text(9 + i);
            }
            GgaSentence = CNMEAString.Frame(string.Join(",", gga));
            NmeaData source = CNMEAString.Parse(GgaSentence);
            source.Dispose();
            return source is GgaData && source.IsValid;
        }

        public override void Dispose()
        {
            Heap.Delete(LocalCoord);
            Heap.Delete(FixShift);
            LocalCoord = null;
            FixShift = null;
        }
    }

    internal unsafe partial struct CPTLString
    {
        internal static PtlData Get(CPTLString* p) => Heap.Get<PtlData>(p) ?? PtlData.Empty;

        /// <summary>A new GGA object of the source sentence on each call; the caller owns it.</summary>
        internal static CGGAString* GetGGAStringSource(CPTLString* p) => (CGGAString*)CNMEAString.Create(Get(p).GgaSentence);

        /// <summary>
        /// Builds a PTL sentence from the source GGA sentence, the local coordinate (metres), the
        /// RTCM fix mode and the fix shift north, east and height (millimetres).
        /// </summary>
        internal static string Format(string ggaSentence, double northing, double easting, double height, CoreNET.RTCMFixModes fixMode, double shiftN, double shiftE, double shiftH)
        {
            string gga = ggaSentence.Trim();
            int star = gga.LastIndexOf('*');
            gga = gga.Substring(1, (star < 0 ? gga.Length : star) - 1);
            return CNMEAString.Frame(string.Format(CultureInfo.InvariantCulture, "PTL,{0:0.0000},{1:0.0000},{2:0.0000},{3},{4},{5:0.0},{6:0.0},{7:0.0},{8}",
                northing, easting, height, (int)CoreNET.GeoTypes.NorthingEasting, (int)fixMode, shiftN, shiftE, shiftH, gga));
        }
    }
}
