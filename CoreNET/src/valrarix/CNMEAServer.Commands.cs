namespace valrarix
{
    /// <summary>
    /// The receiver command functions of the server that IpcNMEAServer calls.
    /// </summary>
    internal unsafe partial struct CNMEAServer
    {
        /// <summary>
        /// A new copy of the detected board's command, owned by the caller; null if none.
        /// </summary>
        internal static CDeviceCommand* getCurDeviceCmd(CIpcNMEAServer* p)
        {
            DeviceCmd board = Heap.Get<NmeaServer>(p)?.DetectedBoard;
            return board == null ? null : CDeviceCommand.New(board);
        }

        internal static void killDeviceCmd(CIpcNMEAServer* p)
        {
            Heap.Get<NmeaServer>(p)?.KillCommand();
        }

        internal static bool autoDetectDeviceConnected(CIpcNMEAServer* p, char* boardsPath)
        {
            NmeaServer server = Heap.Get<NmeaServer>(p);
            return server != null && server.DetectBoardOnConnect(boardsPath == null ? null : new string(boardsPath));
        }
    }
}
