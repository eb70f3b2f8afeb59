/*
 * Keeps the list of reference systems that native callers see, plus the active one. The list is
 * filled from a file, from an EPSG web service or by single adds, and is written back as XML. Each
 * entry is a CRefSystem* made by Heap.New around a RefSys, and Add and Clear are where entries get
 * deleted. So a pointer from the indexer, Active or getSystem lasts only until its entry is
 * replaced or the list is cleared. Names match case-insensitively everywhere, and every insertion
 * goes through Add, so no two entries share a name. Load and FetchByEPSG parse fully before they
 * change the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace valrarix
{
    /// <summary>
    /// Managed state behind a CRefSystemManager*: the list of reference systems read from
    /// RefSys.csl (one "country;name;WKT" line each) or EpsgSys.xml, and the active one.
    /// </summary>
    internal sealed unsafe class RefSysManager : NativeData, IDisposable
    {
        /// <summary>
        /// Pointers are kept as IntPtr because a List cannot hold pointer types, and each one is
        /// cast back when used.
        /// </summary>
        private readonly List<IntPtr> m_Systems = new List<IntPtr>();   // CRefSystem*
        /// <summary>
        /// Points at one entry of m_Systems or is null. Add, Clear and a failed Select reset it, so
        /// it never outlives the entry it names.
        /// </summary>
        private CRefSystem* m_pActive;

        internal int Count { get { return m_Systems.Count; } }

        internal CRefSystem* this[int index] { get { return (CRefSystem*)m_Systems[index]; } }

        internal CRefSystem* Active { get { return m_pActive; } }

        /// <summary>
        /// Linear search that returns the first case-insensitive name match, or null. Since Add
        /// keeps names unique, the first match is the only one.
        /// </summary>
        internal RefSys Find(string name)
        {
            foreach (IntPtr p in m_Systems)
            {
                RefSys system = Heap.Get<RefSys>((void*)p);
                if (string.Equals(system.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return system;
                }
            }
            return null;
        }

        internal bool Select(string name)
        {
            // Cleared first, so a name that matches nothing leaves no active system rather than
            // the previous one.
            m_pActive = null;
            foreach (IntPtr p in m_Systems)
            {
                if (string.Equals(Heap.Get<RefSys>((void*)p).Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    m_pActive = (CRefSystem*)p;
                    return true;
                }
            }
            return false;
        }

        /// <summary>Adds a system; one of the same name is replaced.</summary>
        internal void Add(RefSys system)
        {
            for (int i = 0; i < m_Systems.Count; i++)
            {
                if (string.Equals(Heap.Get<RefSys>((void*)m_Systems[i]).Name, system.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The active pointer is dropped before its entry is deleted; otherwise Active
                    // would keep pointing at the deleted entry.
                    if ((CRefSystem*)m_Systems[i] == m_pActive)
                    {
                        m_pActive = null;
                    }
                    Heap.Delete((void*)m_Systems[i]);
                    // The replacement takes the old slot, so the indexes of the other systems do
                    // not shift.
                    m_Systems[i] = (IntPtr)CRefSystem.Create(system);
                    return;
                }
            }
            m_Systems.Add((IntPtr)CRefSystem.Create(system));
        }

        internal void Clear()
        {
            foreach (IntPtr p in m_Systems)
            {
                Heap.Delete((void*)p);
            }
            m_Systems.Clear();
            m_pActive = null;
        }

        public void Dispose()
        {
            Clear();
        }

        /// <summary>Reads a system file (csl lines, or the xml that Save writes); all or nothing.</summary>
        internal uint Load(string path, bool addOn)
        {
            if (!File.Exists(path))
            {
                return ErrorTexts.TRS_FILE_NOT_FOUND;
            }
            List<RefSys> read = new List<RefSys>();
            try
            {
                string text = File.ReadAllText(path, Encoding.UTF8);
                // A leading '<' after any whitespace marks the XML form that Save writes; anything
                // else is read as csl lines.
                if (text.TrimStart().StartsWith("<", StringComparison.Ordinal))
                {
                    foreach (XElement element in XDocument.Parse(text).Root.Elements("RefSystem"))
                    {
                        // A missing name attribute gives null, and RefSys then takes the name from
                        // the WKT itself; a missing country becomes empty.
                        read.Add(RefSys.Create((string)element.Attribute("name"), (string)element.Attribute("country"), element.Value.Trim()));
                    }
                }
                else
                {
                    // Splitting on '\n' alone also works for CRLF files, because Trim removes the
                    // trailing '\r'. Blank lines and lines starting with '#' are skipped.
                    foreach (string line in text.Split('\n'))
                    {
                        string trimmed = line.Trim();
                        if (trimmed.Length > 0 && !trimmed.StartsWith("#", StringComparison.Ordinal))
                        {
                            read.Add(RefSys.FromLine(trimmed));
                        }
                    }
                }
            }
            catch (Exception)
            {
                return ErrorTexts.TRS_FILE_INVALID;
            }
            // A line with fewer than three fields, or a WKT that is not a projected system, yields
            // null. One such entry rejects the whole file while the list is still unchanged.
            if (read.Contains(null))
            {
                return ErrorTexts.TRS_FILE_INVALID;
            }
            // Without addOn, the old list and the active selection are dropped only now that the
            // file is known to be good. Within one file, a later duplicate name replaces an
            // earlier one.
            if (!addOn)
            {
                Clear();
            }
            foreach (RefSys system in read)
            {
                Add(system);
            }
            return 0;
        }

        /// <summary>Writes every system as EpsgSys.xml: &lt;RefSystems&gt;&lt;RefSystem name country&gt;WKT&lt;/RefSystem&gt;...</summary>
        internal uint Save(string path)
        {
            XElement root = new XElement("RefSystems");
            foreach (IntPtr p in m_Systems)
            {
                RefSys system = Heap.Get<RefSys>((void*)p);
                root.Add(new XElement("RefSystem", new XAttribute("name", system.Name), new XAttribute("country", system.Country), system.Wkt));
            }
            try
            {
                new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(path);
                return 0;
            }
            catch (Exception)
            {
                return ErrorTexts.FAILED;
            }
        }

        /// <summary>
        /// Asks the EPSG definition service (base URL in CORENET_EPSG_URL; GET base/code answers
        /// the WKT) and adds the system under country "EPSG".
        /// </summary>
        internal uint FetchByEPSG(uint code)
        {
            string baseUrl = Environment.GetEnvironmentVariable("CORENET_EPSG_URL");
            if (string.IsNullOrWhiteSpace(baseUrl))
            {
                return ErrorTexts.TRS_EPSG_NOT_SET;
            }
            // Trailing slashes are trimmed so that exactly one separator joins base and code, e.g.
            // base 'srv/' and code 2056 give 'srv/2056'.
            string url = baseUrl.TrimEnd('/') + "/" + code;
            string wkt;
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                {
                    // The call runs on the thread pool and is then waited on, so the blocking wait
                    // does not need the caller's synchronization context. Passing the 10-second
                    // timeout throws, which is reported as no answer.
                    HttpResponseMessage response = Task.Run(() => client.GetAsync(url)).GetAwaiter().GetResult();
                    // 404 means the service does not know the code; any other non-success status
                    // counts as no answer.
                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        return ErrorTexts.TRS_EPSG_UNKNOWN;
                    }
                    if (!response.IsSuccessStatusCode)
                    {
                        return ErrorTexts.TRS_EPSG_NO_ANSWER;
                    }
                    wkt = Task.Run(() => response.Content.ReadAsStringAsync()).GetAwaiter().GetResult().Trim();
                }
            }
            catch (Exception)
            {
                return ErrorTexts.TRS_EPSG_NO_ANSWER;
            }
            // With a null name, the system is listed under the name inside the WKT. A reply that
            // is not a projected-system WKT counts as an unknown code, and Add replaces any
            // existing system of the same name.
            RefSys system = RefSys.Create(null, "EPSG", wkt);
            if (system == null)
            {
                return ErrorTexts.TRS_EPSG_UNKNOWN;
            }
            Add(system);
            return 0;
        }
    }

    internal unsafe partial struct CRefSystemManager
    {
        internal static CRefSystemManager* Create()
        {
            return Heap.New<CRefSystemManager>(new RefSysManager());
        }

        internal static uint getCount(CRefSystemManager* p)
        {
            RefSysManager mgr = Heap.Get<RefSysManager>(p);
            // When no manager is found behind p, the count is zero.
            return mgr == null ? 0u : (uint)mgr.Count;
        }

        /// <summary>The system at index (owned by the manager).</summary>
        internal static CRefSystem* getSystem(CRefSystemManager* p, uint index)
        {
            RefSysManager mgr = Heap.Get<RefSysManager>(p);
            // An index past the end gives null. The returned pointer still belongs to the manager,
            // so the caller must not delete it.
            return mgr == null || index >= mgr.Count ? null : mgr[(int)index];
        }
    }
}
