namespace valrarix
{
    /// <summary>The transformation natives of the reader server (IpcNMEAServer.cs's transformation members call them).</summary>
    internal unsafe partial struct CNMEAServer
    {
        /// <summary>The active system (owned by the server), null if none.</summary>
        internal static CRefSystem* getLocalReferenceSystem(CIpcNMEAServer* p)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            return s == null ? null : s.LocalReferenceSystem;
        }

        internal static bool setLocalReferenceSystem(CIpcNMEAServer* p, char* file, char* systemName)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            return s != null && file != null && systemName != null && s.SetLocalReferenceSystem(new string(file), new string(systemName));
        }

        /// <summary>The local offset (X northing, Y easting, Z height; owned by the server).</summary>
        internal static CCoord* getLocalOffset(CIpcNMEAServer* p)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            return s == null ? null : s.LocalOffset;
        }

        internal static double getAntennaHeight(CIpcNMEAServer* p)
        {
            return Heap.Get<NmeaServer>(p)?.AntennaHeight ?? 0.0;
        }

        internal static void setAntennaHeight(CIpcNMEAServer* p, double value)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            if (s != null)
            {
                s.AntennaHeight = value;
            }
        }

        internal static void setLocalTransformationMode(CIpcNMEAServer* p, CNMEAManager.TransModes transMode, RTCMEnums.FixModes fixMode)
        {
            Heap.Get<NmeaServer>(p)?.SetLocalTransformationMode(transMode, fixMode);
        }

        internal static void setRTCMReferenceSystemPath(CIpcNMEAServer* p, char* path)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            if (s != null)
            {
                s.RtcmRefSystemPath = path == null ? null : new string(path);
            }
        }

        /// <summary>Loads the geoid grid file; a null path switches the geoid off.</summary>
        internal static uint setGeoidHeightsFile(CIpcNMEAServer* p, char* path)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            return s == null ? ErrorTexts.FAILED : s.SetGeoidHeightsFile(path == null ? null : new string(path));
        }

        /// <summary>Converts a geoid file of the given type into a grid file; its path goes to resultFile.</summary>
        internal static uint importGeoidHeightsFile(CIpcNMEAServer* p, char* path, CGeoidFile.FileTypes type, out string resultFile)
        {
            resultFile = null;
            if (Heap.Get<NmeaServer>(p) == null || path == null)
            {
                return ErrorTexts.FAILED;
            }
            return GeoidGrid.ImportGsf(new string(path), out resultFile);
        }
    }
}
