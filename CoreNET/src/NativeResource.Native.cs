/*
 * Owns one native NMEA client: the constructor creates it and marks it as owned, and both
 * ReleaseNative and ReleaseManaged end in Release, which runs OnPreDestroyNative and deletes the
 * client only when owned and still set. StartClient and StopClient forward to that client and do
 * nothing once it is gone.
 */
using System;

namespace CoreNET
{
    public partial class NativeResource
    {
        internal unsafe NativeResource()
        {
            m_pNative = valrarix.CIpcNMEAClient.Create(this as IpcNMEAClient);
            m_Destroy = true;
        }

        ~NativeResource()
        {
            Dispose(false);
        }

        /// <summary>Finalizer path.</summary>
        internal void ReleaseNative() { Release(); }

        /// <summary>Dispose path.</summary>
        internal void ReleaseManaged() { Release(); }

        private unsafe void Release()
        {
            if (m_Destroy && null != m_pNative)
            {
                OnPreDestroyNative();
                valrarix.CIpcNMEAClient.Delete(m_pNative);
            }
            // Cleared on every call, so a second Release finds null and deletes nothing.
            m_pNative = null;
        }

        /// <summary>Connects to a reader server (IpcNMEAServer.StartServer); true once the server has taken the client.</summary>
        public unsafe bool StartClient(string host, ushort port)
        {
            if (null == m_pNative || null == host)
                return false;
            return valrarix.CIpcNMEAClient.startClient(m_pNative, host, port);
        }

        public unsafe void StopClient()
        {
            if (null != m_pNative)
                valrarix.CIpcNMEAClient.stopClient(m_pNative);
        }
    }
}
