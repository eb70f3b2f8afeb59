namespace CoreNET
{
    /// <summary>The state and owner data of a licence, as the licence code reads and writes it.</summary>
    public partial class LicInfo
    {
        // The values are those of the native CLicInfo.LicApps and CLicInfo.Status.
        public enum Applications { EVVOZO_COMMANDER = 1 }

        public enum LicStatus { Invalid = 0, Demo = 1, Pro = 2, Full = 3, Locked = 4 }

        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string EMail { get; set; } = string.Empty;
        public string TAN { get; set; } = string.Empty;
        public string PhoneNr { get; set; } = string.Empty;
        public string Company { get; set; } = string.Empty;
        public string UserDevId { get; set; } = string.Empty;
        public LicStatus Status { get; set; }
        /// <summary>Whole days left of a licence with an end date (0 on the last day, negative once past).</summary>
        public int ExpiresIn { get; set; }
        /// <summary>The licence server's answer to the last failed request, or null.</summary>
        public HttpErrorInfo HttpError { get; set; }
        public uint InternVer { get; set; }
        public string Version { get; set; } = string.Empty;
        public Applications AppId { get; set; }

        /// <summary>Overwrites every field with the native licence's.</summary>
        internal unsafe void FromNative(valrarix.CLicInfo* licInfo)
        {
            valrarix.LicenceData data = valrarix.Heap.Get<valrarix.LicenceData>(licInfo);
            if (null == data)
            {
                return;
            }
            FirstName = data.FirstName;
            LastName = data.LastName;
            EMail = data.EMail;
            TAN = data.TAN;
            PhoneNr = data.PhoneNr;
            Company = data.Company;
            UserDevId = data.UserDevId;
            Status = (LicStatus)data.Status;
            ExpiresIn = data.ExpiresIn;
            HttpError = null == data.HttpError ? null : new HttpErrorInfo(data.HttpError);
            InternVer = data.InternVer;
            Version = data.Version;
            AppId = (Applications)data.AppId;
        }

        /// <summary>A new native licence (owned by the caller) with this object's fields.</summary>
        internal unsafe valrarix.CLicInfo* ToNative()
        {
            return valrarix.CLicInfo.Create(new valrarix.LicenceData
            {
                FirstName = FirstName, LastName = LastName, EMail = EMail, TAN = TAN, PhoneNr = PhoneNr,
                Company = Company, UserDevId = UserDevId, Status = (valrarix.CLicInfo.Status)Status,
                InternVer = InternVer, Version = Version, AppId = (valrarix.CLicInfo.LicApps)AppId
            });
        }
    }
}
