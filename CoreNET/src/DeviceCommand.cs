/*
 * Wraps a native CDeviceCommand: the text to send, the expected reply markers, and the received
 * data, firmware and serial number it reports. The Create overloads copy their strings into
 * unmanaged ANSI buffers, call CDeviceCommand_CreateStrEA and free the buffers. When optional
 * strings are null, the call moves down to the next shorter overload. Every instance accessor
 * first checks HasValidPtr; if that fails, it returns a neutral value (null, 0, false or the
 * default timeout) or ignores the set. Input fields of the send text are handled through
 * ExtractNextFields, ReplaceNextFields and CmdSendData.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CoreNET
{
    /// <summary>
    /// Support class for special device configuration commands.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
    public class DeviceCommand : NativeObject
    {
        #region Constants
        /// <summary>
        /// Command identifiers passed as plain uint through CmdIdent; nothing in this class checks
        /// a value against them.
        /// </summary>
        [CLSCompliant(false)]
        public const uint CMDID_DETECT_BOARD = 1;
        [CLSCompliant(false)]
        public const uint CMDID_WAIT_CMD = 2;
        [CLSCompliant(false)]
        public const uint CMDID_WAIT_FOR_ACK = 3;
        [CLSCompliant(false)]
        public const uint CMDID_IGNORE_ACK = 4;
        [CLSCompliant(false)]
        public const uint CMDID_RECONNECT = 5;
        [CLSCompliant(false)]
        public const uint CMDID_APP_FIRST = 100;
        #endregion

        #region Construction
        /// <summary>
        /// Construction of a C# wrapper around the native struct CDeviceCommand.
        /// </summary>
        [System.CLSCompliant(false)]
        internal unsafe DeviceCommand(valrarix.CDeviceCommand* pNative)
            : base(pNative, true, false)
        { }

        /// <summary>
        /// An empty command, configured afterwards with Create.
        /// </summary>
        public unsafe DeviceCommand()
            : this(valrarix.CDeviceCommand.New(null))
        { }

        /// <summary>
        /// Configuration with send command string (ASCII) and optionally
        /// with expected begin of response.
        /// Received string will be split on CRLF.
        /// </summary>
        /// <param name="recvExpBegin">Must be valid.</param>
        /// <param name="sendCmd">Must be valid.</param>
        /// <param name="recvExpEnd">Can be 'null'.</param>
        /// <param name="recvNotAck">Can be 'null'.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Create(
            string sendCmd,
            string recvExpBegin,
            string recvExpEnd,
            string recvNotAck)
        {
            // sendCmd and recvExpBegin are required here. If either is null, or there is no native
            // object, the method returns false without calling native code.
            if (HasValidPtr() && (null != sendCmd) && (null != recvExpBegin))
            {
                // With both optional strings null the call reduces to the two-argument overload,
                // e.g. Create("A", "OK", null, null) runs as Create("A", "OK").
                if ((null == recvExpEnd) && (null == recvNotAck))
                {
                    return Create(sendCmd, recvExpBegin);
                }

                // Unmanaged copies in the system ANSI code page; each one must be released with
                // FreeHGlobal after the native call.
                IntPtr nativeSendCmd = Marshal.StringToHGlobalAnsi(sendCmd);
                IntPtr nativeRecvExpBegin = Marshal.StringToHGlobalAnsi(recvExpBegin);
                // IntPtr.Zero marks an optional string that was not given; it later decides both
                // which pointer is passed and which buffers are freed.
                IntPtr nativeRecvExpEnd = IntPtr.Zero;
                IntPtr nativeRecvNotAck =  IntPtr.Zero;
                if (null != recvExpEnd)
                {
                    nativeRecvExpEnd = Marshal.StringToHGlobalAnsi(recvExpEnd);
                }
                if (null != recvNotAck)
                {
                    nativeRecvNotAck = Marshal.StringToHGlobalAnsi(recvNotAck);
                }


                // Turns the unset IntPtr.Zero into a null sbyte pointer, so an absent marker
                // reaches the native call as null.
                sbyte* pNativeRecvExpEnd;
                if (IntPtr.Zero == nativeRecvExpEnd)
                {
                    pNativeRecvExpEnd = null;
                }
                else
                {
                    pNativeRecvExpEnd = (sbyte*)nativeRecvExpEnd.ToPointer();
                }
                sbyte* pNativeRecvNotAck;
                if (IntPtr.Zero == nativeRecvNotAck)
                {
                    pNativeRecvNotAck = null;
                }
                else
                {
                    pNativeRecvNotAck = (sbyte*)nativeRecvNotAck.ToPointer();
                }

                // All four buffers must stay allocated until this call returns, which is why every
                // free comes after it.
                uint errCode = CDeviceCommand_CreateStrEA(
                    GetNativePtr(),
                    (sbyte*)nativeSendCmd.ToPointer(),
                    (sbyte*)nativeRecvExpBegin.ToPointer(),
                    pNativeRecvExpEnd,
                    pNativeRecvNotAck);

                // The two required buffers are freed unconditionally; the optional ones are freed
                // only when they were allocated above.
                Marshal.FreeHGlobal(nativeSendCmd);
                Marshal.FreeHGlobal(nativeRecvExpBegin);
                if (IntPtr.Zero != nativeRecvExpEnd)
                {
                    Marshal.FreeHGlobal(nativeRecvExpEnd);
                }
                if (IntPtr.Zero != nativeRecvNotAck)
                {
                    Marshal.FreeHGlobal(nativeRecvNotAck);
                }

                // Native error code 0 means success; any other code becomes false, so the caller
                // cannot tell which error occurred.
                return (0 == errCode);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Configuration with send command string (ASCII) and optionally
        /// with expected begin of response.
        /// Received string will be split on CRLF.
        /// </summary>
        /// <param name="recvExpectedBegin">Can be 'null'.</param>
        /// <param name="sendCmd">Must be valid.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Create(
            string sendCmd,
            string recvExpectedBegin)
        {
            // Only sendCmd is required here; a null recvExpectedBegin falls through to the
            // one-argument overload.
            if (HasValidPtr() && (null != sendCmd))
            {
                if (null == recvExpectedBegin)
                {
                    return Create(sendCmd);
                }

                // Both strings go to unmanaged ANSI memory and are freed right after the call; the
                // end and not-acknowledge markers are passed as null.
                IntPtr nativeSendCmd = Marshal.StringToHGlobalAnsi(sendCmd);
                IntPtr nativeRecvExpBegin = Marshal.StringToHGlobalAnsi(recvExpectedBegin);
                uint errCode = CDeviceCommand_CreateStrEA(
                    GetNativePtr(),
                    (sbyte*)nativeSendCmd.ToPointer(),
                    (sbyte*)nativeRecvExpBegin.ToPointer(),
                    null,
                    null);
                Marshal.FreeHGlobal(nativeSendCmd);
                Marshal.FreeHGlobal(nativeRecvExpBegin);

                return (0 == errCode);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Configuration with send command string (ASCII) without expected begin of response.
        /// Received string will be split on CRLF.
        /// </summary>
        /// <param name="sendCmd">Must be valid.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Create(string sendCmd)
        {
            // A null sendCmd or a missing native object gives false with no native call.
            if (HasValidPtr() && (null != sendCmd))
            {
                // Same pattern as the longer overloads, with all three reply markers passed as
                // null.
                IntPtr nativeSendCmd = Marshal.StringToHGlobalAnsi(sendCmd);
                uint errCode = CDeviceCommand_CreateStrEA(
                    GetNativePtr(),
                    (sbyte*)nativeSendCmd.ToPointer(),
                    null,
                    null,
                    null);
                Marshal.FreeHGlobal(nativeSendCmd);

                return (0 == errCode);
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// A wrapper without a native object reports false, the same as an invalid command.
        /// </summary>
        public unsafe bool IsValid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (HasValidPtr())
                {
                    return CDeviceCommand_IsValid(GetNativePtr());
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Without a native object the getter returns 0 and the setter does nothing, so a value set
        /// then is lost.
        /// </summary>
        [CLSCompliant(false)]
        public unsafe uint CmdIdent
        {
            get
            {
                if (HasValidPtr())
                {
                    return CDeviceCommand_CmdIdent(GetNativePtr());
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (HasValidPtr())
                {
                    CDeviceCommand_SetCmdIdent(GetNativePtr(), value);
                }
            }
        }

        public unsafe string CmdTitle
        {
            // Copies the native text into a new managed string on each read.
            get
            {
                if (HasValidPtr())
                {
                    return new string(CDeviceCommand_CmdTitle(GetNativePtr()));
                }
                else
                {
                    return null;
                }
            }
            // A null title is forwarded as a null pointer; otherwise an ANSI copy is made and
            // freed right after the call.
            set
            {
                if (HasValidPtr())
                {
                    if (null != value)
                    {
                        IntPtr nativeCmdTitle = Marshal.StringToHGlobalAnsi(value);
                        CDeviceCommand_SetCmdTitle(GetNativePtr(), (sbyte*)nativeCmdTitle.ToPointer());
                        Marshal.FreeHGlobal(nativeCmdTitle);
                    }
                    else
                    {
                        CDeviceCommand_SetCmdTitle(GetNativePtr(), null);
                    }
                }
            }
        }

        public unsafe string CmdDebugText
        {
            get
            {
                if (HasValidPtr())
                {
                    return new string(CDeviceCommand_CmdDebugText(GetNativePtr()));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// False without a native object, which matches the answer for a command needing no input.
        /// </summary>
        public unsafe bool NeedUserInput
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (HasValidPtr())
                {
                    return CDeviceCommand_NeedUserInput(GetNativePtr());
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Without a native object, the getter falls back to the static DefaultReceiveTimeout, so
        /// such a wrapper reports the class-wide default; the setter is then ignored.
        /// </summary>
        [CLSCompliant(false)]
        public unsafe uint ReceiveTimeout
        {
            get
            {
                if (HasValidPtr())
                {
                    return CDeviceCommand_ReceiveTimeout(GetNativePtr());
                }
                else
                {
                    return DefaultReceiveTimeout;
                }
            }
            set
            {
                if (HasValidPtr())
                {
                    CDeviceCommand_SetReceiveTimeout(GetNativePtr(), value);
                }
            }
        }

        /// <summary>
        /// Class-wide value shared by all instances; within this class it is read only when
        /// ReceiveTimeout has no native object to ask.
        /// </summary>
        [CLSCompliant(false)]
        public static uint DefaultReceiveTimeout
        {
            get
            {
                return g_defaultReceiveTimeout;
            }
            set
            {
                g_defaultReceiveTimeout = value;
            }
        }

        /// <summary>
        /// The reply of the last run, lines joined by CRLF.
        /// </summary>
        public unsafe string ReceivedData
        {
            get
            {
                // ReceivedData, Firmware, SerialNo and CmdSendData all copy native text into a new
                // string per read and give null without a native object.
                if (HasValidPtr())
                {
                    return new string(CDeviceCommand_ReceivedData(GetNativePtr()));
                }
                else
                {
                    return null;
                }
            }
        }

        public unsafe string Firmware
        {
            get
            {
                if (HasValidPtr())
                {
                    return new string(CDeviceCommand_Firmware(GetNativePtr()));
                }
                else
                {
                    return null;
                }
            }
        }

        public unsafe string SerialNo
        {
            get
            {
                if (HasValidPtr())
                {
                    return new string(CDeviceCommand_SerialNo(GetNativePtr()));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The text that is sent, with the input fields replaced so far.
        /// </summary>
        public unsafe string CmdSendData
        {
            get
            {
                if (HasValidPtr())
                {
                    return new string(CDeviceCommand_CmdSendData(GetNativePtr()));
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region Member functions
        /// <summary>
        /// Name and choices of the next input field of the send text; false after the last one.
        /// </summary>
        public unsafe bool ExtractNextFields(out string name, out List<string> values)
        {
            // The native call fills both out parameters and decides the result.
            if (HasValidPtr())
            {
                return CDeviceCommand_ExtractNextFields(GetNativePtr(), out name, out values);
            }
            // Without a native object, name is null but values is an empty list, so callers can
            // iterate values without a null check.
            name = null;
            values = new List<string>();
            return false;
        }

        /// <summary>
        /// Fills the first input field still in the send text with the value.
        /// </summary>
        public unsafe void ReplaceNextFields(string value)
        {
            // Does nothing without a native object, so the send text stays unchanged.
            if (HasValidPtr())
            {
                CDeviceCommand_ReplaceNextFields(GetNativePtr(), value);
            }
        }
        #endregion
    }
}
