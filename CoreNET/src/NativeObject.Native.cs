/*
 * Wraps a native device command that may be owned or borrowed, and exposes it through static
 * CDeviceCommand_* forwarders that take the raw pointer. ReleaseNative calls OnPreDestroyNative,
 * clears the pointer, and deletes the object only when owned; FinalizeNative just calls
 * ReleaseNative. g_defaultReceiveTimeout reads and writes CDeviceCommand.DefaultTimeout, one
 * static value shared by all commands. It is separate from each command's own ReceiveTimeout.
 */
using System;
using System.Collections.Generic;
using valrarix;

namespace CoreNET
{
    public partial class NativeObject
    {
        #region Construction
        /// <summary>
        /// With destroy false, release leaves the native command alive for its owner.
        /// </summary>
        internal unsafe NativeObject(CDeviceCommand* pNative, bool destroy, bool logTrace)
        {
            m_pNative = pNative;
            m_Destroy = destroy;
            m_LogTrace = logTrace;
        }

        ~NativeObject()
        {
            Dispose(false);
        }
        #endregion

        #region Member functions
        internal unsafe bool HasValidPtr()
        {
            return m_pNative != null;
        }

        internal unsafe void ReleaseNative()
        {
            // OnPreDestroyNative runs before the pointer is cleared, including when the pointer is
            // already null or borrowed.
            OnPreDestroyNative();
            CDeviceCommand* p = m_pNative;
            // Clearing the field before the delete keeps the handle from ever holding a freed
            // pointer.
            m_pNative = null;
            if (m_Destroy && p != null)
            {
                CDeviceCommand.Delete(p);
            }
        }

        internal void FinalizeNative()
        {
            ReleaseNative();
        }
        #endregion

        #region Native functions
        /// <summary>
        /// Static: setting it changes CDeviceCommand.DefaultTimeout for every caller, not just one
        /// instance.
        /// </summary>
        internal static uint g_defaultReceiveTimeout
        {
            get { return CDeviceCommand.DefaultTimeout; }
            set { CDeviceCommand.DefaultTimeout = value; }
        }

        /// <summary>
        /// Takes the send, expBegin, expEnd and notAck texts as narrow native strings and passes
        /// the uint result through.
        /// </summary>
        internal static unsafe uint CDeviceCommand_CreateStrEA(CDeviceCommand* p, sbyte* send, sbyte* expBegin, sbyte* expEnd, sbyte* notAck) => CDeviceCommand.CreateStrEA(p, send, expBegin, expEnd, notAck);
        internal static unsafe bool CDeviceCommand_IsValid(CDeviceCommand* p) => CDeviceCommand.IsValid(p);
        internal static unsafe uint CDeviceCommand_CmdIdent(CDeviceCommand* p) => CDeviceCommand.CmdIdent(p);
        internal static unsafe void CDeviceCommand_SetCmdIdent(CDeviceCommand* p, uint value) => CDeviceCommand.SetCmdIdent(p, value);
        internal static unsafe sbyte* CDeviceCommand_CmdTitle(CDeviceCommand* p) => CDeviceCommand.CmdTitle(p);
        internal static unsafe void CDeviceCommand_SetCmdTitle(CDeviceCommand* p, sbyte* title) => CDeviceCommand.SetCmdTitle(p, title);
        internal static unsafe sbyte* CDeviceCommand_CmdDebugText(CDeviceCommand* p) => CDeviceCommand.CmdDebugText(p);
        internal static unsafe bool CDeviceCommand_NeedUserInput(CDeviceCommand* p) => CDeviceCommand.NeedUserInput(p);
        internal static unsafe uint CDeviceCommand_ReceiveTimeout(CDeviceCommand* p) => CDeviceCommand.ReceiveTimeout(p);
        /// <summary>
        /// Sets this command's own timeout, which is separate from g_defaultReceiveTimeout.
        /// </summary>
        internal static unsafe void CDeviceCommand_SetReceiveTimeout(CDeviceCommand* p, uint value) => CDeviceCommand.SetReceiveTimeout(p, value);
        internal static unsafe sbyte* CDeviceCommand_ReceivedData(CDeviceCommand* p) => CDeviceCommand.ReceivedData(p);
        internal static unsafe sbyte* CDeviceCommand_Firmware(CDeviceCommand* p) => CDeviceCommand.Firmware(p);
        internal static unsafe sbyte* CDeviceCommand_SerialNo(CDeviceCommand* p) => CDeviceCommand.SerialNo(p);
        internal static unsafe sbyte* CDeviceCommand_CmdSendData(CDeviceCommand* p) => CDeviceCommand.CmdSendData(p);
        /// <summary>
        /// The bool and both out values come straight from the native call.
        /// </summary>
        internal static unsafe bool CDeviceCommand_ExtractNextFields(CDeviceCommand* p, out string name, out List<string> values) => CDeviceCommand.ExtractNextFields(p, out name, out values);
        internal static unsafe void CDeviceCommand_ReplaceNextFields(CDeviceCommand* p, string value) => CDeviceCommand.ReplaceNextFields(p, value);
        #endregion
    }
}
