/*
 * Implements the dispose pattern for a class holding a native pointer; DestroyInstance and both
 * Dispose branches all go through ReleaseNative.
 */
using System;

namespace CoreNET
{
    public partial class GeneSysLic : IDisposable
    {
        /// <summary>
        /// Raw unmanaged pointer, which the garbage collector neither tracks nor frees.
        /// </summary>
        unsafe private CGSSimpleRSA* m_pRSA;

        void DestroyInstance()
        {
            ReleaseNative();
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseNative();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Disposal has already run, so the runtime skips finalizing this object.
            GC.SuppressFinalize(this);
        }
    }
}
