/*
 * Creates an owned native licence object in the constructor. ReleaseManaged and ReleaseNative free
 * it: they call OnPreDestroyNative first, delete only when owned, then clear the pointer so any
 * later call returns early.
 */
namespace CoreNET
{
    public partial class NetLicenceHandleBase
    {
        public unsafe NetLicenceHandleBase()
        {
            m_pNative = (CNetLicence*)valrarix.CLicence.Create();
            m_Destroy = true;
        }

        ~NetLicenceHandleBase()
        {
            Dispose(false);
        }

        internal unsafe bool HasValidPtr()
        {
            return null != m_pNative;
        }

        // Dispose(true) comes here: the native object is freed now, not left to the finalizer.
        void ReleaseManaged()
        {
            ReleaseNative();
        }

        unsafe void ReleaseNative()
        {
            if (null == m_pNative)
            {
                return;
            }
            OnPreDestroyNative();
            // OnPreDestroyNative has already run here; only the delete depends on ownership.
            if (m_Destroy)
            {
                valrarix.CLicence.Delete((valrarix.CLicence*)m_pNative);
            }
            m_pNative = null;
        }
    }
}
