using System.Collections.Generic;
using CoreNET;

namespace valrarix
{
    /// <summary>
    /// GSV: one sentence, or a whole cycle (sentences 1..n of one talker) combined by CreateCycle,
    /// with the satellites in use taken from the PRNs of a GSA.
    /// </summary>
    internal sealed class GsvData : NmeaData
    {
        internal static readonly new GsvData Empty = new GsvData();

        internal byte Messages;
        internal byte MessageNr;
        internal ushort InView;
        internal ushort InUse;
        internal bool IsComplete;
        internal List<GSVSatData> Sats = new List<GSVSatData>();

        internal override int MinFields => 3;

        internal override bool Read(NmeaFields f)
        {
            Messages = (byte)f.Number(1);
            MessageNr = (byte)f.Number(2);
            InView = (ushort)f.Number(3);
            IsComplete = Messages == 1 && MessageNr == 1;
            // blocks of prn, elevation, azimuth, SNR; NMEA 4.1 adds one signal id field at the end
            for (int i = 4; i + 3 <= f.Count; i += 4)
            {
                if (f.Text(i).Length == 0)
                {
                    continue;
                }
                GSVSatData sat = new GSVSatData
                {
                    prn = (ushort)f.Number(i),
                    elevation = (short)f.Number(i + 1),
                    azimuth = (ushort)f.Number(i + 2),
                    strength = (ushort)f.Number(i + 3),
                    talker1 = (byte)Talker[0],
                    talker2 = (byte)Talker[1],
                };
                sat.system = CGSVString.SystemOf(Talker, sat.prn);
                Sats.Add(sat);
            }
            return true;
        }
    }

    internal unsafe partial struct CGSVString
    {
        internal static GsvData Get(CGSVString* p) => Heap.Get<GsvData>(p) ?? GsvData.Empty;

        internal static bool GetSatelliteInfo(CGSVString* p, ushort index, out GSVSatData satData)
        {
            GsvData data = Get(p);
            if (index < data.Sats.Count)
            {
                satData = data.Sats[index];
                return true;
            }
            satData = default(GSVSatData);
            return false;
        }

        /// <summary>
        /// Combines the sentences of one GSV cycle into one object; a satellite is in use when its
        /// PRN is among usedPrns (null: none). IsComplete when the sentences are 1..n of n of one
        /// talker. Null for no sentences. The caller owns the object.
        /// </summary>
        internal static CGSVString* CreateCycle(string[] sentences, ushort[] usedPrns)
        {
            if (sentences == null || sentences.Length == 0)
            {
                return null;
            }
            GsvData cycle = new GsvData { IsComplete = true };
            for (int i = 0; i < sentences.Length; i++)
            {
                NmeaData parsed = CNMEAString.Parse(sentences[i]);
                parsed.Dispose(); // frees what another type holds; GSV data holds nothing native
                GsvData gsv = parsed as GsvData ?? new GsvData { Error = ErrorTexts.NMEA_UNKNOWN_TYPE };
                if (i == 0)
                {
                    cycle.Talker = gsv.Talker;
                    cycle.Type = gsv.Type;
                    cycle.Messages = gsv.Messages;
                    cycle.InView = gsv.InView;
                }
                cycle.MessageNr = gsv.MessageNr;
                cycle.CheckSum = gsv.CheckSum;
                if (cycle.Error == 0)
                {
                    cycle.Error = gsv.Error;
                }
                cycle.IsComplete &= gsv.IsValid && gsv.Talker == cycle.Talker && gsv.Messages == sentences.Length && gsv.MessageNr == i + 1;
                cycle.Sats.AddRange(gsv.Sats);
            }
            for (int i = 0; i < cycle.Sats.Count; i++)
            {
                GSVSatData sat = cycle.Sats[i];
                sat.inUse = usedPrns != null && System.Array.IndexOf(usedPrns, sat.prn) >= 0;
                cycle.Sats[i] = sat;
                if (sat.inUse)
                {
                    cycle.InUse++;
                }
            }
            return (CGSVString*)CNMEAString.New(cycle);
        }

        /// <summary>The system of a satellite: from the talker, or for GP/GN from the NMEA PRN ranges.</summary>
        internal static SATSystems SystemOf(string talker, int prn)
        {
            switch (talker)
            {
                case "GL": return SATSystems.GLONASS;
                case "GA": return SATSystems.Galileo;
                case "GB":
                case "BD": return SATSystems.Beidou;
                case "GQ":
                case "QZ": return SATSystems.Quasi_Zenit;
                case "GI": return SATSystems.IRNSS;
                case "GP":
                case "GN": break;
                default: return SATSystems.Unknown;
            }
            if (prn >= 1 && prn <= 32) return SATSystems.GPS;
            if ((prn >= 33 && prn <= 64) || (prn >= 120 && prn <= 158)) return SATSystems.SBAS;
            if (prn >= 65 && prn <= 96) return SATSystems.GLONASS;
            if (prn >= 193 && prn <= 202) return SATSystems.Quasi_Zenit;
            if (prn >= 301 && prn <= 336) return SATSystems.Galileo;
            if (prn >= 401 && prn <= 437) return SATSystems.Beidou;
            return SATSystems.Unknown;
        }
    }

    /// <summary>
    /// Finds complete GSV cycles in a stream of sentences: Add returns the cycle's sentences when
    /// sentence n of n of a talker arrives after 1..n-1 of the same talker (a new cycle starts at
    /// sentence 1; a gap drops the cycle), else null. Talkers are collected separately.
    /// </summary>
    internal sealed class GsvCycleCollector
    {
        private readonly Dictionary<string, List<string>> m_Cycles = new Dictionary<string, List<string>>();

        internal string[] Add(string gsvSentence)
        {
            NmeaData parsed = CNMEAString.Parse(gsvSentence);
            parsed.Dispose();
            if (!(parsed is GsvData gsv) || !gsv.IsValid)
            {
                return null;
            }
            m_Cycles.TryGetValue(gsv.Talker, out List<string> cycle);
            if (gsv.MessageNr == 1)
            {
                cycle = new List<string>();
                m_Cycles[gsv.Talker] = cycle;
            }
            else if (cycle == null || cycle.Count != gsv.MessageNr - 1)
            {
                m_Cycles.Remove(gsv.Talker);
                return null;
            }
            cycle.Add(gsvSentence);
            if (gsv.MessageNr < gsv.Messages)
            {
                return null;
            }
            m_Cycles.Remove(gsv.Talker);
            return cycle.ToArray();
        }
    }
}
