/*
 * Native halves of two handle classes, each holding a pointer to a native reference-system object
 * or manager. Both release it the same way: Destroy calls OnPreDestroyNative and then
 * ReleaseNative. ReleaseNative deletes the native object only when the handle owns it, and it
 * clears the pointer in every case, so HasValidPtr turns false afterwards. The manager's
 * SystemNames walks the native list by index and wraps each entry to read its data. CountryNames
 * builds on SystemNames to give each country once, in sorted order.
 */
using System.Collections.Generic;

namespace CoreNET
{
    //=========================================================================
    // class RefSystemHandle (native half)
    //=========================================================================
    public partial class RefSystemHandle
    {
        /// <summary>
        /// destroy says whether this handle owns pNative; with false, release only forgets the
        /// pointer and leaves the native object alive.
        /// </summary>
        internal unsafe RefSystemHandle(valrarix.CRefSystem* pNative, bool destroy, bool logTrace)
        {
            m_pNative = pNative;
            m_Destroy = destroy;
            m_LogTrace = logTrace;
        }

        ~RefSystemHandle()
        {
            Dispose(false);
        }

        public unsafe bool HasValidPtr()
        {
            return m_pNative != null;
        }

        internal void Destroy()
        {
            OnPreDestroyNative();
            ReleaseNative();
        }

        internal unsafe void ReleaseNative()
        {
            // Deleting only when m_Destroy is set keeps borrowed objects alive, and clearing the
            // pointer afterwards makes a second call delete nothing.
            if (m_Destroy && m_pNative != null)
            {
                valrarix.Heap.Delete(m_pNative);
            }
            m_pNative = null;
        }

        public unsafe string Country
        {
            // Once the pointer has been released this yields null instead of reading native
            // memory.
            get { return HasValidPtr() ? new string(valrarix.CRefSys.pbcrefsys_getcountry(m_pNative)) : null; }
        }
    }

    //=========================================================================
    // class RefSystemManagerHandle (native half)
    //=========================================================================
    public partial class RefSystemManagerHandle
    {
        public unsafe RefSystemManagerHandle()
        {
            // The manager is created here, so this handle always owns it and deletes it on
            // release.
            m_pNative = valrarix.CRefSystemManager.Create();
            m_Destroy = true;
        }

        ~RefSystemManagerHandle()
        {
            Dispose(false);
        }

        public unsafe bool HasValidPtr()
        {
            return m_pNative != null;
        }

        internal void Destroy()
        {
            OnPreDestroyNative();
            ReleaseNative();
        }

        internal unsafe void ReleaseNative()
        {
            if (m_Destroy && m_pNative != null)
            {
                valrarix.Heap.Delete(m_pNative);
            }
            m_pNative = null;
        }

        /// <summary>Name, country, datum and projection of every loaded system.</summary>
        public unsafe List<RefSysData> SystemNames
        {
            get
            {
                List<RefSysData> names = new List<RefSysData>();
                // The count is read once and entries are fetched by index 0 to count-1; a count of
                // 0 yields an empty list.
                uint count = valrarix.CRefSystemManager.getCount(m_pNative);
                for (uint i = 0; i < count; i++)
                {
                    // A temporary RefSystem wraps each native entry only so its SystemData can be
                    // read.
                    names.Add(new RefSystem(valrarix.CRefSystemManager.getSystem(m_pNative, i)).SystemData);
                }
                return names;
            }
        }

        /// <summary>The countries of the loaded systems, each once, sorted.</summary>
        public List<string> CountryNames
        {
            get
            {
                // OrdinalIgnoreCase makes "Germany" and "GERMANY" one entry, and the first one
                // added is kept; the set also does the sorting.
                SortedSet<string> countries = new SortedSet<string>(System.StringComparer.OrdinalIgnoreCase);
                foreach (RefSysData data in SystemNames)
                {
                    countries.Add(data.Country);
                }
                // Every access re-reads the whole native list through SystemNames.
                return new List<string>(countries);
            }
        }
    }
}
