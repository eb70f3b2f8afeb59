/*
 * Creates an NmeaClient for its IpcNMEAClient owner on the managed heap and forwards start, stop
 * and notification calls to it by pointer. None of these functions checks the lookup, so each p
 * must still be live.
 */
using CoreNET;

namespace valrarix
{
    /// <summary>The client functions; the managed object behind CIpcNMEAClient* is the NmeaClient.</summary>
    internal unsafe partial struct CIpcNMEAClient
    {
        internal static CIpcNMEAClient* Create(IpcNMEAClient owner) { return Heap.New<CIpcNMEAClient>(new NmeaClient(owner)); }
        internal static void Delete(CIpcNMEAClient* p) { Heap.Delete(p); }
        internal static bool startClient(CIpcNMEAClient* p, string host, ushort port) { return Heap.Get<NmeaClient>(p).Start(host, port); }
        internal static void stopClient(CIpcNMEAClient* p) { Heap.Get<NmeaClient>(p).Stop(); }
        /// <summary>
        /// Group and sub are passed through unchanged, and NmeaClient's result is returned as it
        /// is.
        /// </summary>
        internal static bool setNotifications(CIpcNMEAClient* p, uint group, uint sub) { return Heap.Get<NmeaClient>(p).SetNotifications(group, sub); }
        internal static bool clearNotifications(CIpcNMEAClient* p, uint group, uint sub) { return Heap.Get<NmeaClient>(p).ClearNotifications(group, sub); }
    }
}
