/*
 * Owns the CDeviceCommand pointer behind DeviceCommand. Dispose(true), reached through public
 * Dispose, calls ReleaseNative and suppresses finalization, while Dispose(false) calls
 * FinalizeNative.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CoreNET
{
    /// <summary>
    /// Base class owning a native CDeviceCommand object.
    /// </summary>
    public partial class NativeObject : IDisposable
    {
        #region Data
        private bool m_Destroy;
        private bool m_LogTrace;
        /// <summary>
        /// Returned as is by GetNativePtr, which DeviceCommand passes to every native call it
        /// makes.
        /// </summary>
        private unsafe valrarix.CDeviceCommand* m_pNative;
        #endregion

        #region Member functions
        internal virtual void OnPreDestroyNative()
        { }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal unsafe valrarix.CDeviceCommand* GetNativePtr()
        {
            return m_pNative;
        }
        #endregion
    }
}
