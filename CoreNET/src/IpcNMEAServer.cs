/*
 * Wraps native serial, TCP/IP, NMEA-server and licence objects from valrarix in disposable managed
 * classes that expose them through properties and methods. Each handle base class keeps one native
 * pointer, returned by GetNativePtr. The derived classes pass that pointer straight into static
 * native calls, so each read or write goes to native state rather than to a managed copy. Strings
 * cross the boundary as unmanaged UTF-16 buffers, or ANSI buffers for the NTRIP credentials, and
 * each buffer is freed right after its call. .NET enums are mapped case by case to native enums.
 * IpcNMEAServer takes SerialMode, TcpIpMode and DeviceCommand objects and hands their native
 * pointers to its readers, forwarders and command sender.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace CoreNET
{
    #region CoreElement
    public partial class NativeHandleBase : IDisposable
    {
        bool m_Destroy = false;
        bool m_LogTrace = false;

        /// <summary>
        /// The native serial settings object behind this wrapper. It starts null, and GetNativePtr
        /// returns it unchanged, so the SerialMode members pass whatever it holds to native calls
        /// without checking it first.
        /// </summary>
        unsafe valrarix.CSerialMode* m_pNative = null;
        internal unsafe valrarix.CSerialMode* GetNativePtr() { return m_pNative; }

        internal virtual void OnPreDestroyNative() { }


        /// <summary>
        /// The public Dispose sends true here, which takes the ReleaseManaged path. False takes the
        /// ReleaseNative path alone. Overrides in derived classes get the same flag.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool bDisposing)
        {
            if (bDisposing)
            {
                // ReleaseManaged frees the native object as well, since the finalizer is suppressed.
                ReleaseManaged();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize runs only after Dispose(true) returns. If Dispose(true) throws,
            // finalization of this object is not suppressed.
            GC.SuppressFinalize(this);  // Disposing has been done.
        }// Dispose(bool disposing) executes in two distinct scenarios.
    }
    #endregion
    #region SerialMode

    /// <summary>
    /// Serial port settings held in a native CSerialMode. Each property reads or writes the native
    /// object directly, so a value read back is whatever native stored, after any enum mapping
    /// below.
    /// </summary>
    public class SerialMode : NativeHandleBase
    {
        // IO.Ports.SerialPort();
        //   PortName:
        //     The named port that SerialPort does open.

        public SerialMode() { }

        public unsafe string PortName
        {
            get
            {
                // new string(char*) copies the native null-terminated text up to its terminator. A
                // null pointer from native gives String.Empty.
                return new string(valrarix.CSerialMode.getPortName(GetNativePtr()));
            }
            set
            {
                if (null != value)
                {
                    // A non-null name is copied into an unmanaged UTF-16 buffer. That buffer is
                    // freed as soon as setPortName returns, so the pointer is valid only during
                    // that call. A null name reaches native as a null pointer.
                    IntPtr ptrStr = Marshal.StringToHGlobalUni(value);
                    valrarix.CSerialMode.setPortName(GetNativePtr(), (char*)ptrStr.ToPointer());
                   Marshal.FreeHGlobal(ptrStr);
                }
                else valrarix.CSerialMode.setPortName(GetNativePtr(), (char*)0);
            }
        }

        /// <summary>
        /// BaudRate: get the baud rate.
        /// BaudRate: set the baud rate.
        /// </summary>
        //
        // Summary:
        //     The gets or sets the serial baud rate.
        //
        // Returns:
        //     The baud rate in bits per second.
        public unsafe uint BaudRate
        {
            // The value goes to native unchanged, with no range check here. For example, 12345 is
            // sent as 12345.
            get { return valrarix.CSerialMode.getBaudRateDeviceMode(GetNativePtr()); }
            set { valrarix.CSerialMode.setBaudRateDeviceMode(GetNativePtr(), value); }
        }

        //
        // Summary:
        //     Gets the standard data bits per byte.
        //
        // Returns:
        //     The data bits per byte.
        public unsafe byte DataBits
        {
            get
            {
                // The native data-bits value is narrowed to a byte. For example, 8 stays 8, but
                // anything above 255 would keep only its low byte.
                return (byte)valrarix.CSerialMode.getDataBitsDeviceMode(GetNativePtr());
            }
            set
            {
                valrarix.CSerialMode.setDataBitsDeviceMode(GetNativePtr(), value);
            }
        }

        //
        // Summary:
        //     The gets or sets the standared number of stopbits per byte.
        //
        // Returns:
        //     One of the System.IO.Ports.StopBits values.
        public unsafe System.IO.Ports.StopBits StopBits
        {
            get
            {
                // Any native stop-bits value other than the three listed reads back as
                // StopBits.None.
                switch (valrarix.CSerialMode.getStopBitsDeviceMode(GetNativePtr()))
                {
                    case valrarix.CDeviceMode.StopBits.One: return System.IO.Ports.StopBits.One;
                    case valrarix.CDeviceMode.StopBits.OnePointFive: return System.IO.Ports.StopBits.OnePointFive;
                    case valrarix.CDeviceMode.StopBits.Two: return System.IO.Ports.StopBits.Two;
                }
                return System.IO.Ports.StopBits.None;
            }
            set   // use CDeviceMode enums 
            {
                valrarix.CSerialMode* pCSM = GetNativePtr();
                // StopBits.None or an undefined value makes no native call, so the stored stop
                // bits stay as they were. For example, setting Two and then None still reads back
                // Two. This differs from Parity and FlowControl, which store None.
                switch (value)
                {
                    case System.IO.Ports.StopBits.One: valrarix.CSerialMode.setStopBitsDeviceMode(pCSM, valrarix.CDeviceMode.StopBits.One); break;
                    case System.IO.Ports.StopBits.Two: valrarix.CSerialMode.setStopBitsDeviceMode(pCSM, valrarix.CDeviceMode.StopBits.Two); break;
                    case System.IO.Ports.StopBits.OnePointFive: valrarix.CSerialMode.setStopBitsDeviceMode(pCSM, valrarix.CDeviceMode.StopBits.OnePointFive); break;
                    default: 
                        break; // do nothing
                }
            }
        }

        /// <summary>
        /// The gets or sets parity-checking protocol.
        /// </summary>
        /// Returns:
        ///     The Parity checking protocol.
        public unsafe System.IO.Ports.Parity Parity
        {
            get
            {
                // Any native parity value not listed here, including None, reads back as
                // Parity.None.
                switch (valrarix.CSerialMode.getParityDeviceMode(GetNativePtr()))
                {
                    case valrarix.CDeviceMode.Parities.Odd: return System.IO.Ports.Parity.Odd;
                    case valrarix.CDeviceMode.Parities.Even: return System.IO.Ports.Parity.Even;
                    case valrarix.CDeviceMode.Parities.Mark: return System.IO.Ports.Parity.Mark;
                    case valrarix.CDeviceMode.Parities.Space: return System.IO.Ports.Parity.Space;
                }
                return System.IO.Ports.Parity.None;
            }
            set
            {
                valrarix.CSerialMode* pCSM = GetNativePtr();
                switch (value)
                {
                    case System.IO.Ports.Parity.Odd: valrarix.CSerialMode.setParityDeviceMode(pCSM, valrarix.CDeviceMode.Parities.Odd); break;
                    case System.IO.Ports.Parity.Even: valrarix.CSerialMode.setParityDeviceMode(pCSM, valrarix.CDeviceMode.Parities.Even); break;
                    case System.IO.Ports.Parity.Mark: valrarix.CSerialMode.setParityDeviceMode(pCSM, valrarix.CDeviceMode.Parities.Mark); break;
                    case System.IO.Ports.Parity.Space: valrarix.CSerialMode.setParityDeviceMode(pCSM, valrarix.CDeviceMode.Parities.Space); break;
                    // Parity.None and any undefined Parity value both store None.
                    default: valrarix.CSerialMode.setParityDeviceMode(pCSM, valrarix.CDeviceMode.Parities.None); break;
                }
            }
        }

        public unsafe FlowCtrl FlowControl
        {
            get
            {
                // Any native flow-control value other than Hardware, Software and Both reads back
                // as FlowCtrl.None.
                switch (valrarix.CSerialMode.getFlowControlDeviceMode(GetNativePtr()))
                {
                    case valrarix.CDeviceMode.FlowCtrls.Hardware: return FlowCtrl.Hardware;
                    case valrarix.CDeviceMode.FlowCtrls.Software: return FlowCtrl.Software;
                    case valrarix.CDeviceMode.FlowCtrls.Both: return FlowCtrl.Both;
                }
                return FlowCtrl.None;
            }
            set
            {
                valrarix.CSerialMode* pCSM = GetNativePtr();
                switch (value)
                {
                    case FlowCtrl.Hardware: valrarix.CSerialMode.setFlowControlDeviceMode(pCSM, valrarix.CDeviceMode.FlowCtrls.Hardware); break;
                    case FlowCtrl.Software: valrarix.CSerialMode.setFlowControlDeviceMode(pCSM, valrarix.CDeviceMode.FlowCtrls.Software); break;
                    case FlowCtrl.Both: valrarix.CSerialMode.setFlowControlDeviceMode(pCSM, valrarix.CDeviceMode.FlowCtrls.Both); break;
                    // FlowCtrl.None and any undefined value both store None, so the getter then
                    // returns FlowCtrl.None.
                    default: valrarix.CSerialMode.setFlowControlDeviceMode(pCSM, valrarix.CDeviceMode.FlowCtrls.None); break;
                }
            }
        }

        /// <summary>
        /// Reports native isValidCSerialMode for this object. U1 marshals the bool as a single
        /// byte.
        /// </summary>
        public unsafe bool IsValid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return valrarix.CSerialMode.isValidCSerialMode(GetNativePtr()); }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsSamePort(SerialMode mode)
        {
            if (null != mode)
            {
                // Compares the PortName of both objects ignoring case under the current culture,
                // so "com3" and "COM3" count as the same port. A null mode gives false without
                // touching native.
                return 0 == String.Compare(PortName, mode.PortName, true);
            }
            return false;
        }

        /// <summary>
        /// Writes the numeric value of the BaudRates member through the same native setter that
        /// BaudRate uses. BaudRate then reads back that number.
        /// </summary>
        public unsafe void SetBaudRate(BaudRates br)
        { valrarix.CSerialMode.setBaudRateDeviceMode(GetNativePtr(), (uint)br); }
    }


    #endregion
    // --------------------------------------------------------------
    #region TcpIpMode
    public partial class TcpIpModeBase : IDisposable
    {
        bool m_Destroy = false;
        bool m_LogTrace = false;

        /// <summary>
        /// The native TCP/IP settings object behind this wrapper. It starts null and is passed to
        /// native calls unchecked by the TcpIpMode members.
        /// </summary>
        unsafe valrarix.CTcpIpMode* m_pNative = null;
        internal unsafe valrarix.CTcpIpMode* GetNativePtr() { return m_pNative; }

        internal virtual void OnPreDestroyNative() { }


        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool bDisposing)
        {
            if (bDisposing)
            {
                ReleaseManaged();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);  // Disposing has been done.
        }// Dispose(bool disposing) executes in two distinct scenarios.
    }

    // --------------------------------------------------------------

    public class TcpIpMode : TcpIpModeBase
    {
        public TcpIpMode() { }

        public unsafe string HostName
        {
            get
            {
                // Returns "" unless native isHostNameValid reports true. An unset host therefore
                // reads as an empty string rather than null.
                if (valrarix.CTcpIpMode.isHostNameValid(GetNativePtr()))
                    return new string(valrarix.CTcpIpMode.getHostName(GetNativePtr()));
                return string.Empty;
            }
            set
            {
                if (null != value)
                {
                    // A non-null host name is copied into a temporary UTF-16 buffer, freed right
                    // after setHostName. Null reaches native as a null pointer.
                    IntPtr ptrStr = Marshal.StringToHGlobalUni(value);
                    valrarix.CTcpIpMode.setHostName(GetNativePtr(), (char*)ptrStr.ToPointer());
                    Marshal.FreeHGlobal(ptrStr);
                }
                else valrarix.CTcpIpMode.setHostName(GetNativePtr(), (char*)0);

            }
        }

        public unsafe string IpAddress
        {
            get
            {
                // Gated by the same isHostNameValid check as HostName. Whenever that check is
                // false, this returns "" regardless of any address stored.
                if (valrarix.CTcpIpMode.isHostNameValid(GetNativePtr()))
                    return new string(valrarix.CTcpIpMode.getIpAddress(GetNativePtr()));
                return string.Empty;
            }
            set
            {
                if (null != value)
                {
                    IntPtr ptrStr = Marshal.StringToHGlobalUni(value);
                    valrarix.CTcpIpMode.setIpAddress(GetNativePtr(), (char*)ptrStr.ToPointer());
                    Marshal.FreeHGlobal(ptrStr);
                }
                else valrarix.CTcpIpMode.setIpAddress(GetNativePtr(), (char*)0);

            }
        }

        /// <summary>
        /// The ushort type limits the port number to 0–65535. The value goes to native unchanged.
        /// </summary>
        public unsafe ushort PortNr
        {
            get { return valrarix.CTcpIpMode.getPortNr(GetNativePtr()); }
            set { valrarix.CTcpIpMode.setPortNr(GetNativePtr(), value); }
        }

        public unsafe uint ConnectTimeout
        {
            // The timeout is passed to and from native unchanged, with no range check here.
            get { return valrarix.CTcpIpMode.getConnectTimeout(GetNativePtr()); }
            set { valrarix.CTcpIpMode.setConnectTimeout(GetNativePtr(), value); }
        }

        public unsafe void Deserialize(string mode)
        {
            // Non-null text is handed to native deserialize through a temporary UTF-16 buffer.
            // Null calls deserializeDefault instead of passing a null pointer.
            if (null != mode)
            {
                IntPtr ptrStr = Marshal.StringToHGlobalUni(mode);
                valrarix.CTcpIpMode.deserialize(GetNativePtr(), (char*)ptrStr.ToPointer());
                Marshal.FreeHGlobal(ptrStr);
            }
            else valrarix.CTcpIpMode.deserializeDefault(GetNativePtr());
        }
    }
    #endregion

    public unsafe partial class IpcNMEAServerBase : IDisposable
    {
        bool m_Destroy = false;
        bool m_LogTrace = false;

        /// <summary>
        /// The native server object behind this wrapper. Each IpcNMEAServer method and property
        /// checks HasValidPtr before using it.
        /// </summary>
        unsafe valrarix.CIpcNMEAServer* m_pNative = null;
        internal unsafe valrarix.CIpcNMEAServer* GetNativePtr() { return m_pNative; }

        internal virtual void OnPreDestroyNative() { }


        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool bDisposing)
        {
            if (bDisposing)
            {
                ReleaseManaged();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);  // Disposing has been done.
        }// Dispose(bool disposing) executes in two distinct scenarios.
    }

    public unsafe partial class IpcNMEAServer : IpcNMEAServerBase
    {
        public IpcNMEAServer() : base() { }

        public unsafe EDeviceSources InputSource
        {
            get
            {
                // Casts the native input source to EDeviceSources by number. Without a valid
                // pointer it reports Offline rather than throwing.
                if (HasValidPtr())
                    return (EDeviceSources)valrarix.CNMEAServer.getInputSource(GetNativePtr());
                return EDeviceSources.Offline;
            }
        }

        public unsafe RefSystem LocalReferenceSystem
        {
            get
            {
                // Each read builds a new RefSystem around the native result. Without a valid
                // pointer the result is null.
                if (HasValidPtr())
                    return (new RefSystem(valrarix.CNMEAServer.getLocalReferenceSystem(GetNativePtr())));
                return null;
            }
        }

        public unsafe Coord LocalOffset
        {
            get
            {
                // Each read builds a new Coord from the native offset. Without a valid pointer the
                // result is null.
                if (HasValidPtr())
                    return (new Coord(valrarix.CNMEAServer.getLocalOffset(GetNativePtr())));
                return null;
            }
            set
            {
                // Copies Northing, Easting and Height into a temporary native CCoord, hands it to
                // NMEAServer_SetLocalOffset, and deletes it right after. The temporary exists only
                // for that call. A null value or an invalid server pointer makes the assignment a
                // silent no-op.
                if (HasValidPtr() && value != null)
                {
                    valrarix.CCoord* pOffset = valrarix.CCoord.Create(value.Northing, value.Easting, value.Height);
                    Module1.NMEAServer_SetLocalOffset((valrarix.CNMEAServer*)GetNativePtr(), pOffset);
                    valrarix.Heap.Delete(pOffset);
                }
            }
        }

        public unsafe double AntennaHeight
        {
            // Reads 0.0 without a valid pointer. A write is ignored then.
            get { if (HasValidPtr()) return valrarix.CNMEAServer.getAntennaHeight(GetNativePtr()); return 0.0; }
            set { if (HasValidPtr()) valrarix.CNMEAServer.setAntennaHeight(GetNativePtr(), value); }
        }

        public unsafe DeviceCommand DetectedBoard
        {
            get
            {
                // Returns null when the server pointer is invalid or native has no current device
                // command. Otherwise the result is a new DeviceCommand around the native one.
                valrarix.CDeviceCommand* pCmd = HasValidPtr() ? valrarix.CNMEAServer.getCurDeviceCmd(GetNativePtr()) : null;
                if (pCmd != null)
                    return (new DeviceCommand(pCmd));
                return null;
            }
        }

        /// <summary>
        /// Show the current parsing mode
        /// </summary>
        public unsafe bool ParseNmeaAscii
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (HasValidPtr() ? valrarix.CNMEAServer.getParseNmeaAscii(GetNativePtr()) : false); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { if (HasValidPtr()) valrarix.CNMEAServer.setParseNmeaAscii(GetNativePtr(), value); }
        }

        public unsafe bool ParseAshtechBinary
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (HasValidPtr() ? (0 != (valrarix.CNMEAServer.getParseBinary(GetNativePtr()) & 1)) : false); }
        }

        public unsafe bool ParseNovAtelBinary
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (HasValidPtr() ? (0 != ((valrarix.CNMEAServer.getParseBinary(GetNativePtr()) >> 1) & 1)) : false); }
        }

        public unsafe bool ParseMAVLinkBinary
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (HasValidPtr() ? (0 != ((valrarix.CNMEAServer.getParseBinary(GetNativePtr()) >> 2) & 1)) : false); }
        }

        public unsafe bool ParseUBloxBinary
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return (HasValidPtr() ? (0 != ((valrarix.CNMEAServer.getParseBinary(GetNativePtr()) >> 3) & 1)) : false); }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartServer(ushort portNr)
        {
            // Returns the native result of starting the server on portNr, or false without a valid
            // pointer.
            if (HasValidPtr()) return valrarix.CNMEAServer.startServer(GetNativePtr(), portNr); return false;
        }
        public unsafe void StopServer()
        {
            if (HasValidPtr())
                valrarix.CNMEAServer.stopServer(GetNativePtr());
        }

        /// <summary>
        /// true: the raw data group gets the input as complete lines; false: as the bytes were read.
        /// </summary>
        public unsafe void FormatRawData([MarshalAs(UnmanagedType.U1)] bool formatted)
        {
            // The pointer is cast to CNMEAServer* for the Module1 helper. The static CNMEAServer
            // calls in this class take the same pointer without a cast.
            if (HasValidPtr())
                Module1.NMEAServer_FormatRawData((valrarix.CNMEAServer*)GetNativePtr(), formatted);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartSerialReader(SerialMode mode)
        {
            // Needs a non-null mode but does not check the mode's own pointer, which is passed as
            // it is.
            if (HasValidPtr() && (null != mode))
                return Module1.NMEAServer_StartSerialReader((valrarix.CNMEAServer*)GetNativePtr(), mode.GetNativePtr());
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartTcpIpReader(TcpIpMode mode)
        {
            // Same checks as StartSerialReader. A fixed false goes to native as the last argument.
            if (HasValidPtr() && (null != mode))
                return Module1.NMEAServer_StartTcpIpReader((valrarix.CNMEAServer*)GetNativePtr(), mode.GetNativePtr(), false);
            return false;
        }

        public unsafe void StopReader()
        {
            // Stops the reader through its own native call. Pausing and resuming share one call
            // instead.
            if (HasValidPtr())
                valrarix.CNMEAServer.stopReader(GetNativePtr());
        }
        public unsafe void PauseReader()
        {
            // PauseReader and ResumeReader both call pauseReader, with true and false
            // respectively.
            if (HasValidPtr())
                valrarix.CNMEAServer.pauseReader(GetNativePtr(), true);
        }
        public unsafe void ResumeReader()
        {
            if (HasValidPtr())
                valrarix.CNMEAServer.pauseReader(GetNativePtr(), false);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartFileReader(String filePath, [MarshalAs(UnmanagedType.U1)] bool replay, uint readCount)
        {
            if (HasValidPtr())
            {
                // A null path returns false without any native call. Replay and readCount are
                // passed unchanged.
                if (null != filePath)
                {
                    bool bres;
                    IntPtr ptrStr = Marshal.StringToHGlobalUni(filePath);
                    bres = valrarix.CNMEAServer.startFileReader(GetNativePtr(), (char*)ptrStr.ToPointer(), replay, readCount);
                    Marshal.FreeHGlobal(ptrStr);
                    return bres;
                }
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DetectBoardOnConnect(string boardsDefPath)
        {
            bool detected = false;
            if (HasValidPtr())
            {
                // Unlike StartFileReader, a null path still reaches native here, as a null
                // pointer. The result stays false without a valid server pointer.
                if (null == boardsDefPath)
                    detected = valrarix.CNMEAServer.autoDetectDeviceConnected(GetNativePtr(), (char*)0);
                else
                {
                    IntPtr ptrStr = Marshal.StringToHGlobalUni(boardsDefPath);
                    char* sp = (char*)ptrStr.ToPointer();
                    detected = valrarix.CNMEAServer.autoDetectDeviceConnected(GetNativePtr(), sp);
                    Marshal.FreeHGlobal(ptrStr);
                }
            }
            return detected;
        }

        public unsafe void KillCommand()
        {
            // Without a valid pointer this does nothing.
            if (HasValidPtr())
                valrarix.CNMEAServer.killDeviceCmd(GetNativePtr());
        }

        /// <summary>
        /// Sends the command to the open input in the background; the clients get
        /// DevCommandSent, then DevCommandGotAck or DevCommandGotNak.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SendCommand(DeviceCommand cmd)
        {
            // Needs a non-null command whose own pointer is also valid. A fixed 0 goes to native
            // as the last argument. The return value is the native result of starting the send,
            // not the later acknowledgement.
            if (HasValidPtr() && (null != cmd) && cmd.HasValidPtr())
                return Module1.NMEAServer_SendCommand((valrarix.CNMEAServer*)GetNativePtr(), cmd.GetNativePtr(), 0);
            return false;
        }

        public unsafe uint SaveNmeaDataLog(String path, [MarshalAs(UnmanagedType.U1)] bool addTimestamp)
        {
            // Starts as ErrorTexts.FAILED and stays so without a valid pointer. A null path
            // reaches native as a null pointer, and the native result is cast to uint.
            uint ret = valrarix.ErrorTexts.FAILED;
            if (HasValidPtr())
            {
                if (null == path)
                    ret = (uint)valrarix.CNMEAServer.saveNmeaDataLog(GetNativePtr(), (char*)0, addTimestamp);
                else
                {
                    IntPtr ptrStr = Marshal.StringToHGlobalUni(path);
                    ret = (uint)valrarix.CNMEAServer.saveNmeaDataLog(GetNativePtr(), (char*)ptrStr.ToPointer(), addTimestamp);
                    Marshal.FreeHGlobal(ptrStr);
                }
            }
            return ret;
        }

        
        // read Ntrip data
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LoadNtripData(String hostIP, ushort port, String mountPoint, string user, string password)
        {
            if (HasValidPtr())
            {
                // All four strings must be non-null, or the result is false with no native call.
                // The port is a ushort and passes unchecked, so 0 goes through as 0.
                if ((null != hostIP) && (null != mountPoint) && (null != user) && (null != password))
                {
                    bool bres;
                    // StringToHGlobalAnsi converts each string to the system ANSI code page as
                    // single bytes, which native receives as sbyte pointers.
                    IntPtr hostIpStr = Marshal.StringToHGlobalAnsi(hostIP);
                    IntPtr userStr = Marshal.StringToHGlobalAnsi(user);
                    IntPtr mountStr =Marshal.StringToHGlobalAnsi(mountPoint);
                    IntPtr pwStr =Marshal.StringToHGlobalAnsi(password);
                    sbyte* hp= (sbyte*)hostIpStr.ToPointer();
                    sbyte* mp = (sbyte*)mountStr.ToPointer();
                    sbyte* up = (sbyte*)userStr.ToPointer();
                    sbyte* pp = (sbyte*)pwStr.ToPointer();
                    
                    bres = valrarix.CNMEAServer.loadNtripData(GetNativePtr(), hp, port , mp, up, pp);
                    // All four buffers are freed once loadNtripData returns. The order of freeing
                    // does not matter, since none refers to another.
                    Marshal.FreeHGlobal(hostIpStr);
                    Marshal.FreeHGlobal(mountStr);
                    Marshal.FreeHGlobal(userStr);
                    Marshal.FreeHGlobal(pwStr);
                    return bres;
                }
            }
            return false;
        }

        public unsafe void SaveNtripRawData(String path)
        {
            if (HasValidPtr())
            {
                // A null path reaches native as a null pointer. Otherwise a temporary UTF-16
                // buffer is freed right after the call.
                if (null == path)
                    valrarix.CNMEAServer.saveNtripRawData(GetNativePtr(), (char*)0);
                else
                {
                    IntPtr ptrStr = Marshal.StringToHGlobalUni(path);
                    valrarix.CNMEAServer.saveNtripRawData(GetNativePtr(), (char*)ptrStr.ToPointer());
                    Marshal.FreeHGlobal(ptrStr);
                }
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RouteRTCMtoTcpIp()
        {
            // Returns the native result, or false without a valid pointer.
            if (HasValidPtr())
                return valrarix.CNMEAServer.startRTCMToTcpIpRouting(GetNativePtr());
            return false;
        }

        /// <summary>
        /// Makes the serial port the one target of the RTCM received by NTRIP; null: none. False if
        /// the port does not open.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RouteRTCMtoSerial(SerialMode port)
        {
            // A null port reaches native as a null pointer. A non-null port's own pointer is
            // passed without the HasValidPtr check that StartNmeaForwarding makes.
            if (HasValidPtr())
                return Module1.NMEAServer_RouteRTCMtoSerial((valrarix.CNMEAServer*)GetNativePtr(), null == port ? null : port.GetNativePtr());
            return false;
        }

        /// <summary>
        /// Writes every received NMEA sentence (only the GGA sentences if ggaOnly) to the serial
        /// port; false if the port does not open (forwarding is then off).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartNmeaForwarding(SerialMode port, [MarshalAs(UnmanagedType.U1)] bool ggaOnly)
        {
            // Requires the port object and its native pointer to be valid, or returns false
            // without calling native.
            if (HasValidPtr() && (null != port) && port.HasValidPtr())
                return valrarix.CNMEAServer.startNmeaForwarding(GetNativePtr(), port.GetNativePtr(), ggaOnly);
            return false;
        }

        public unsafe void StopNmeaForwarding()
        {
            // Without a valid pointer this does nothing.
            if (HasValidPtr())
                valrarix.CNMEAServer.stopNmeaForwarding(GetNativePtr());
        }

        /// <summary>
        /// While use is set, the position of each GGA with a fix goes to the clients of the OUTPUT
        /// group (IpcGrpOUTPUT.SUB_OUT_POSITION): the GGA sentence with the chosen height.
        /// </summary>
        public unsafe void SetForwardToProvider([MarshalAs(UnmanagedType.U1)] bool use, ForwardHeight height)
        {
            // ForwardHeight is cast by number to the native CNMEARouter.ForwardHeight. Each
            // managed member therefore maps to the native member with the same numeric value.
            if (HasValidPtr())
                Module1.NMEAServer_SetForwardToProvider((valrarix.CNMEAServer*)GetNativePtr(), use, (valrarix.CNMEARouter.ForwardHeight)height);
        }

        public unsafe void SetNtripTimeoutStopOnPositionFix(ushort timeoutSec)
        {
            // Each of the three NTRIP settings below passes its ushort unchanged to its own native
            // setter, and does nothing without a valid pointer.
            if (HasValidPtr())
                valrarix.CNMEAServer.setRtcmTimeoutStopOnPositionFix(GetNativePtr(), timeoutSec);
        }

        public unsafe void SetNtripTimeoutReconnectOnTime(ushort timeoutSec)
        {
            if (HasValidPtr())
                valrarix.CNMEAServer.setRtcmTimeoutReconnectOnTimePos(GetNativePtr(), timeoutSec);
        }

        public unsafe void SetNtripTimeoutReconnectOnDist(ushort distance)
        {
            if (HasValidPtr())
                valrarix.CNMEAServer.setRtcmTimeoutReconnectOnDistPos(GetNativePtr(), distance);
        }

        public unsafe void SetNtripAutoConnect(String hostIP, ushort port, String mountPoint, string user, string password)
        {
            if (HasValidPtr())
            {
                // The same null checks and ANSI conversion as LoadNtripData. The native call
                // returns nothing, so a failure to start is not visible to the caller here.
                if ((null != hostIP) && (null != mountPoint) && (null != user) && (null != password))
                {
                    IntPtr hostIpStr = Marshal.StringToHGlobalAnsi(hostIP);
                    IntPtr userStr = Marshal.StringToHGlobalAnsi(user);
                    IntPtr mountStr = Marshal.StringToHGlobalAnsi(mountPoint);
                    IntPtr pwStr = Marshal.StringToHGlobalAnsi(password);
                    sbyte* hp = (sbyte*)hostIpStr.ToPointer();
                    sbyte* mp = (sbyte*)mountStr.ToPointer();
                    sbyte* up = (sbyte*)userStr.ToPointer();
                    sbyte* pp = (sbyte*)pwStr.ToPointer();

                    valrarix.CNMEAServer.startNtripAutoConnect(GetNativePtr(), hp, port, mp, up, pp);
                    Marshal.FreeHGlobal(hostIpStr);
                    Marshal.FreeHGlobal(mountStr);
                    Marshal.FreeHGlobal(userStr);
                    Marshal.FreeHGlobal(pwStr);
                }
            }
        }

        public unsafe void StopNtripAutoConnect()
        {
            // Without a valid pointer this does nothing.
            if (HasValidPtr())
                valrarix.CNMEAServer.stopNtripAutoConnect(GetNativePtr());
        }

        public unsafe void SetLocalTransformationMode(GGATransformModes transMode, RTCMFixModes fixMode)
        {
            if (HasValidPtr())
            {
                valrarix.RTCMEnums.FixModes tmpFix;
                valrarix.CNMEAManager.TransModes tmpTrans;
                // Any transform mode not listed maps to GgaOrg. This includes undefined values
                // cast to GGATransformModes.
                switch (transMode)
                {
                    case GGATransformModes.RtcmFix: tmpTrans = valrarix.CNMEAManager.TransModes.RtcmFix; break;
                    case GGATransformModes.RtcmSys: tmpTrans = valrarix.CNMEAManager.TransModes.RtcmSys; break;
                    case GGATransformModes.UserFix: tmpTrans = valrarix.CNMEAManager.TransModes.UserFix; break;
                    case GGATransformModes.UserSys: tmpTrans = valrarix.CNMEAManager.TransModes.UserSys; break;
                    default: tmpTrans = valrarix.CNMEAManager.TransModes.GgaOrg; break;

                }
                // Any fix mode not listed maps to None. For example, (UserSys, System) maps
                // straight across, while an undefined transform with XY reaches native as GgaOrg
                // with XY.
                switch (fixMode)
                {
                    case RTCMFixModes.XYZ: tmpFix = valrarix.RTCMEnums.FixModes.XYZ; break;
                    case RTCMFixModes.XY: tmpFix = valrarix.RTCMEnums.FixModes.XY; break;
                    case RTCMFixModes.Z: tmpFix = valrarix.RTCMEnums.FixModes.Z; break;
                    case RTCMFixModes.System: tmpFix = valrarix.RTCMEnums.FixModes.System; break;
                    default: tmpFix = valrarix.RTCMEnums.FixModes.None; break;

                }
                valrarix.CNMEAServer.setLocalTransformationMode(GetNativePtr(), tmpTrans, tmpFix);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetRTCMReferenceSystemPath(string path)
        {
            if (HasValidPtr())
            {
                if (null != path)
                {
                    // Returns true as soon as the path has been handed to native. This reflects
                    // only that the call was made, not what native did with the path.
                    IntPtr ptrStr = Marshal.StringToHGlobalUni(path);
                    valrarix.CNMEAServer.setRTCMReferenceSystemPath(GetNativePtr(), (char*)ptrStr.ToPointer());
                    Marshal.FreeHGlobal(ptrStr);
                    return true;
                }
            }
            return false;
        }

        public unsafe UInt32 SetGeoidHeightsFile(string path)
        {
            uint ret = valrarix.ErrorTexts.FAILED;
            if (HasValidPtr())
            {
                // Null, empty and whitespace-only paths such as "   " all reach native as a null
                // pointer. Other text goes through a temporary UTF-16 buffer.
                if (string.IsNullOrWhiteSpace(path))
                    ret = valrarix.CNMEAServer.setGeoidHeightsFile(GetNativePtr(), (char*)0);
                else
                {
                    IntPtr ptrStr = Marshal.StringToHGlobalUni(path);
                    ret = valrarix.CNMEAServer.setGeoidHeightsFile(GetNativePtr(), (char*)ptrStr.ToPointer());
                    Marshal.FreeHGlobal(ptrStr);
                }
            }
            return ret;
        }

        /// <summary>
        /// Makes the system named systemName in the system file (RefSys.csl or EpsgSys.xml) the
        /// active local reference system; false if it is not there.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetLocalReferenceSystem(string file, string systemName)
        {
            // Returns false before any allocation if the pointer is invalid or either string is
            // null.
            if (!HasValidPtr() || file == null || systemName == null)
                return false;
            IntPtr ptrFile = Marshal.StringToHGlobalUni(file);
            IntPtr ptrName = Marshal.StringToHGlobalUni(systemName);
            bool ok = valrarix.CNMEAServer.setLocalReferenceSystem(GetNativePtr(), (char*)ptrFile.ToPointer(), (char*)ptrName.ToPointer());
            // Both UTF-16 buffers are freed after the native call, whatever its result.
            Marshal.FreeHGlobal(ptrName);
            Marshal.FreeHGlobal(ptrFile);
            return ok;
        }

        /// <summary>Converts a geoid file (e.g. .gsf) into a geoid grid file; 0 and its path in resultFile, or an error code.</summary>
        public unsafe UInt32 ImportGeoidHeightsFile(string path, GeoidFileTypes fileType, out string resultFile)
        {
            // resultFile is set to null first, so the early FAILED return leaves it null.
            // Otherwise native fills it through the out argument.
            resultFile = null;
            if (!HasValidPtr() || path == null)
                return valrarix.ErrorTexts.FAILED;
            IntPtr ptrStr = Marshal.StringToHGlobalUni(path);
            // GeoidFileTypes is cast by number to the native CGeoidFile.FileTypes.
            uint ret = valrarix.CNMEAServer.importGeoidHeightsFile(GetNativePtr(), (char*)ptrStr.ToPointer(), (valrarix.CGeoidFile.FileTypes)fileType, out resultFile);
            Marshal.FreeHGlobal(ptrStr);
            return ret;
        }
    }

    /// <summary>
    /// Copies the status code, error code and text from a native CHttpErrorInfo when constructed.
    /// Later native changes are not seen, and the setters change only this managed copy.
    /// </summary>
    public class HttpErrorInfo
    {
        private uint mrStatusCode, mrErrorCode;
        private String maErrorText;

        internal unsafe HttpErrorInfo(valrarix.CHttpErrorInfo* errInfo)
        {
            mrStatusCode = valrarix.CHttpErrorInfo.stGetStatusCode(errInfo);
            mrErrorCode = valrarix.CHttpErrorInfo.stGetErrorCode(errInfo);
            // new string(char*) copies the native text up to its terminator. A null pointer gives
            // String.Empty.
            maErrorText = new string(valrarix.CHttpErrorInfo.stGetErrorText(errInfo));
        }

        public UInt32 StatusCode
        {
            get { return mrStatusCode; }
            set { mrStatusCode = value; }
        }

        public UInt32 ErrorCode
        {
            get { return mrErrorCode; }
            set { mrErrorCode = value; }
        }

        public String ErrorText
        {
            get { return maErrorText; }
            set { maErrorText = value; }
        }

        public bool HasError
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                    // Only status 200 together with error code 0 counts as no error. For example,
                    // 200 with 102 or 404 with 0 both report HasError true.
                    if ((200 == mrStatusCode) && (0 == mrErrorCode))
                        return false;
                    return true;
            }
           
        }

        /// <summary>
        /// Fixed error-code values exposed as static read-only properties; this one returns 102 and
        /// EC_ItemExists returns 103.
        /// </summary>
        static public uint EC_ItemNotFound 
        {
            get { return 102; }
        }

        static public uint EC_ItemExists
        {
            get { return 103; }
        }
    }
   
    public partial class NetLicenceHandleBase : IDisposable
    {
        bool m_Destroy = false;
        bool m_LogTrace = false;

        /// <summary>
        /// The native licence object behind this wrapper. GetNativePtr returns it unchanged, and
        /// Dispose follows the same ReleaseManaged and ReleaseNative split as the other handle
        /// bases.
        /// </summary>
        unsafe CNetLicence* m_pNative = null;
        internal unsafe CNetLicence* GetNativePtr() { return m_pNative; }

        internal virtual void OnPreDestroyNative() { }


        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool bDisposing)
        {
            if (bDisposing)
            {
                ReleaseManaged();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);  // Disposing has been done.
        }// Dispose(bool disposing) executes in two distinct scenarios.
    }

}
