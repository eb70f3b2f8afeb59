/*
 * Maps the reader functions on a CIpcNMEAServer handle one to one onto the NmeaServer that Create
 * pairs with it. Each call looks the server up again through Heap.Get. Create must come before any
 * of these functions and Delete after the last one.
 */
using System;
using CoreNET;

namespace valrarix
{
    /// <summary>
    /// The reader members of the server: its listener, its inputs, parsing and the data log. They take
    /// the CIpcNMEAServer* that IpcNMEAServer holds; the managed object behind it is the NmeaServer.
    /// </summary>
    internal unsafe partial struct CNMEAServer
    {
        private static NmeaServer Server(CIpcNMEAServer* p) { return Heap.Get<NmeaServer>(p); }

        internal static bool startServer(CIpcNMEAServer* p, ushort port) { return Server(p).StartServer(port); }
        internal static void stopServer(CIpcNMEAServer* p) { Server(p).StopServer(); }
        /// <summary>
        /// The source is cast by its numeric value from the CoreNET enum to DeviceEnums.Sources, so
        /// the two enums must keep the same values.
        /// </summary>
        internal static DeviceEnums.Sources getInputSource(CIpcNMEAServer* p) { return (DeviceEnums.Sources)Server(p).InputSource; }
        internal static bool getParseNmeaAscii(CIpcNMEAServer* p) { return Server(p).ParseNmeaAscii; }
        internal static void setParseNmeaAscii(CIpcNMEAServer* p, bool value) { Server(p).ParseNmeaAscii = value; }
        internal static byte getParseBinary(CIpcNMEAServer* p) { return Server(p).ParseBinary; }
        internal static void stopReader(CIpcNMEAServer* p) { Server(p).StopReader(); }
        internal static void pauseReader(CIpcNMEAServer* p, bool pause) { Server(p).PauseReader(pause); }

        internal static bool startFileReader(CIpcNMEAServer* p, char* path, bool replay, uint readCount)
        {
            return Server(p).StartFileReader(new string(path), replay, readCount);
        }

        internal static uint saveNmeaDataLog(CIpcNMEAServer* p, char* path, bool addTimestamp)
        {
            // Only the path is converted here; a null path stays null.
            return Server(p).SaveDataLog(path == null ? null : new string(path), addTimestamp);
        }
    }
}

namespace valrarix
{
    internal unsafe partial struct CIpcNMEAServer
    {
        /// <summary>
        /// Each handle gets its own NmeaServer; Delete releases the pairing made here.
        /// </summary>
        internal static CIpcNMEAServer* Create() { return Heap.New<CIpcNMEAServer>(new NmeaServer()); }
        internal static void Delete(CIpcNMEAServer* p) { Heap.Delete(p); }
    }
}
