/*
 * View model for the licence dialog. The constructor registers the bound values, then UpdateStatus
 * fills them from the CoreNET.Licence flags and the application's current licence record. The
 * status text, its brush and CanOrder all follow from those flags. DataReadOnly is CanOrder
 * inverted, so the user form can be edited only when ordering is allowed. The order command checks
 * the form through GetUserInput, asks the user to accept the general terms, then passes the
 * request to the main application model and reports the outcome.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CoreNET;
using EVVOZO.Commander.Main;

namespace EVVOZO.Commander.Dialogs.Licence
{
    public class LicenceModel : BaseModel
    {
        /// <summary>
        /// Blue marks the pro and demo states; red marks locked and also the invalid fall-through
        /// case in UpdateStatus.
        /// </summary>
        private readonly SolidColorBrush COL_LIC_VALID = Brushes.Blue;
        private readonly SolidColorBrush COL_LIC_LOCKED = Brushes.Red;
        /// <summary>
        /// Backs LicStatusColor, which is kept outside the property store, so UpdateStatus has to
        /// announce its change by name.
        /// </summary>
        private SolidColorBrush m_StatusColor;

        public LicenceModel()
        {
            // Each value is registered with its initial value in the base model's store before
            // UpdateStatus assigns it through the property setters.
            AddValueProperty("LicStatus", string.Empty);
            AddValueProperty("LicMachine", string.Empty);
            // user
            AddValueProperty("Firstname", string.Empty);
            AddValueProperty("Lastname", string.Empty);
            AddValueProperty("EMail", string.Empty);
            AddValueProperty("TAN", string.Empty);
            AddValueProperty("PhoneNr", string.Empty);
            AddValueProperty("Company", string.Empty);
            AddValueProperty("CustomerId", string.Empty);
            AddValueProperty("CanOrder", false);
            var m = MainApp.AppModel;
            // Localizer must be set before UpdateStatus runs, because UpdateStatus reads
            // LOC_STATUS_LOCKED or LOC_STATUS_INVALID through it.
            Localizer = m.Localizer;
            OnOrder = new RelayCmd(DoOrder);
            m_StatusColor = COL_LIC_VALID;
            UpdateStatus(MainApp.AppModel.Licence.CurrentLicence);
        }

        public override void Close()
        {
        }

        /// <summary>
        /// The checks run in order: locked wins over pro, pro wins over demo, and anything else is
        /// shown as invalid. CanOrder ends up true in the demo and invalid cases and false when
        /// locked or pro. For example, a demo licence gives the demo title, a blue brush and an
        /// editable form.
        /// </summary>
        private void UpdateStatus(LicInfo licInfo)
        {
            string State;

            if (CoreNET.Licence.IsLocked)
            {
                State = LOC_STATUS_LOCKED;
                m_StatusColor = COL_LIC_LOCKED;
            }
            else if (CoreNET.Licence.IsProMode)
            {
                State = Properties.Resources.LIC_PRO;
                m_StatusColor = COL_LIC_VALID;
            }
            else if (CoreNET.Licence.IsDemoMode)
            {
                State = MainApp.AppModel.GetDemoTitle();
                m_StatusColor = COL_LIC_VALID;
            }
            else
            {
                State = LOC_STATUS_INVALID;
                m_StatusColor = COL_LIC_LOCKED;
            }
            CanOrder = !CoreNET.Licence.IsLocked && !CoreNET.Licence.IsProMode;
            LicStatus = State;
            LicMachine = MainApp.AppModel.Licence.MachineID;
            Firstname = licInfo.FirstName;
            Lastname = licInfo.LastName;
            EMail = licInfo.EMail;
            PhoneNr = licInfo.PhoneNr;
            Company = licInfo.Company;
            CustomerId = licInfo.UserDevId;
            // LicStatusColor and DataReadOnly are computed getters, not store entries, so bindings
            // learn their new values only through these explicit notifications.
            FireChangedEvent("LicStatusColor");
            FireChangedEvent("DataReadOnly");
        }
        //
        //  ORDER PRO LICENSE
        //
        public RelayCmd OnOrder { get; private set; }
        /// <summary>
        /// arg is expected to be the licence dialog itself, which owns the general terms dialog and
        /// is cast to LicenceDlg to close it. Because of the short-circuit &amp;&amp;, the terms
        /// dialog appears only after the required fields pass.
        /// </summary>
        private void DoOrder(object arg)
        {
            LicInfo licInfo = GetUserInput();
            if (null != licInfo && ShowGeneralTerms(arg as Window))
            {
                MainAppModel m = Main.MainApp.AppModel;
                // The wait cursor covers only the synchronous request call.
                Mouse.OverrideCursor = Cursors.Wait;
                m.RequestFullLicence(licInfo);
                Mouse.OverrideCursor = null;
                // When ShowLicenceHttpError returns false, the licence dialog is closed with
                // DialogResult false; otherwise it stays open.
                if (!MainApp.Current.ShowLicenceHttpError(m.Licence.CurrentLicence))
                    ((LicenceDlg)arg).DialogResult = false;
            }
        }

        /// <summary>
        /// ShowDialog yields a nullable bool, and only an explicit true counts as acceptance; null
        /// and false both return false.
        /// </summary>
        private bool ShowGeneralTerms(Window owner)
        {
            MainAppModel main = MainApp.AppModel;
            GeneralTermsDlg dlg = new GeneralTermsDlg();
            dlg.Owner = owner;
            dlg.DataContext = main;
            dlg.SetInfoText(main.LOC_DLG_GTERMS_PRO_ONLINE);
            var result = dlg.ShowDialog();
            return null != result && (bool)result == true;
        }

        /// <summary>
        /// First name, last name, e-mail and TAN are required after trimming, so an entry of only
        /// spaces counts as empty and triggers the warning with a null result. The optional fields
        /// are trimmed too, and the request is always built with Status Invalid.
        /// </summary>
        internal LicInfo GetUserInput()
        {
            string fn = Firstname.Trim();
            string ln = Lastname.Trim();
            string em = EMail.Trim();
            string tan = TAN.Trim();
            if (0 == fn.Length || 0 == ln.Length || 0 == em.Length || 0 == tan.Length)
            {
                MainApp.ShowWarningMsg(LOC_MSG_REQUIRED);
                return null;
            }
            return new LicInfo()
            {
                FirstName = fn, LastName = ln, EMail = em, TAN = tan,
                PhoneNr = PhoneNr.Trim(), Company = Company.Trim(), UserDevId = CustomerId.Trim(),
                Status = LicInfo.LicStatus.Invalid
            };
        }

        public string LicMachine
        {
            get { return GetStringProperty("LicMachine", string.Empty); }
            set { SetValueProperty("LicMachine", value); }
        }

        public string LicStatus
        {
            get { return GetStringProperty("LicStatus", string.Empty); }
            set { SetValueProperty("LicStatus", value); }
        }

        /// <summary>
        /// Read-only; it changes only inside UpdateStatus.
        /// </summary>
        public SolidColorBrush LicStatusColor
        {
            get { return m_StatusColor; }
        }

        public string Firstname
        {
            get { return GetStringProperty("Firstname", string.Empty); }
            set { SetValueProperty("Firstname", value); }
        }

        public string Lastname
        {
            get { return GetStringProperty("Lastname", string.Empty); }
            set { SetValueProperty("Lastname", value); }
        }

        public string EMail
        {
            get { return GetStringProperty("EMail", string.Empty); }
            set { SetValueProperty("EMail", value); }
        }

        public string TAN
        {
            get { return GetStringProperty("TAN", string.Empty); }
            set { SetValueProperty("TAN", value); }
        }

        public string PhoneNr
        {
            get { return GetStringProperty("PhoneNr", string.Empty); }
            set { SetValueProperty("PhoneNr", value); }
        }

        public string Company
        {
            get { return GetStringProperty("Company", string.Empty); }
            set { SetValueProperty("Company", value); }
        }

        public string CustomerId
        {
            get { return GetStringProperty("CustomerId", string.Empty); }
            set { SetValueProperty("CustomerId", value); }
        }

        public bool CanOrder
        {
            get { return GetStatusProperty("CanOrder", false); }
            private set { SetValueProperty("CanOrder", value); }
        }
        /// <summary>
        /// Derived from CanOrder, so it is true when the licence is locked or pro.
        /// </summary>
        public bool DataReadOnly
        {
            get { return !CanOrder; }
        }
        // TEXT ACCORDING TO LANGUAGE

        private string GetLicenceText(string node)
        {
            return Localizer.GetDialogText(Localizer.SubGroup.Licence, node);
        }

        public string LOC_DLG_TITLE
        {
            get { return GetLicenceText("Title"); }
        }
        public string LOC_GRP_STATUS
        {
            get { return GetLicenceText("StatusTitle"); }
        }
        public string LOC_STATUS_INVALID
        {
            get { return GetLicenceText("StatusInvalid"); }
        }
        public string LOC_STATUS_LOCKED
        {
            get { return GetLicenceText("StatusLocked"); }
        }
        public string LOC_GRP_FORM
        {
            get { return GetLicenceText("FormTitle"); }
        }
        public string LOC_FIRSTNAME
        {
            get { return GetLicenceText("FormFirstname"); }
        }
        public string LOC_LASTNAME
        {
            get { return GetLicenceText("FormLastname"); }
        }
        public string LOC_EMAIL
        {
            get { return GetLicenceText("FormMail"); }
        }
        public string LOC_TAN
        {
            get { return GetLicenceText("FormTAN"); }
        }
        public string LOC_COMPANY
        {
            get { return GetLicenceText("FormCompany"); }
        }
        public string LOC_PHONE
        {
            get { return GetLicenceText("FormPhone"); }
        }
        public string LOC_DEVICE
        {
            get { return GetLicenceText("FormDevice"); }
        }
        public string LOC_MACHINE_ID
        {
            get { return GetLicenceText("FormMachineId"); }
        }
        public string LOC_BTN_ORDER_PRO
        {
            get { return GetLicenceText("ButtonOrderPro"); }
        }
        public string LOC_MSG_REQUIRED
        {
            get { return GetLicenceText("MessagesRequired"); }
        }
    }
}
