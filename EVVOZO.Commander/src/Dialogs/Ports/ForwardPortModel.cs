/*
 * Backs the dialog for forwarding NMEA output. It loads the forwarding options and the saved
 * virtual port from the application settings into named properties, lets the view edit them, and
 * writes them back on OK. The port list is rebuilt on each reload with an offline entry first and
 * a blank entry second, and selecting either one counts as off. Each assignment of VirtualPort
 * recomputes VPortEnabled, so the port controls follow the selection, while Cancel closes the
 * window without touching the settings.
 */
using CoreNET;
using static EVVOZO.Commander.Localizer;
using EVVOZO.Commander.Main;
using System.Collections.Generic;
using System.Windows;

namespace EVVOZO.Commander.Dialogs.Ports
{
    public class ForwardPortModel : BaseModel
    {
        //===========================================
        // constructor

        public ForwardPortModel()
        {
            // The localizer is set before any property is added, because the reload in
            // AddProperties builds its offline entry from LOC_PORT_OFFLINE_NAME, which reads
            // through it.
            MainAppModel appModel = MainApp.AppModel;
            Localizer = appModel.Localizer;

            AddProperties();
            AddCommands();
        }

        //==========================================
        // close

        public override void Close()
        {
            TraceLog.LogDebug("close model");
        }

        //========================================
        // model

        private void AddProperties()
        {
            Settings.AppSettings settings = MainApp.AppModel.Settings;
            AddValueProperty("ForwardToProvider", settings.NmeaOutputProviderUse);
            // Concatenating the stored height value gives the key of one height radio property;
            // for example ForwardHeight.Ellipsoidal yields "FwdhEllipsoidal", which
            // FwdhEllipsoidal then reports as selected.
            AddValueProperty("FwdHeightType", "Fwdh" + settings.NmeaOutputProviderHeight);
            AddValueProperty("ForwardGGAOnly", settings.NmeaOutputGGAOnly);

            PortInfo savedPort = new PortInfo();
            AddValueProperty("VirtualPort", savedPort);
            AddValueProperty("VPortEnabled", false);

            // The reload must come before the saved port is restored, since it resets VirtualPort
            // to the offline entry; running it afterwards would discard the saved selection.
            DoOnReloadPorts(null);

            if (settings.NmeaOutputVPortUse)
            {
                // The restored selection is a fresh PortInfo carrying only the stored name, and
                // assigning it through the setter turns VPortEnabled on unless that name is blank
                // or equals the offline text.
                savedPort.Name = settings.NmeaOutputVPortName;
                VirtualPort = savedPort;
            }
        }

        //==============================================================
        // commands

        private void AddCommands()
        {
            OnCancel = new RelayCmd(DoOnCancel);
            OnOK = new RelayCmd(DoOnOK);
            OnReloadPorts = new RelayCmd(DoOnReloadPorts);
        }

        public RelayCmd OnCancel { get; private set; }
        private void DoOnCancel(object arg)
        {
            // Only a Window argument is acted on; with any other argument Cancel does nothing.
            if (arg is Window window)
            {
                window.DialogResult = false;
                window.Close();
            }
        }


        public RelayCmd OnOK { get; private set; }
        private void DoOnOK(object arg)
        {
            // Settings are written before the Window check, so they are saved even when the
            // argument is not a Window.
            SaveSettings();

            if (arg is Window window)
            {
                window.DialogResult = true;
                window.Close();
            }
        }

        public RelayCmd OnReloadPorts { get; private set; }
        private void DoOnReloadPorts(object arg)
        {
            // The read ports are copied into a new list, so the two inserts leave the source
            // untouched; inserting the blank entry and then the offline entry at index 0 gives the
            // order offline, blank, real ports.
            List<PortInfo> ports = new List<PortInfo>(MainApp.AppModel.ReadPortList());
            PortInfo offlinePort = new PortInfo() { Name = LOC_PORT_OFFLINE_NAME, Description = LOC_PORT_OFFLINE_DESCR };
            ports.Insert(0, new PortInfo() { Name = string.Empty, Description = string.Empty });
            ports.Insert(0, offlinePort);

            // PortList is a plain property, so the change event is raised by hand for the view to
            // pick up the new list.
            PortList = ports;
            FireChangedEvent("PortList");

            // Every reload drops the previous selection and falls back to offline, which also
            // clears VPortEnabled.
            VirtualPort = offlinePort;
        }

        //===========================================================
        // actions

        private void SaveSettings()
        {
            Settings.AppSettings settings = MainApp.AppModel.Settings;

            settings.NmeaOutputProviderUse = ForwardToProvider;

            // Anything that is neither ellipsoidal nor local height, including a FwdHeightType
            // matching no radio name, is saved as orthometric.
            if (FwdhEllipsoidal)
            {
                settings.NmeaOutputProviderHeight = ForwardHeight.Ellipsoidal;
            }
            else if (FwdhLocalHeight)
            {
                settings.NmeaOutputProviderHeight = ForwardHeight.LocalHeight;
            }
            else
            {
                settings.NmeaOutputProviderHeight = ForwardHeight.Orthometric;
            }

            settings.NmeaOutputGGAOnly = ForwardGGAOnly;

            // An off selection is stored as unused with an empty name, so the next opening stays
            // on the offline entry.
            if (IsVPortOff())
            {
                settings.NmeaOutputVPortUse = false;
                settings.NmeaOutputVPortName = string.Empty;
            }
            else
            {
                settings.NmeaOutputVPortUse = true;
                settings.NmeaOutputVPortName = VirtualPort.Name;
            }

            MainApp.AppModel.SaveSettings();
        }

        /// <summary>
        /// Offline is recognised only by comparing the name with the localized offline text. A real
        /// port with that same name would count as offline, and so does the blank spacer entry.
        /// </summary>
        private bool IsVPortOff()
        {
            PortInfo vport = VirtualPort;
            return (vport != null && (vport.Name == LOC_PORT_OFFLINE_NAME || string.IsNullOrEmpty(vport.Name)));
        }

        private void EnablePortSettings()
        {
            // Any selection other than the offline entry or the blank entry at index 1 enables the
            // port settings.
            VPortEnabled = !IsVPortOff();
        }






        //==========================================
        // properties

        public bool ForwardToProvider
        {
            get { return GetStatusProperty("ForwardToProvider", false); }
            set { SetValueProperty("ForwardToProvider", value); }
        }

        /// <summary>
        /// The three height flags share the "FwdHeightType" key and each getter compares it with
        /// its own name, so at most one reads true; each setter stores its own name without reading
        /// the assigned value.
        /// </summary>
        public bool FwdhEllipsoidal
        {
            get { return GetStringProperty("FwdHeightType", string.Empty).Equals("FwdhEllipsoidal"); }
            set { SetRadioProperty("FwdHeightType", "FwdhEllipsoidal"); }
        }

        public bool FwdhOrthometric
        {
            get { return GetStringProperty("FwdHeightType", string.Empty).Equals("FwdhOrthometric"); }
            set { SetRadioProperty("FwdHeightType", "FwdhOrthometric"); }
        }

        public bool FwdhLocalHeight
        {
            get { return GetStringProperty("FwdHeightType", string.Empty).Equals("FwdhLocalHeight"); }
            set { SetRadioProperty("FwdHeightType", "FwdhLocalHeight"); }
        }

        public bool ForwardGGAOnly
        {
            get { return GetStatusProperty("ForwardGGAOnly", true); }
            set { SetValueProperty("ForwardGGAOnly", value); }
        }

        public bool VPortEnabled
        {
            get { return GetStatusProperty("VPortEnabled",false); }
            set { SetValueProperty("VPortEnabled", value); }
        }

        public List<PortInfo> PortList { get; private set; }

        public PortInfo VirtualPort
        {
            get { return GetObjectProperty("VirtualPort", null) as PortInfo; }
            set
            {
                SetValueProperty("VirtualPort", value);
                // Recomputing VPortEnabled here keeps it in step with the selection, including the
                // assignments made during construction and reload.
                EnablePortSettings();
            }
        }

        //===========================================
        // texts

        private string GetPortText(string node)
        {
            return Localizer.GetDialogText(SubGroup.ForwardPort, node);
        }
        private string GetGlobalText(string node)
        {
            return Localizer.GetAppText(SubGroup.Global, node);
        }

        public string LOC_BTN_OK { get { return GetGlobalText("ButtonsOK"); } }
        public string LOC_BTN_CANCEL { get { return GetGlobalText("ButtonsCancel"); } }
        public string LOC_PORT_RELOAD { get { return GetGlobalText("PortReload"); } }
        /// <summary>
        /// This text both names the offline entry built by the reload and is the value IsVPortOff
        /// compares against.
        /// </summary>
        public string LOC_PORT_OFFLINE_NAME { get { return GetGlobalText("PortOfflineName"); } }
        public string LOC_PORT_OFFLINE_DESCR { get { return GetGlobalText("PortOfflineDescr"); } }

        public string LOC_DLG_TITLE { get { return GetPortText("Title"); } }
        public string LOC_GRP_PROVIDER { get { return GetPortText("WinProviderTitle"); } }
        public string LOC_PROV_FORWARD { get { return GetPortText("WinProviderForward"); } }
        public string LOC_PROV_FWD_HEIGHT { get { return GetPortText("WinProviderFwdHeightTitle"); } }
        public string LOC_PROV_FWDZ_ELLIPS { get { return GetPortText("WinProviderFwdHeightEllipsoidal"); } }
        public string LOC_PROV_FWDZ_ORTHO { get { return GetPortText("WinProviderFwdHeightOrthometric"); } }
        public string LOC_PROV_FWDZ_LOCAL { get { return GetPortText("WinProviderFwdHeightLocalHeight"); } }
        public string LOC_GRP_FORWARD_NMEA { get { return GetPortText("ForwardNmeaTitle"); } }
        public string LOC_FWDNMEA_PORT { get { return GetPortText("ForwardNmeaPort"); } }
        public string LOC_FWDNMEA_GGA_ONLY { get { return GetPortText("ForwardNmeaGGAOnly"); } }
    }
}
