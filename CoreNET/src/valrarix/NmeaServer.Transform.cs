using System;
using CoreNET;

namespace valrarix
{
    /// <summary>
    /// The server's local transformation: while the transformation mode is not GgaOrg
    /// (GGATransformModes.None), each GGA line of the input is transformed (WGS84 → datum → projection)
    /// into the user's reference system (UserSys, UserFix) or the one the RTCM stream sends (RtcmSys,
    /// RtcmFix), the RTCM residuals (fix modes), the local offset and antenna height are applied, and a
    /// PTL sentence with the local coordinate goes to the clients.
    /// </summary>
    internal sealed partial class NmeaServer
    {
        /// <summary>The transformation settings; frees its native objects when the server is gone.</summary>
        private sealed unsafe class TransformState
        {
            internal RefSys System;
            internal CRefSystem* pSystem;
            internal readonly CCoord* pOffset = CCoord.Create(0.0, 0.0, 0.0);
            internal double AntennaHeight;
            internal GeoidGrid Geoid;
            internal CNMEAManager.TransModes TransMode;
            internal RTCMEnums.FixModes FixMode;
            internal string RtcmRefSystemPath;
            internal readonly RtcmSystem Rtcm = new RtcmSystem();

            ~TransformState()
            {
                Heap.Delete(pSystem);
                Heap.Delete(pOffset);
            }
        }

        private readonly TransformState m_Transform = new TransformState();
        private bool m_TransformHooked;

        internal unsafe CRefSystem* LocalReferenceSystem { get { return m_Transform.pSystem; } }

        internal unsafe CCoord* LocalOffset { get { return m_Transform.pOffset; } }

        internal double AntennaHeight
        {
            get { return m_Transform.AntennaHeight; }
            set { m_Transform.AntennaHeight = value; }
        }

        internal string RtcmRefSystemPath
        {
            get { return m_Transform.RtcmRefSystemPath; }
            set { m_Transform.RtcmRefSystemPath = value; }
        }

        internal void SetLocalTransformationMode(CNMEAManager.TransModes transMode, RTCMEnums.FixModes fixMode)
        {
            lock (m_Transform)
            {
                m_Transform.TransMode = transMode;
                m_Transform.FixMode = fixMode;
                if (!m_TransformHooked)
                {
                    LineReceived += TransformLine;
                    m_TransformHooked = true;
                }
            }
        }

        /// <summary>Makes the system named systemName in file the active one; false (and none active) if it is not there.</summary>
        internal unsafe bool SetLocalReferenceSystem(string file, string systemName)
        {
            RefSys system = null;
            RefSysManager manager = new RefSysManager();
            if (manager.Load(file, false) == 0)
            {
                system = manager.Find(systemName)?.Copy();
            }
            manager.Dispose();
            lock (m_Transform)
            {
                Heap.Delete(m_Transform.pSystem);
                m_Transform.pSystem = CRefSystem.Create(system);
                m_Transform.System = system;
            }
            return system != null;
        }

        /// <summary>Loads the geoid grid (null: off, heights then come from the GGA); 0 or an error code.</summary>
        internal uint SetGeoidHeightsFile(string path)
        {
            GeoidGrid grid = null;
            uint error = path == null ? 0 : GeoidGrid.Load(path, out grid);
            m_Transform.Geoid = grid;
            return error;
        }

        private void TransformLine(string line)
        {
            if (m_Transform.TransMode == CNMEAManager.TransModes.GgaOrg || line.Length < 7 || line[0] != '$' || SentenceType(line) != "GGA")
            {
                return;
            }
            if (!ReadGGA(line, out double latitude, out double longitude, out double altitude, out double separation))
            {
                return;
            }
            string ptl = TransformGGA(line, latitude, longitude, altitude, separation);
            if (ptl != null)
            {
                Broadcast(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_PTL, ptl);
            }
        }

        /// <summary>The position of a valid GGA with a fix; false for any other line.</summary>
        private static unsafe bool ReadGGA(string line, out double latitude, out double longitude, out double altitude, out double separation)
        {
            latitude = longitude = altitude = separation = 0.0;
            CNMEAString* parsed = CNMEAString.Create(line);
            try
            {
                CGGAString* gga = (CGGAString*)parsed;
                if (!NativeNmeaStringBase.CNMEAString_IsValid(parsed) || (int)NativeNmeaStringBase.CGGAString_GPSQuality(gga) == 0)
                {
                    return false;
                }
                CCoordWGS84* position = NativeNmeaStringBase.CGGAString_Position(gga);
                latitude = NativeNmeaStringBase.CCoordWGS84_Latitude(position);
                longitude = NativeNmeaStringBase.CCoordWGS84_Longitude(position);
                altitude = NativeNmeaStringBase.CCoordWGS84_Altitude(position);
                separation = NativeNmeaStringBase.CGGAString_GeoidHeight(gga);
                return true;
            }
            finally
            {
                Heap.Delete(parsed);
            }
        }

        /// <summary>
        /// The PTL sentence for one GGA position: the ellipsoidal height is altitude + separation;
        /// the height is the geoid grid's orthometric height (or the GGA altitude without a grid),
        /// plus the offset height, minus the antenna height. RtcmFix adds the RTCM residual shift of
        /// the fix mode's components (XYZ all, XY north and east, Z height), UserFix its north and east.
        /// Null without a system for the mode, or if the system cannot project it.
        /// </summary>
        private unsafe string TransformGGA(string gga, double latitude, double longitude, double altitude, double separation)
        {
            CNMEAManager.TransModes mode = m_Transform.TransMode;
            RTCMEnums.FixModes fix = m_Transform.FixMode;
            bool user = mode == CNMEAManager.TransModes.UserSys || mode == CNMEAManager.TransModes.UserFix;
            RefSys system = user ? m_Transform.System : mode == CNMEAManager.TransModes.GgaOrg ? null : m_Transform.Rtcm.System;
            double ellipsoidal = altitude + separation;
            if (system == null || !system.ToLocal(latitude, longitude, ellipsoidal, out double northing, out double easting))
            {
                return null;
            }
            double shiftN = 0.0, shiftE = 0.0, shiftH = 0.0;
            if (mode == CNMEAManager.TransModes.RtcmFix || mode == CNMEAManager.TransModes.UserFix)
            {
                m_Transform.Rtcm.Shift(latitude, longitude, ellipsoidal, out double north, out double east, out double up);
                bool rtcmFix = mode == CNMEAManager.TransModes.RtcmFix;
                if (!rtcmFix || fix == RTCMEnums.FixModes.XYZ || fix == RTCMEnums.FixModes.XY)
                {
                    shiftN = north;
                    shiftE = east;
                }
                if (rtcmFix && (fix == RTCMEnums.FixModes.XYZ || fix == RTCMEnums.FixModes.Z))
                {
                    shiftH = up;
                }
            }
            double height = altitude;
            GeoidGrid geoid = m_Transform.Geoid;
            if (geoid != null)
            {
                double undulation = geoid.Undulation(latitude, longitude);
                if (!double.IsNaN(undulation))
                {
                    height = ellipsoidal - undulation;
                }
            }
            CCoord* offset = m_Transform.pOffset;
            northing += CCoord.GetX(offset) + shiftN;
            easting += CCoord.GetY(offset) + shiftE;
            height += CCoord.GetZ(offset) - m_Transform.AntennaHeight + shiftH;
            return CPTLString.Format(gga, northing, easting, height, (RTCMFixModes)fix, shiftN * 1000, shiftE * 1000, shiftH * 1000);
        }

        /// <summary>
        /// One RTCM message of the NTRIP stream: when it completes or changes the RTCM reference
        /// system, the clients get it as a RefSys.csl line (country "RTCM"), and it is saved in the
        /// RTCM reference system file (EpsgSys.xml form; one of the same name replaced) if one is set.
        /// </summary>
        private void RtcmMessage(byte[] message)
        {
            RefSys system = m_Transform.Rtcm.Add(message);
            if (system == null)
            {
                return;
            }
            Broadcast(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_RTCM_REFSYS, system.Country + ";" + system.Name + ";" + system.Wkt);
            string path = m_Transform.RtcmRefSystemPath;
            if (path != null)
            {
                using (RefSysManager manager = new RefSysManager())
                {
                    uint error = manager.Load(path, false);
                    if (error == 0 || error == ErrorTexts.TRS_FILE_NOT_FOUND)
                    {
                        manager.Add(system.Copy());
                        manager.Save(path);
                    }
                }
            }
        }
    }
}
