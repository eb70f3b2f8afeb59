/*
 * Reads the fields of GGA, GSA, GST, HDT and RMC sentences into typed objects. Each class states
 * the fewest fields it needs in MinFields and fills itself in Read from an NmeaFields, using the
 * field numbers of its sentence. Each partial struct's Get looks up the object stored on the Heap
 * for a native pointer and falls back to the class's shared Empty instance, so Get never returns
 * null. GgaData alone holds native memory, a CCoordWGS84 that its Dispose frees.
 */
using System;

namespace valrarix
{
    /// <summary>GGA: time, position (MSL altitude), quality, satellites, HDOP, geoid height, DGPS age and station.</summary>
    internal sealed unsafe class GgaData : NmeaData
    {
        /// <summary>
        /// Shared fallback that Get returns when the Heap has nothing for the pointer; its fields
        /// keep their defaults and Position stays null. `new` hides the base class's Empty.
        /// </summary>
        internal static readonly new GgaData Empty = new GgaData();

        internal DateTime? Time;
        internal CCoordWGS84* Position;
        internal CGGAString.Qualities Quality;
        internal ushort UsedSats;
        internal float Hdop;
        internal float GeoidHeight;
        internal float Age;
        internal ushort Station;

        /// <summary>
        /// Field 14, the DGPS station, is the highest field Read uses.
        /// </summary>
        internal override int MinFields => 14;

        internal override bool Read(NmeaFields f)
        {
            Time = f.Time(1);
            // The altitude comes from field 9; field 10, its unit, is not read.
            Position = CCoordWGS84.Create(f.Angle(2), f.Angle(4), f.Number(9));
            // The number is cast as it stands, so a quality value outside the enum passes through
            // as its raw integer.
            Quality = (CGGAString.Qualities)(int)f.Number(6);
            UsedSats = (ushort)f.Number(7);
            Hdop = (float)f.Number(8);
            GeoidHeight = (float)f.Number(11);
            Age = (float)f.Number(13);
            Station = (ushort)f.Number(14);
            // Always true; after the MinFields count, no field content is checked.
            return true;
        }

        public override void Dispose()
        {
            // The native position is freed and the pointer cleared so the object no longer points
            // at freed memory.
            Heap.Delete(Position);
            Position = null;
        }
    }

    internal unsafe partial struct CGGAString
    {
        internal static GgaData Get(CGGAString* p) => Heap.Get<GgaData>(p) ?? GgaData.Empty;
    }

    /// <summary>GSA: selection mode, fix mode, the used PRNs and the dilutions of precision.</summary>
    internal sealed class GsaData : NmeaData
    {
        internal static readonly new GsaData Empty = new GsaData();

        internal CGSAString.Selections Selection;
        internal CGSAString.FixModes FixMode;
        internal ushort[] Prns = new ushort[0];
        internal float Pdop;
        internal float Hdop;
        internal float Vdop;

        /// <summary>
        /// Field 17, VDOP, is the highest field Read uses.
        /// </summary>
        internal override int MinFields => 17;

        internal override bool Read(NmeaFields f)
        {
            string selection = f.Text(1);
            // Anything other than exactly "M" or "A", an empty field included, gives Undefined.
            Selection = selection == "M" ? CGSAString.Selections.Manual
                : selection == "A" ? CGSAString.Selections.Automatic : CGSAString.Selections.Undefined;
            FixMode = (CGSAString.FixModes)(int)f.Number(2);
            var prns = new System.Collections.Generic.List<ushort>();
            // Fields 3 to 14 are the twelve PRN slots. Empty slots are skipped, so Prns keeps only
            // the filled ones in sentence order; "05,12,,,…" gives {5, 12}.
            for (int i = 3; i <= 14; i++)
            {
                if (f.Text(i).Length > 0)
                {
                    prns.Add((ushort)f.Number(i));
                }
            }
            Prns = prns.ToArray();
            Pdop = (float)f.Number(15);
            Hdop = (float)f.Number(16);
            Vdop = (float)f.Number(17);
            return true;
        }
    }

    internal unsafe partial struct CGSAString
    {
        internal static GsaData Get(CGSAString* p) => Heap.Get<GsaData>(p) ?? GsaData.Empty;

        /// <summary>The PRNs of the satellites used in the fix (the server passes them to CGSVString.CreateCycle).</summary>
        internal static ushort[] UsedPrns(CGSAString* p) => Get(p).Prns;
    }

    /// <summary>GST: time, RMS, error ellipse and the standard deviations of latitude, longitude and altitude.</summary>
    internal sealed class GstData : NmeaData
    {
        internal static readonly new GstData Empty = new GstData();

        internal DateTime? Time;
        internal float Rms;
        internal float Major;
        internal float Minor;
        internal float Orientation;
        internal float Latitude;
        internal float Longitude;
        internal float Altitude;

        /// <summary>Horizontal deviation: the root of the sum of the squared latitude and longitude deviations.</summary>
        internal float Position => (float)Math.Sqrt(Latitude * Latitude + Longitude * Longitude);

        /// <summary>
        /// Field 8, the altitude deviation, is the highest field Read uses.
        /// </summary>
        internal override int MinFields => 8;

        internal override bool Read(NmeaFields f)
        {
            Time = f.Time(1);
            Rms = (float)f.Number(2);
            Major = (float)f.Number(3);
            Minor = (float)f.Number(4);
            Orientation = (float)f.Number(5);
            Latitude = (float)f.Number(6);
            Longitude = (float)f.Number(7);
            Altitude = (float)f.Number(8);
            return true;
        }
    }

    internal unsafe partial struct CGSTString
    {
        internal static GstData Get(CGSTString* p) => Heap.Get<GstData>(p) ?? GstData.Empty;
    }

    /// <summary>HDT: true heading.</summary>
    internal sealed class HdtData : NmeaData
    {
        internal static readonly new HdtData Empty = new HdtData();

        internal float Heading;

        internal override int MinFields => 2;

        internal override bool Read(NmeaFields f)
        {
            Heading = (float)f.Number(1);
            return true;
        }
    }

    internal unsafe partial struct CHDTString
    {
        internal static HdtData Get(CHDTString* p) => Heap.Get<HdtData>(p) ?? HdtData.Empty;
    }

    /// <summary>RMC: speed over ground (knots), course and magnetic variation (east positive).</summary>
    internal sealed class RmcData : NmeaData
    {
        internal static readonly new RmcData Empty = new RmcData();

        internal float Speed;
        internal float Course;
        internal float Variation;

        /// <summary>
        /// Field 11 is the east/west letter of the variation.
        /// </summary>
        internal override int MinFields => 11;

        internal override bool Read(NmeaFields f)
        {
            Speed = (float)f.Number(7);
            Course = (float)f.Number(8);
            Variation = (float)f.Number(10);
            // Only "W" negates the value, so 3.5 with W becomes −3.5; "E" or an empty field keeps
            // it positive.
            if (f.Text(11) == "W")
            {
                Variation = -Variation;
            }
            return true;
        }
    }

    internal unsafe partial struct CRMCString
    {
        internal static RmcData Get(CRMCString* p) => Heap.Get<RmcData>(p) ?? RmcData.Empty;
    }
}
