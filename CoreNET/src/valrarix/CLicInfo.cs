using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace valrarix
{
    /// <summary>
    /// A licence: its state and owner data. The licence file, the request to the licence server and
    /// its answer all use one text form: lines "Name=value" (names as in Format), and in a licence
    /// file a last line "Key=..." with the signature over the lines before it (see CLicence).
    /// </summary>
    internal unsafe partial struct CLicInfo
    {
        internal static CLicInfo* Create(LicenceData data)
        {
            return Heap.New<CLicInfo>(data);
        }
    }

    internal sealed unsafe class LicenceData : NativeData, IDisposable
    {
        internal CLicInfo.LicApps AppId;
        internal uint InternVer;
        internal string Version = string.Empty;
        internal CLicInfo.Status Status;
        /// <summary>The last day the licence is good for; null: no end.</summary>
        internal DateTime? Expires;
        internal string MachineId = string.Empty;
        internal string FirstName = string.Empty;
        internal string LastName = string.Empty;
        internal string EMail = string.Empty;
        internal string PhoneNr = string.Empty;
        internal string Company = string.Empty;
        internal string UserDevId = string.Empty;
        internal string TAN = string.Empty;
        /// <summary>The error of the last request to the licence server (owned), or null.</summary>
        internal CHttpErrorInfo* HttpError;

        /// <summary>Whole days left until Expires (0 on the last day, negative once past); 0 without an end.</summary>
        internal int ExpiresIn
        {
            get { return Expires.HasValue ? (int)(Expires.Value.Date - DateTime.Today).TotalDays : 0; }
        }

        internal bool IsExpired
        {
            get { return Expires.HasValue && ExpiresIn < 0; }
        }

        internal LicenceData Copy()
        {
            return Parse(Format(), out _, out _);
        }

        internal void SetHttpError(CHttpErrorInfo* error)
        {
            Heap.Delete(HttpError);
            HttpError = error;
        }

        public void Dispose()
        {
            SetHttpError(null);
        }

        internal string Format()
        {
            StringBuilder text = new StringBuilder();
            Line(text, "AppId", AppId.ToString());
            Line(text, "InternVer", InternVer.ToString(CultureInfo.InvariantCulture));
            Line(text, "Version", Version);
            Line(text, "Status", Status.ToString());
            Line(text, "Expires", Expires.HasValue ? Expires.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : string.Empty);
            Line(text, "MachineID", MachineId);
            Line(text, "FirstName", FirstName);
            Line(text, "LastName", LastName);
            Line(text, "EMail", EMail);
            Line(text, "PhoneNr", PhoneNr);
            Line(text, "Company", Company);
            Line(text, "UserDevId", UserDevId);
            Line(text, "TAN", TAN);
            return text.ToString();
        }

        private static void Line(StringBuilder text, string name, string value)
        {
            text.Append(name).Append('=').Append((value ?? string.Empty).Replace('\r', ' ').Replace('\n', ' ')).Append('\n');
        }

        /// <summary>
        /// Reads the "Name=value" lines up to a "Key=" line. Returns null for a malformed text: a
        /// non-empty line without '=', an unknown name or a value that does not parse. signedText is
        /// the lines before the Key line joined by '\n', key the Key value (null without one).
        /// </summary>
        internal static LicenceData Parse(string text, out string signedText, out string key)
        {
            signedText = null;
            key = null;
            LicenceData data = new LicenceData();
            List<string> signedLines = new List<string>();
            foreach (string raw in (text ?? string.Empty).Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                if (line.Length == 0)
                {
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0)
                {
                    return null;
                }
                string name = line.Substring(0, eq);
                string value = line.Substring(eq + 1);
                if (name == "Key")
                {
                    key = value;
                    break;
                }
                if (!data.Set(name, value))
                {
                    return null;
                }
                signedLines.Add(line);
            }
            signedText = string.Join("\n", signedLines);
            return data;
        }

        private bool Set(string name, string value)
        {
            switch (name)
            {
                case "AppId": return Enum.TryParse(value, out AppId) && Enum.IsDefined(typeof(CLicInfo.LicApps), AppId);
                case "InternVer": return uint.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out InternVer);
                case "Version": Version = value; return true;
                case "Status": return Enum.TryParse(value, out Status) && Enum.IsDefined(typeof(CLicInfo.Status), Status);
                case "Expires":
                    if (value.Length == 0)
                    {
                        Expires = null;
                        return true;
                    }
                    DateTime day;
                    bool ok = DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day);
                    Expires = day;
                    return ok;
                case "MachineID": MachineId = value; return true;
                case "FirstName": FirstName = value; return true;
                case "LastName": LastName = value; return true;
                case "EMail": EMail = value; return true;
                case "PhoneNr": PhoneNr = value; return true;
                case "Company": Company = value; return true;
                case "UserDevId": UserDevId = value; return true;
                case "TAN": TAN = value; return true;
                default: return false;
            }
        }
    }
}
