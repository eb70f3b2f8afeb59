/*
 * The command list creates and owns a native CNMEACmdList, frees it on dispose or finalization,
 * and forwards the CDeviceCmdList_* calls to it. Those forwarders are static and take the pointer
 * as a parameter, so each caller supplies the list it works on.
 */
using System;
using System.Collections.Generic;
using valrarix;

namespace CoreNET
{
    public partial class NativeCmdListBase
    {
        #region Construction
        public unsafe NativeCmdListBase()
        {
            m_pNative = CNMEACmdList.New();
            m_Destroy = true;
        }

        ~NativeCmdListBase()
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
            // OnPreDestroyNative runs on every call, even when the pointer is already null or the
            // list is borrowed.
            OnPreDestroyNative();
            CNMEACmdList* p = m_pNative;
            // The field is cleared before the delete, so the handle never holds a pointer to freed
            // memory.
            m_pNative = null;
            if (m_Destroy && p != null)
            {
                CNMEACmdList.Delete(p);
            }
        }

        internal void FinalizeNative()
        {
            ReleaseNative();
        }
        #endregion

        #region Native functions
        /// <summary>
        /// The uint result of the load is passed through unchanged.
        /// </summary>
        internal static unsafe uint CDeviceCmdList_LoadCommands(CNMEACmdList* p, char* filePath) => CNMEACmdList.LoadCommands(p, filePath);
        internal static unsafe char* CDeviceCmdList_ConfigVersion(CNMEACmdList* p) => CNMEACmdList.ConfigVersion(p);
        internal static unsafe List<string> CDeviceCmdList_BoardTypes(CNMEACmdList* p) => CNMEACmdList.BoardTypes(p);
        internal static unsafe string CDeviceCmdList_BoardTypeName(CNMEACmdList* p, string title) => CNMEACmdList.BoardTypeName(p, title);
        internal static unsafe List<string> CDeviceCmdList_BoardConfigurations(CNMEACmdList* p, string board) => CNMEACmdList.BoardConfigurations(p, board);
        /// <summary>
        /// Returns one IntPtr per command of the given board and configuration; their meaning is
        /// defined by CNMEACmdList.
        /// </summary>
        internal static unsafe IntPtr[] CDeviceCmdList_BoardConfigCommands(CNMEACmdList* p, string board, string config) => CNMEACmdList.BoardConfigCommands(p, board, config);
        #endregion
    }
}
