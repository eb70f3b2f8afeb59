/*
 * Owns the CNMEAString pointer behind NMEAString and its sentence subclasses. Explicit Dispose
 * takes the ReleaseNative path and then suppresses finalization; a false disposing flag takes the
 * FinalizeNative path.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CoreNET
{
    /// <summary>
    /// Base class owning a native NMEA string object.
    /// </summary>
    public partial class NativeNmeaStringBase : IDisposable
    {
        #region Data
        private bool m_Destroy;
        private bool m_LogTrace;
        /// <summary>
        /// Stored as the common sentence type; the GGA and GSV wrappers cast it to their own types
        /// on each read.
        /// </summary>
        private unsafe valrarix.CNMEAString* m_pNative;
        #endregion

        #region Member functions
        internal unsafe valrarix.CNMEAString* GetNativePtr()
        {
            return m_pNative;
        }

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
        #endregion
    }
}
