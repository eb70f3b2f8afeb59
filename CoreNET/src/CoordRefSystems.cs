using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace CoreNET
{
    //=========================================================================
    // RefSysData
    //=========================================================================
    public class RefSysData
    {
        /// <summary>
        /// Plain serialisable description of a reference system. All fields start as null or as the
        /// default enum value.
        /// </summary>
        private string m_Name;
        private string m_Country;
        private string m_Datum;
        private ProjectionTypes m_Projection;

        // constructor without parameters needed for serialisation
        public RefSysData() { }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        public string Datum
        {
            get { return m_Datum; }
            set { m_Datum = value; }
        }

        public ProjectionTypes Projection
        {
            get { return m_Projection; }
            set { m_Projection = value; }
        }
    }
    //=========================================================================
    // class RefSystemHandle
    //=========================================================================
    public partial class RefSystemHandle : IDisposable
    {
        /// <summary>
        /// Owns a native CRefSystem pointer. The Dispose pattern below decides whether it is fully
        /// destroyed or only released.
        /// </summary>
        private bool m_Destroy;
        private bool m_LogTrace;

        private unsafe valrarix.CRefSystem* m_pNative;   // Native pointer

        // Define this method in a base class and override it in a derived class.
        internal virtual void OnPreDestroyNative()
        {

        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // An explicit Dispose goes through Destroy. The finalizer path only calls
            // ReleaseNative, because other managed objects must not be touched there.
            if (disposing)
            {
                Destroy();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            // call our Dispose(bool) with true to tell 
            // the object the call comes from Dispose
            Dispose(true);

            // Take yourself off of the finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        internal unsafe valrarix.CRefSystem* GetNativePtr()
        {
            // Returns the raw native pointer without a check. After disposal its value depends on
            // Destroy and ReleaseNative.
            return m_pNative;
        }
    }
    //=========================================================================
    // class RefSystemManagerHandle
    //=========================================================================
    public partial class RefSystemManagerHandle : IDisposable
    {
        /// <summary>
        /// Same ownership pattern as RefSystemHandle, but for the native CRefSystemManager.
        /// </summary>
        private bool m_Destroy;
        private bool m_LogTrace;

        private unsafe valrarix.CRefSystemManager* m_pNative;   // Native pointer

        // Define this method in a base class and override it in a derived class.
        internal virtual void OnPreDestroyNative()
        {

        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Destroy handles a user-initiated dispose, while the finalizer path only calls
            // ReleaseNative.
            if (disposing)
            {
                Destroy();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            // call our Dispose(bool) with true to tell 
            // the object the call comes from Dispose
            Dispose(true);

            // Take yourself off of the finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        internal unsafe valrarix.CRefSystemManager* GetNativePtr()
        {
            // Returns the raw pointer unchecked, so callers must not use it after Dispose.
            return m_pNative;
        }
    }

}
