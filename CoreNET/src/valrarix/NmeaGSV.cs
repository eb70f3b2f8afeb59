using System.Collections.Generic;
using CoreNET;

namespace valrarix
{
    /// <summary>
    /// GSV: one sentence, or a whole cycle (the GSV sentences of one epoch, each talker's 1..n)
    /// combined by CreateCycle, with the satellites in use taken from the PRNs of the GSA sentences.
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
        /// Combines the sentences of one GSV cycle (the GSV run of one epoch, of one or more talkers)
        /// into one object; a satellite is in use when its PRN is among usedPrns (null: none).
        /// SatellitesInView is the sum of each talker's satellites in view, the satellites keep the
        /// sentence order, each with its own talker and system; Messages and MessageNr are the sums
        /// of each talker's n and last sentence number (n and n for a complete single talker); the
        /// talker is the first sentence's. IsComplete when each talker's part is 1..n of n.
        /// Null for no sentences. The caller owns the object.
        /// </summary>
        internal static CGSVString* CreateCycle(string[] sentences, ushort[] usedPrns)
        {
            if (sentences == null || sentences.Length == 0)
            {
                return null;
            }
            List<GsvData> parts = new List<GsvData>(sentences.Length);
            foreach (string sentence in sentences)
            {
                NmeaData parsed = CNMEAString.Parse(sentence);
                parsed.Dispose(); // frees what another type holds; GSV data holds nothing native
                parts.Add(parsed as GsvData ?? new GsvData { Error = ErrorTexts.NMEA_UNKNOWN_TYPE });
            }
            GsvData cycle = new GsvData
            {
                Talker = parts[0].Talker,
                Type = parts[0].Type,
                IsComplete = IsCycleComplete(parts),
            };
            Dictionary<string, GsvData> last = new Dictionary<string, GsvData>();
            foreach (GsvData gsv in parts)
            {
                if (!last.ContainsKey(gsv.Talker))
                {
                    // the first sentence of a talker gives its number of sentences and satellites in view
                    cycle.Messages += gsv.Messages;
                    cycle.InView += gsv.InView;
                }
                last[gsv.Talker] = gsv;
                cycle.CheckSum = gsv.CheckSum;
                if (cycle.Error == 0)
                {
                    cycle.Error = gsv.Error;
                }
                cycle.Sats.AddRange(gsv.Sats);
            }
            foreach (GsvData gsv in last.Values)
            {
                cycle.MessageNr += gsv.MessageNr;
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

        /// <summary>
        /// True when the sentences are valid GSV sentences and each talker's part (its sentences in
        /// order, other talkers' sentences may come between) is 1..n of n.
        /// </summary>
        internal static bool IsCycleComplete(IList<GsvData> sentences)
        {
            Dictionary<string, GsvData> last = new Dictionary<string, GsvData>();
            foreach (GsvData gsv in sentences)
            {
                if (!gsv.IsValid)
                {
                    return false;
                }
                bool started = last.TryGetValue(gsv.Talker, out GsvData previous);
                int expected = started ? previous.MessageNr + 1 : 1;
                if (gsv.MessageNr != expected || (started && gsv.Messages != previous.Messages))
                {
                    return false;
                }
                last[gsv.Talker] = gsv;
            }
            foreach (GsvData gsv in last.Values)
            {
                if (gsv.MessageNr != gsv.Messages)
                {
                    return false;
                }
            }
            return last.Count > 0;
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
    /// Finds the GSV cycles in a stream of sentences. A cycle is the run of GSV sentences of one
    /// epoch, whatever their talkers (they may interleave). The run ends at the next valid sentence
    /// that is not a GSV, at a GSV that is sentence 1 of a talker that already has a part in the
    /// run, or at End (the end of the input). Add and End then return the run's sentences when each
    /// talker's part is complete (1..n of n, no gap), else null (a broken part drops the cycle).
    /// Invalid sentences are ignored.
    /// </summary>
    internal sealed class GsvCycleCollector
    {
        private readonly List<string> m_Sentences = new List<string>();
        private readonly List<GsvData> m_Parsed = new List<GsvData>();
        private readonly HashSet<string> m_Talkers = new HashSet<string>();

        /// <summary>Adds a sentence of any type; the sentences of the complete cycle it ended, else null.</summary>
        internal string[] Add(string sentence)
        {
            NmeaData parsed = CNMEAString.Parse(sentence);
            parsed.Dispose();
            if (!parsed.IsValid)
            {
                return null;
            }
            if (!(parsed is GsvData gsv))
            {
                return End();
            }
            string[] ended = null;
            if (gsv.MessageNr == 1 && m_Talkers.Contains(gsv.Talker))
            {
                ended = End();
            }
            m_Sentences.Add(sentence);
            m_Parsed.Add(gsv);
            m_Talkers.Add(gsv.Talker);
            return ended;
        }

        /// <summary>Ends the run: its sentences when each talker's part is complete, else null (also for no run).</summary>
        internal string[] End()
        {
            string[] cycle = m_Sentences.Count > 0 && CGSVString.IsCycleComplete(m_Parsed) ? m_Sentences.ToArray() : null;
            m_Sentences.Clear();
            m_Parsed.Clear();
            m_Talkers.Clear();
            return cycle;
        }
    }
}
