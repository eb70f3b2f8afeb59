namespace valrarix
{
    /// <summary>The output forwarding natives of the reader server (IpcNMEAServer.cs's forwarding members call them).</summary>
    internal unsafe partial struct CNMEAServer
    {
        internal static bool startNmeaForwarding(CIpcNMEAServer* p, CSerialMode* port, bool ggaOnly)
        {
            NmeaServer s = Heap.Get<NmeaServer>(p);
            return s != null && port != null && s.ForwardNmea(CSerialMode.Data(port), ggaOnly);
        }

        internal static void stopNmeaForwarding(CIpcNMEAServer* p)
        {
            Heap.Get<NmeaServer>(p)?.ForwardNmea(null, false);
        }
    }
}
