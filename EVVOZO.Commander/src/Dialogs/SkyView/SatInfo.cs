/*
 * Turns GSV satellite records into display rows for a sky view list and keeps an observable list
 * of them sorted by signal strength. Each SatInfo formats one satellite's numbers as strings,
 * picks a system label, a flag image path and an in-use image path, and builds an identifier from
 * system and PRN. ObservableSatList rebuilds its rows from a GSVString on each call, reusing
 * existing slots so bound views get per-item change notices rather than a full reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using CoreNET;
using EVVOZO.Commander.Helper;


namespace EVVOZO.Commander.Dialogs.SkyView
{
    public class SatInfo
    {
        /// <summary>
        /// Formats one satellite at construction; all properties are set here once, e.g. elevation
        /// 45 becomes "45°" and Ident becomes "GPS_12".
        /// </summary>
        public SatInfo(GSVSatData gsvData)
        {
            PRN = gsvData.prn.ToString();
            Elevation = gsvData.elevation.ToString() + "°";
            Azimuth = gsvData.azimuth.ToString() + "°";
            Strength = gsvData.strength.ToString();

            // For an unknown system the label falls back to the raw talker codes as characters,
            // e.g. talker1 71 gives "G"; with no talker it shows a long dash.
            if (SATSystems.Unknown == gsvData.system)
            {
                if (gsvData.talker1 != 0)
                {
                    System = Convert.ToChar(gsvData.talker1).ToString();
                    if (gsvData.talker2 != 0)
                    {
                        System += Convert.ToChar(gsvData.talker2).ToString();
                    }
                }
                else
                {
                    System = NMEAHelper.LONG_DASH;
                }
            }
            else
            {
                System = gsvData.system.ToString().ToUpper();
            }

            string name = "/Images/img_flag_";
            switch (gsvData.system)
            {
                case SATSystems.GPS:
                    name += "usa";
                    break;

                case SATSystems.GLONASS:
                    name += "russia";
                    break;

                case SATSystems.SBAS:
                    name += "sbas";
                    break;

                case SATSystems.Galileo:
                    name += "europe";
                    break;

                case SATSystems.Beidou:
                    name += "china";
                    break;

                case SATSystems.Quasi_Zenit:
                    name += "japan";
                    break;

                case SATSystems.IRNSS:
                    name += "india";
                    break;

                // Unlisted systems, including Unknown, get the same flag image as GPS.
                default:
                    name += "usa";
                    break;
            }

            SystemIcon = name + ".png";
            name = "/Images/img_gnss_";
            InUseIcon = name + (gsvData.inUse ? "used.png" : "view.png");
            Ident = System + "_" + PRN;
        }

        public string PRN { get; private set; }
        public string Elevation { get; private set; }
        public string Azimuth { get; private set; }
        public string Strength { get; private set; }
        public string System { get; private set; }
        public string SystemIcon { get; private set; }
        public string InUseIcon { get; private set; }
        public string Ident { get; private set; }
    }

    public class ObservableSatList : ObservableCollection<SatInfo>
    {
        class SatCmp : IComparer<SatInfo>
        {
            /// <summary>
            /// Descending order, so the strongest signal comes first. Strength is compared as a number.
            /// </summary>
            public int Compare(SatInfo c1, SatInfo c2)
            {
                return int.Parse(c2.Strength).CompareTo(int.Parse(c1.Strength));
            }
        }

        /// <summary>
        /// Rebuilds the rows in place: sorts new entries into the scratch list, overwrites existing
        /// slots, appends extra ones and trims the tail. With 5 old rows and 3 new, rows 0 to 2 are
        /// replaced and rows 4 then 3 are removed.
        /// </summary>
        public void SetSatellites(GSVString gsv)
        {
            m_SatList.Clear();

            ushort cnt = gsv.SatellitesInView;
            ushort i;
            for (i = 0; i < cnt; i++)
            {
                GSVSatData satData;
                // Entries that GetSatelliteInfo rejects are skipped, so the list can hold fewer
                // rows than SatellitesInView.
                if (gsv.GetSatelliteInfo(i, out satData))
                {
                    m_SatList.Add(new SatInfo(satData));
                }
            }

            m_SatList.Sort(m_SatCmpFunc);

            int newCnt = m_SatList.Count;
            int j;
            for (j = 0; j < newCnt; j++)
            {
                if (j < this.Count)
                {
                    SetItem(j, m_SatList[j]);
                }
                else
                {
                    InsertItem(j, m_SatList[j]);
                }
            }

            // Removes from the end so the remaining indices stay valid while trimming.
            while (this.Count > newCnt)
            {
                RemoveItem(this.Count - 1);
            }
        }

        public void ClearSatellites()
        {
            ClearItems();
        }

        private SatCmp m_SatCmpFunc = new SatCmp();
        /// <summary>
        /// Scratch list reused on every call; it is cleared first, and its SatInfo objects are the
        /// same ones placed in the collection.
        /// </summary>
        private List<SatInfo> m_SatList = new List<SatInfo>();
    }
}
