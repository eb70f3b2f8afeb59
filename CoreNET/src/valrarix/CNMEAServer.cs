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

        internal static bool PtrMethPointer_startServer(CIpcNMEAServer* p, ushort port) { return Server(p).StartServer(port); }
        internal static void PtrMethPointer_stopServer(CIpcNMEAServer* p) { Server(p).StopServer(); }
        internal static DeviceEnums.Sources PtrMethPointer_getInputSource(CIpcNMEAServer* p) { return (DeviceEnums.Sources)Server(p).InputSource; }
        internal static bool PtrMethPointer_getParseNmeaAscii(CIpcNMEAServer* p) { return Server(p).ParseNmeaAscii; }
        internal static void PtrMethPointer_setParseNmeaAscii(CIpcNMEAServer* p, bool value) { Server(p).ParseNmeaAscii = value; }
        internal static byte PtrMethPointer_getParseBinary(CIpcNMEAServer* p) { return Server(p).ParseBinary; }
        internal static void PtrMethPointer_stopReader(CIpcNMEAServer* p) { Server(p).StopReader(); }
        internal static void PtrMethPointer_pauseReader(CIpcNMEAServer* p, bool pause) { Server(p).PauseReader(pause); }

        internal static bool PtrMethPointer_startFileReader(CIpcNMEAServer* p, char* path, bool replay, uint readCount)
        {
            return Server(p).StartFileReader(new string(path), replay, readCount);
        }

        internal static uint PtrMethPointer_saveNmeaDataLog(CIpcNMEAServer* p, char* path, bool addTimestamp)
        {
            return Server(p).SaveDataLog(path == null ? null : new string(path), addTimestamp);
        }
    }
}

namespace valrarix
{
    internal unsafe partial struct CIpcNMEAServer
    {
        internal static CIpcNMEAServer* Create() { return Heap.New<CIpcNMEAServer>(new NmeaServer()); }
        internal static void Delete(CIpcNMEAServer* p) { Heap.Delete(p); }
    }
}
