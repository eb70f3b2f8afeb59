using System;
using System.Runtime.InteropServices;

namespace CoreNET
{
    public partial class NativeHandleBase
    {
        internal unsafe NativeHandleBase()
        {
            m_pNative = valrarix.CSerialMode.Create();
            m_Destroy = true;
        }

        ~NativeHandleBase()
        {
            Dispose(false);
        }

        internal unsafe bool HasValidPtr() { return null != m_pNative; }

        /// <summary>Dispose(true) suppresses the finalizer, so the managed release frees the native object too.</summary>
        internal void ReleaseManaged() { ReleaseNative(); }

        internal unsafe void ReleaseNative()
        {
            if (m_Destroy && HasValidPtr())
            {
                OnPreDestroyNative();
                valrarix.CSerialMode.Delete(m_pNative);
            }
            m_pNative = null;
        }

        /// <summary>The settings as one string that Deserialize reads back.</summary>
        public unsafe string Serialize()
        {
            return new string(valrarix.CSerialMode.serialize(GetNativePtr()));
        }

        /// <summary>Reads a string that Serialize wrote; a string of another form leaves the settings unchanged.</summary>
        public unsafe void Deserialize(string mode)
        {
            if (null != mode)
            {
                IntPtr ptrStr = Marshal.StringToHGlobalUni(mode);
                valrarix.CSerialMode.deserialize(GetNativePtr(), (char*)ptrStr.ToPointer());
                Marshal.FreeHGlobal(ptrStr);
            }
        }
    }

    public partial class TcpIpModeBase
    {
        internal unsafe TcpIpModeBase()
        {
            m_pNative = valrarix.CTcpIpMode.Create();
            m_Destroy = true;
        }

        ~TcpIpModeBase()
        {
            Dispose(false);
        }

        internal unsafe bool HasValidPtr() { return null != m_pNative; }

        /// <summary>Dispose(true) suppresses the finalizer, so the managed release frees the native object too.</summary>
        internal void ReleaseManaged() { ReleaseNative(); }

        internal unsafe void ReleaseNative()
        {
            if (m_Destroy && HasValidPtr())
            {
                OnPreDestroyNative();
                valrarix.CTcpIpMode.Delete(m_pNative);
            }
            m_pNative = null;
        }

        /// <summary>The settings as one string that Deserialize reads back.</summary>
        public unsafe string Serialize()
        {
            return new string(valrarix.CTcpIpMode.serialize(GetNativePtr()));
        }
    }

    public unsafe partial class IpcNMEAServerBase
    {
        internal IpcNMEAServerBase()
        {
            m_pNative = valrarix.CIpcNMEAServer.Create();
            m_Destroy = true;
        }

        ~IpcNMEAServerBase()
        {
            Dispose(false);
        }

        internal bool HasValidPtr() { return null != m_pNative; }

        /// <summary>Dispose(true) suppresses the finalizer, so the managed release stops and frees the server too.</summary>
        internal void ReleaseManaged() { ReleaseNative(); }

        internal void ReleaseNative()
        {
            if (m_Destroy && HasValidPtr())
            {
                OnPreDestroyNative();
                valrarix.CIpcNMEAServer.Delete(m_pNative);
            }
            m_pNative = null;
        }
    }
}
