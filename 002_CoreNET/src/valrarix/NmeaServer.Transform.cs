using System;
using CoreNET;

namespace valrarix
{
    /// <summary>
    /// The server's local transformation: while a reference system is set and the transformation
    /// mode is not GgaOrg (GGATransformModes.None), each GGA line of the input is transformed (WGS84 → datum → projection), the local offset and antenna height are
    /// applied, and a PTL sentence with the local coordinate goes to the clients.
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
            m_Transform.TransMode = transMode;
            m_Transform.FixMode = fixMode;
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
                if (!m_TransformHooked)
                {
                    LineReceived += TransformLine;
                    m_TransformHooked = true;
                }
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
            RefSys system = m_Transform.System;
            if (system == null || m_Transform.TransMode == CNMEAManager.TransModes.GgaOrg || line.Length < 7 || line[0] != '$' || SentenceType(line) != "GGA")
            {
                return;
            }
            if (!ReadGGA(line, out double latitude, out double longitude, out double altitude, out double separation))
            {
                return;
            }
            string ptl = TransformGGA(system, line, latitude, longitude, altitude, separation);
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
        /// plus the offset height, minus the antenna height. Null if the system cannot project it.
        /// </summary>
        private unsafe string TransformGGA(RefSys system, string gga, double latitude, double longitude, double altitude, double separation)
        {
            double ellipsoidal = altitude + separation;
            if (!system.ToLocal(latitude, longitude, ellipsoidal, out double northing, out double easting))
            {
                return null;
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
            northing += CCoord.GetX(offset);
            easting += CCoord.GetY(offset);
            height += CCoord.GetZ(offset) - m_Transform.AntennaHeight;
            return CPTLString.Format(gga, northing, easting, height, (RTCMFixModes)m_Transform.FixMode, 0.0);
        }
    }
}
