namespace CoreNET
{
    //=========================================================================
    // class IpcGrpCMN
    //=========================================================================
    public class IpcGrpCMN
    {
        // empty group message, not evaluation
        public const uint SUB_GRP_NONE = 0x00000000;
        // group messages to any subscribers
        public const uint SUB_GRP_ALL = 0xFFFFFFFF;
    };
    //=========================================================================
    // class IpcGrpSTATUS
    //=========================================================================
    public class IpcGrpSTATUS
    {
        /// System buffer status messages ==========================================
		/// input stream was opened
        public const uint SUB_STATUS_INPUT_OPENED = 0x00000001;
		/// input stream was closed
        public const uint SUB_STATUS_INPUT_CLOSED = 0x00000002;
		/// NTRIP was correctly opened
        public const uint SUB_STATUS_NTRIP_OPENED = 0x00000008;
		/// NTRIP was closed
        public const uint SUB_STATUS_NTRIP_CLOSED = 0x00000010;
		/// NTRIP connection failued
        public const uint SUB_STATUS_NTRIP_FAILED = 0x00000020;
        /// received corrupt data from receiver (no NMEA...)
        public const uint SUB_STATUS_DATA_MISSING = 0x00000040;
        /// RTCM reference system changed (normal trams...)
        public const uint SUB_STATUS_RTCM_REFSYS = 0x00000080;
        /// USB stream config changed
        public const uint SUB_STATUS_DEV_BAUDRATES = 0x00000100;
        /// <summary>
        /// Each constant in this class is a distinct bit, so several status events can be combined
        /// with bitwise OR in one uint mask.
        /// </summary>
        public const uint SUB_STATUS_NMEA_MISSING = 0x00000200;
    };
    //=========================================================================
    // class IpcGrpRAW
    //=========================================================================
    public class IpcGrpRAW
    {
        /// Raw stream config ==============================================
        public const uint SUB_RAW_PORT = 0x00000001;
        /// <summary>
        /// Single-bit values. A subscriber combines them with OR, and SUB_GRP_ALL matches every one
        /// of them.
        /// </summary>
        public const uint SUB_RAW_FILE = 0x00000002;
        public const uint SUB_RAW_USB = 0x00000004;
        public const uint SUB_RAW_BLUETOOTH = 0x00000008;
        public const uint SUB_RAW_TCPIP = 0x00000010;

        public const uint SUB_RAW_EXTERNAL = 0x00000020;
        public const uint SUB_RAW_SEND_ECHO = 0x00000040;
        /// Send correct data complete formatted
        public const uint SUB_RAW_FORMATTED = 0x00000080;   
    };
    //=========================================================================
    // class IpcGrpNMEA
    //=========================================================================
    public class IpcGrpNMEA
    {
        /// NMEA protocol and navigation data ======================================
        /// Send other data ignore above NMEA msg
        public const uint SUB_NMEA_NMEA = 0x00000001;
        /// <summary>
        /// Each NMEA sentence type takes its own bit. A new type must use an unused power of two,
        /// or subscriptions will overlap.
        /// </summary>
        public const uint SUB_NMEA_GGA = 0x00000002;
        public const uint SUB_NMEA_GLL = 0x00000004;
        public const uint SUB_NMEA_GSA = 0x00000008;
        public const uint SUB_NMEA_GSV = 0x00000010;
        public const uint SUB_NMEA_GSV_CYCLE = 0x00000020;
        public const uint SUB_NMEA_GST = 0x00000040;
        public const uint SUB_NMEA_ZDA = 0x00000080;
        public const uint SUB_NMEA_RMC = 0x00000100;
        public const uint SUB_NMEA_HDT = 0x00000200;

        /// <summary>
        /// The proprietary string types continue the same bit sequence after the standard
        /// sentences.
        /// </summary>
        public const uint SUB_NMEA_PTL = 0x00000400;
        public const uint SUB_NMEA_NOV = 0x00000800;
        public const uint SUB_NMEA_UBX = 0x00001000;
    };
    //=========================================================================
    // class IpcGrpRTCM
    //=========================================================================
    public class IpcGrpRTCM
    {
        /// RTCM protocol ==========================================================
        /// Send RTCM header and raw binary data for debugging
        public const uint SUB_RTCM_RAW_DATA = 0x00000001;
        /// Send also RTCM message list in each data package
        public const uint SUB_RTCM_MSG_LIST = 0x00000002;
    };
    //=========================================================================
    // class IpcGrpCommand
    //=========================================================================
    public class IpcGrpCommand
    {
        /// receiver commando sent to receiver board
        public const uint SUB_CMD_SENT = 0x00000001;
        /// <summary>
        /// Distinct bits, so the sent, acknowledged, rejected and board-detected events can be
        /// subscribed to independently.
        /// </summary>
        public const uint SUB_CMD_ACK = 0x00000002;
        public const uint SUB_CMD_NAK = 0x00000004;
        public const uint SUB_CMD_BOARD_DETECTED = 0x00000008;
    };
    //=========================================================================
    // class IpcGrpOUTPUT
    //=========================================================================
    public class IpcGrpOUTPUT
    {
        /// position for the location provider: the GGA sentence with the chosen height
        public const uint SUB_OUT_POSITION = 0x00000001;
    };
}
