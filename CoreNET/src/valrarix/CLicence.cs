/*
 * Keeps one licence state per process in s_Current, guarded by s_Lock, which the status queries
 * read and the check and request paths replace. checkLicence reads the licence file and Verify
 * decides whether it counts. The demo and full requests post to the server, verify the answer and
 * save it to licPath before it becomes current. Each path then returns a Snapshot, a separate copy
 * that the caller frees, so callers never hold the shared object.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace valrarix
{
    /// <summary>
    /// The licence of this process (one state for all CLicence objects, as the static flags read it).
    /// A licence file counts only when its signature verifies (Module1.tc) with the public key that
    /// CGSSimpleRSA holds, and it is for this application, this or a lower internal version and this
    /// machine. Requests go to the licence server at the setting CORENET_LICENCE_URL: POST
    /// "&lt;url&gt;/demo" or "&lt;url&gt;/full" with the request in the licence text form; the server
    /// answers 200 with a licence file's text, or an error status with "ErrorCode=n" and
    /// "ErrorText=..." lines.
    /// </summary>
    internal unsafe partial struct CLicence
    {
        private static readonly object s_Lock = new object();
        private static LicenceData s_Current = new LicenceData();
        /// <summary>
        /// One client is reused for every request; when the 20-second timeout runs out, the call
        /// throws TaskCanceledException, which Post reports as an error.
        /// </summary>
        private static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        internal static CLicence* Create()
        {
            // The NativeData handed over carries no licence data, because every licence query
            // reads the static state.
            return Heap.New<CLicence>(new NativeData());
        }

        internal static void Delete(CLicence* p)
        {
            Heap.Delete(p);
        }

        internal static bool IsValid()
        {
            lock (s_Lock) { return (s_Current.Status == CLicInfo.Status.Demo || s_Current.Status == CLicInfo.Status.Pro || s_Current.Status == CLicInfo.Status.Full) && !s_Current.IsExpired; }
        }

        internal static bool IsLocked()
        {
            lock (s_Lock) { return s_Current.Status == CLicInfo.Status.Locked; }
        }

        internal static bool IsSignedUp()
        {
            // True for every status except Invalid, so a Locked or expired licence still counts as
            // signed up.
            lock (s_Lock) { return s_Current.Status != CLicInfo.Status.Invalid; }
        }

        internal static bool IsDemo()
        {
            lock (s_Lock) { return s_Current.Status == CLicInfo.Status.Demo && !s_Current.IsExpired; }
        }

        internal static bool IsPro()
        {
            // Full includes Pro: a Full licence makes both IsPro and IsFull true.
            lock (s_Lock) { return (s_Current.Status == CLicInfo.Status.Pro || s_Current.Status == CLicInfo.Status.Full) && !s_Current.IsExpired; }
        }

        internal static bool IsFull()
        {
            lock (s_Lock) { return s_Current.Status == CLicInfo.Status.Full && !s_Current.IsExpired; }
        }

        internal static bool IsDemoExpired(CLicence* p)
        {
            // p is not read; the answer comes from the shared state alone.
            lock (s_Lock) { return s_Current.Status == CLicInfo.Status.Demo && s_Current.IsExpired; }
        }

        /// <summary>This machine's id: the FNV-1 hash (Module1.tf) of the machine name, as "XXXX-XXXX".</summary>
        internal static string MachineId()
        {
            uint hash = Module1.tf(null, Encoding.UTF8.GetBytes(Environment.MachineName.ToUpperInvariant()));
            // The upper and lower 16 bits each become four hex digits, e.g. a hash of 0x1234ABCD
            // gives "1234-ABCD".
            return (hash >> 16).ToString("X4") + "-" + (hash & 0xFFFF).ToString("X4");
        }

        internal static sbyte* PtrMethPointer_getMachineID(CLicence* p)
        {
            // The string is held by the NativeData of p under the key "machine".
            return Heap.Get<NativeData>(p).Ansi("machine", MachineId());
        }

        /// <summary>
        /// Reads and checks the licence file; a missing, malformed or unverified file makes the
        /// licence invalid. Returns a copy of the current licence (owned by the caller); changed tells
        /// whether the state changed.
        /// </summary>
        internal static CLicInfo* PtrMethPointer_checkLicence(CLicence* p, CLicInfo.LicApps app, uint internVer, string licPath, out bool changed)
        {
            string text = null;
            try
            {
                // A null, empty or missing path leaves text null, and then Verify rejects it.
                if (!string.IsNullOrEmpty(licPath) && File.Exists(licPath))
                {
                    text = File.ReadAllText(licPath);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                text = null;
            }
            // A rejected file yields a licence holding only app and internVer, with the status at
            // its default.
            LicenceData lic = Verify(text, app, internVer) ?? new LicenceData { AppId = app, InternVer = internVer };
            lock (s_Lock)
            {
                // Compared before the swap, so changed is true when the status or remaining days
                // differ from the old licence.
                changed = lic.Status != s_Current.Status || lic.ExpiresIn != s_Current.ExpiresIn;
                // The old licence is disposed before it is replaced, because s_Current owns it and
                // every caller holds only its own copy.
                s_Current.Dispose();
                s_Current = lic;
                return Snapshot();
            }
        }

        internal static CLicInfo* PtrMethPointer_requestDemoLicence(CLicence* p, CLicInfo.LicApps app, uint internVer, string licPath, out bool changed)
        {
            LicenceData request = new LicenceData { AppId = app, InternVer = internVer, Status = CLicInfo.Status.Demo };
            return Request(p, "demo", request, licPath, out changed);
        }

        internal static CLicInfo* PtrMethPointer_requestFullLicence(CLicence* p, CLicInfo* licInfo, string licPath, out bool changed)
        {
            // The caller's licence is copied, so MachineId set in Request does not change the
            // caller's object.
            return Request(p, "full", Heap.Get<LicenceData>(licInfo).Copy(), licPath, out changed);
        }

        private static CLicInfo* Request(CLicence* p, string kind, LicenceData request, string licPath, out bool changed)
        {
            // The server receives this machine's id, and Verify checks that the answer carries the
            // same one.
            request.MachineId = MachineId();
            string answer = Post(kind, request.Format(), out CHttpErrorInfo* error);
            LicenceData lic = null;
            if (answer != null)
            {
                lic = Verify(answer, request.AppId, request.InternVer);
                if (lic == null)
                {
                    // The server answered 200 with text that fails Verify; status 200 with
                    // LIC_INVALID tells this case apart from a transport error.
                    error = CHttpErrorInfo.Create(200, ErrorTexts.LIC_INVALID, ErrorTexts.Get(ErrorTexts.LIC_INVALID, null));
                }
                else
                {
                    // Only a licence that passes Verify is written to licPath, so the next
                    // checkLicence finds it.
                    File.WriteAllText(licPath, answer);
                }
            }
            lock (s_Lock)
            {
                // Without a new licence, changed stays false and the current licence stays in
                // place, but its HttpError is still set, so the snapshot shows why the request
                // failed.
                changed = lic != null && (lic.Status != s_Current.Status || lic.ExpiresIn != s_Current.ExpiresIn);
                if (lic != null)
                {
                    s_Current.Dispose();
                    s_Current = lic;
                }
                s_Current.SetHttpError(error);
                return Snapshot();
            }
        }

        /// <summary>Returns the answer text of a 200 answer; otherwise null and the error.</summary>
        private static string Post(string kind, string body, out CHttpErrorInfo* error)
        {
            error = null;
            string url = Environment.GetEnvironmentVariable("CORENET_LICENCE_URL");
            if (string.IsNullOrEmpty(url))
            {
                // Status 0 marks an error that arose before any HTTP answer; the catch below uses
                // it as well.
                error = CHttpErrorInfo.Create(0, ErrorTexts.LIC_SERVER_NOT_SET, ErrorTexts.Get(ErrorTexts.LIC_SERVER_NOT_SET, null));
                return null;
            }
            try
            {
                // Trailing slashes are trimmed, so a setting ending in "/" does not yield a double
                // slash before kind. The call blocks the calling thread until the answer comes or
                // the timeout ends.
                using (HttpResponseMessage answer = s_Http.PostAsync(url.TrimEnd('/') + "/" + kind, new StringContent(body, Encoding.UTF8, "text/plain")).GetAwaiter().GetResult())
                {
                    // The body is read before the status check, because error answers carry their
                    // ErrorCode and ErrorText lines in it.
                    string text = answer.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (answer.IsSuccessStatusCode)
                    {
                        return text;
                    }
                    uint code = ErrorTexts.LIC_SERVER_REFUSED;
                    string errorText = ErrorTexts.Get(ErrorTexts.LIC_SERVER_REFUSED, null);
                    // Each matching line overrides the one before it, e.g. "ErrorCode=17" sets
                    // code to 17, while "ErrorCode=x" keeps LIC_SERVER_REFUSED. Substring(10)
                    // skips the ten characters of the prefix.
                    foreach (string line in text.Split('\n'))
                    {
                        string l = line.TrimEnd('\r');
                        if (l.StartsWith("ErrorCode=", StringComparison.Ordinal) && uint.TryParse(l.Substring(10), out uint c))
                        {
                            code = c;
                        }
                        else if (l.StartsWith("ErrorText=", StringComparison.Ordinal))
                        {
                            errorText = l.Substring(10);
                        }
                    }
                    error = CHttpErrorInfo.Create((uint)answer.StatusCode, code, errorText);
                    return null;
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is UriFormatException || ex is InvalidOperationException)
            {
                error = CHttpErrorInfo.Create(0, ErrorTexts.FAILED, url + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>The licence of a licence text, or null unless it parses, verifies and fits.</summary>
        private static LicenceData Verify(string text, CLicInfo.LicApps app, uint internVer)
        {
            LicenceData lic = LicenceData.Parse(text, out string signedText, out string key);
            // The signature check comes first, so the app, version and machine fields are trusted
            // only after it.
            if (lic == null || key == null || !Module1.tc(null, signedText, key, lic.Version))
            {
                return null;
            }
            // The licence version must be at least the caller's: a licence for 5 accepts 3 or 5
            // but rejects 6.
            if (lic.AppId != app || lic.InternVer < internVer || lic.MachineId != MachineId())
            {
                return null;
            }
            return lic;
        }

        /// <summary>
        /// Called inside s_Lock.
        /// </summary>
        private static CLicInfo* Snapshot()
        {
            LicenceData copy = s_Current.Copy();
            HttpErrorData error = Heap.Get<HttpErrorData>(s_Current.HttpError);
            if (error != null)
            {
                // The error is rebuilt as a new native object, so the returned CLicInfo owns its
                // own error apart from s_Current's.
                copy.HttpError = CHttpErrorInfo.Create(error.StatusCode, error.ErrorCode, error.ErrorText);
            }
            return CLicInfo.Create(copy);
        }
    }
}
