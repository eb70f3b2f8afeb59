/*
 * Backs the NTRIP client settings dialog. It loads caster credentials, automation options and the
 * RTCM forwarding target from the application settings into bindable properties. It lets the user
 * browse casters and mountpoints and manage named login profiles, then writes everything back on
 * OK. Saved automation values are plain numbers but are shown as indexes into fixed lists, so
 * loading maps each number to an index and saving maps the index back. Choosing a profile or a
 * mountpoint copies its values into the Cfg* fields, which SaveSettings and the profile commands
 * then read.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CoreNET;
using EVVOZO.Commander.Main;
using EVVOZO.Commander.Settings;

namespace EVVOZO.Commander.Dialogs.Ntrip
{
    /// <summary>
    /// Einstellungen für NTRIP-Client
    /// </summary>
    public class NtripModel : BaseModel
    {
        /// <summary>
        /// Art des Datenstrommanagements
        /// </summary>
        public enum ForwardType
        {
            /// <summary>
            /// RTCM-Datenstrom wird nicht verwaltet
            /// </summary>
            Offline,

            /// <summary>
            /// RTCM wird zurück an den Empfänger weitergeleitet
            /// </summary>
            Input,

            /// <summary>
            /// RTCM-Datenstrom wird über eine Schnittstelle ausgegeben
            /// </summary>
            Serial
        }

        #region Fields

        /// <summary>
        /// Backing field for SelectedService; it is reset to null whenever the mountpoint list is
        /// reloaded.
        /// </summary>
        private NtripSource m_SelectedSvc; // Aktuell ausgewählter Service
        /// <summary>
        /// Backing field for SelectedConfig. IsCfgSelected mirrors whether it is non-null, and the
        /// update, rename and delete commands read its Name only when IsCfgSelected is true.
        /// </summary>
        private NtripCfg m_SelectedCfg; // Aktuell ausgewähltes Konfigurationseintrag

        #endregion // Fields

        #region Construction

        /// <summary>
        /// Localizer must be assigned before AddProperties, which reads LOC_ texts to name the
        /// special port entries and to build the timeout labels.
        /// </summary>
        public NtripModel()
        {
            this.Localizer = MainApp.AppModel.Localizer;

            AddProperties();
            AddCommands();
        }

        public override void Close()
        {
            // nothing to dispose
        }

        /// <summary>
        /// Interne Variablen hinzufügen
        /// </summary>
        private void AddProperties()
        {
            // All initial values come from the application settings. The selection indexes start
            // at -1 and are set below only when a saved value matches a list entry.
            var settings = MainApp.AppModel.Settings;

            AddValueProperty("CfgServer", settings.NtripServer);
            AddValueProperty("CfgPort", settings.NtripPort);
            AddValueProperty("CfgMount", settings.NtripMount);
            AddValueProperty("CfgUser", settings.NtripUser);
            AddValueProperty("CfgPassword", settings.NtripPassword);
            // The password display toggle always starts off.
            AddValueProperty("CfgShowPwd", false);

            // Starts false because no profile is selected until SelectedConfig is set.
            AddValueProperty("IsCfgSelected", false);

            AddValueProperty("IsAutoConnect", settings.NtripAutoConnect);
            AddValueProperty("IsAutoStopFix", settings.NtripAutoStopFix);
            AddValueProperty("AutoStopFixSel", -1);
            AddValueProperty("IsReconnectTime", settings.NtripReconnectTime);
            AddValueProperty("ReconnectTimeSel", -1);
            AddValueProperty("IsReconnectDist", settings.NtripReconnectDist);
            AddValueProperty("ReconnectDistSel", -1);

            m_SelectedCfg = null;
            // The dialog edits its own collection built from the stored list; the collection is
            // handed back to the settings only in SaveSettings.
            ConfigList = new ObservableCollection<NtripCfg>(settings.NtripCfgList);

            var fwdPort = new PortInfo();
            AddValueProperty("ForwardPort", fwdPort);
            // DoReloadPortList fills FwdPortList and sets ForwardPort to the offline entry. The
            // switch below then replaces that with fwdPort, a separate PortInfo whose Name is
            // taken from the saved forward type.
            DoReloadPortList(null);

            var enabled = false;
            var serial = settings.NtripForwardMode;
            // Only the Serial type, handled in the default branch, takes its name from the saved
            // serial mode and enables the port settings. The serial parameters below are loaded in
            // every case, so they keep their previous values while forwarding is offline or goes
            // to the input.
            switch (settings.NtripForwardType)
            {
                case ForwardType.Offline:
                    fwdPort.Name = LOC_PORT_OFFLINE_NAME;
                    break;

                case ForwardType.Input:
                    fwdPort.Name = LOC_PORT_FWD_INPUT_NAME;
                    break;

                default:
                    fwdPort.Name = serial.PortName;
                    enabled = true;
                    break;
            }

            ForwardPort = fwdPort;
            AddValueProperty("ForwardBaud", serial.BaudRate.ToString());
            AddValueProperty("ForwardDataBits", serial.DataBits.ToString());
            AddValueProperty("ForwardStopBits", serial.StopBits.ToString());
            AddValueProperty("ForwardParity", serial.Parity.ToString());
            AddValueProperty("FwdPortEnabled", enabled);

            // Zeitgrenzenliste aufbauen
            var numArr = new ItemTxtNum[9];
            // Builds nine timeout entries. min is i + 1 up to i = 4, then it steps up: i = 5 gives
            // 5 * 2 = 10, i = 6 gives 15, i = 7 gives 30 * 1 = 30 and i = 8 gives 60. The values
            // are therefore 1, 2, 3, 4, 5, 10, 15, 30 and 60 minutes.
            for (var i = 0; i < 9; i++)
            {
                var min = i + 1;
                switch (i)
                {
                    // Only the first entry uses the singular minute label.
                    case 0: numArr[i] = new ItemTxtNum { Text = $"1 {LOC_TM_MINUTE}", Value = min }; break;
                    default:
                        if (i > 4) { min = i <= 6 ? 5 * (i - 3) : 30 * (i - 6); }
                        numArr[i] = new ItemTxtNum { Text = $"{min} {LOC_TM_MINUTES}", Value = min };
                        break;
                }

                // The saved minutes must equal an entry's value exactly to select it.
                // IsAutoStopFix and IsReconnectTime already hold the saved flags here because they
                // were added above.
                if (IsAutoStopFix && settings.NtripAutoStopFixValue == min) { AutoStopFixSel = i; }
                if (IsReconnectTime && settings.NtripReconnectTimeValue == min) { ReconnectTimeSel = i; }
            }

            TimeoutList = numArr;

            // A flag that was on but whose saved value matched no entry, for example 7 minutes, is
            // switched off so no checked option has an empty selection.
            if (IsAutoStopFix && -1 == AutoStopFixSel)
                IsAutoStopFix = false;
            if (IsReconnectTime && -1 == ReconnectTimeSel)
                IsReconnectTime = false;

            // Grenzenliste auffüllen
            numArr = new ItemTxtNum[6];
            // Builds six distance entries in metres: 500, 1000, 1500, 2000, 2500, and then 10000
            // in place of 3000 for the last one.
            for (var i = 0; i < 6; i++)
            {
                var dst = 500 * (i + 1);
                switch (i)
                {
                    case 0: numArr[i] = new ItemTxtNum { Text = "500 m", Value = dst }; break;
                    default:
                        if (5 == i) { dst = 10000; } // 10 km
                        // From the second entry on, the label shows the distance converted to
                        // kilometres, for example 1500 / 1000.0 = 1.5, formatted by NumFormat.
                        numArr[i] = new ItemTxtNum { Text = NumFormat.FormatDouble(dst / 1000.0, 1) + " km", Value = dst };
                        break;
                }

                // As with the timeouts, only an exact match selects an entry, and an unmatched
                // saved distance turns IsReconnectDist off below.
                if (IsReconnectDist && settings.NtripReconnectDistValue == dst)
                {
                    ReconnectDistSel = i;
                }
            }

            DistanceList = numArr;

            if (IsReconnectDist && -1 == ReconnectDistSel)
                IsReconnectDist = false;

            m_SelectedSvc = null;
            // Mountpoints start empty. They are loaded only by LoadMountpoints or after a caster
            // is picked.
            Services = new ObservableCollection<NtripSource>();
        }

        /// <summary>
        /// Kommandos erzeugen
        /// </summary>
        private void AddCommands()
        {
            OnCancel = new RelayCmd(DoOnCancel);
            OnOK = new RelayCmd(DoOnOK);
            FetchProfiles = new RelayCmd(DoFetchProfiles);
            LoadMountpoints = new RelayCmd(DoLoadMountpoints);
            ReloadPortList = new RelayCmd(DoReloadPortList);
            UpdateCfg = new RelayCmd(DoUpdateCfg);
            DeleteCfg = new RelayCmd(DoDeleteCfg);
            RenameCfg = new RelayCmd(DoRenameCfg);
        }

        #endregion // Construction

        #region Commands

        public RelayCmd OnCancel { get; private set; }

        private void DoOnCancel(object arg)
        {
            // Cancel closes the window with a false result and leaves the settings untouched.
            if (arg is System.Windows.Window wndPopup)
            {
                wndPopup.DialogResult = false;
                wndPopup.Close();
            }
        }

        public RelayCmd OnOK { get; private set; }

        private void DoOnOK(object arg)
        {
            // Settings are saved before the window check, so they are written even when the
            // command parameter is not a Window.
            SaveSettings();
            if (arg is System.Windows.Window wndPopup)
            {
                wndPopup.DialogResult = true;
                wndPopup.Close();
            }
        }

        public RelayCmd FetchProfiles { get; private set; }

        private void DoFetchProfiles(object _)
        {
            // Opens the caster list owned by the main window. A confirmed choice replaces the
            // server and port, clears the mountpoint and immediately loads that caster's
            // mountpoints.
            var model = new CastersModel();
            var dlg = new CastersDlg { Owner = MainApp.Current.MainWindow, DataContext = model };
            if (dlg.ShowDialog().GetValueOrDefault(false))
            {
                var caster = model.SelectedCaster;
                if (caster != null)
                {
                    CfgServer = caster.IpAddress;
                    CfgPort = caster.IpPort.ToString();
                    CfgMount = string.Empty;
                    DoLoadMountpoints(null);
                }
            }
        }

        public RelayCmd LoadMountpoints { get; private set; }

        private void DoLoadMountpoints(object _)
        {
            // The list and the selection are cleared first so that a failed or skipped load leaves
            // no stale mountpoints. Setting SelectedService to null does not change CfgMount,
            // because UpdateMountPoint needs a selection.
            Services.Clear();
            SelectedService = null;

            // Without a server name nothing is fetched and the list stays empty.
            if (!string.IsNullOrEmpty(CfgServer))
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                // NtripTable is disposed at the end of the using block, after the streams have
                // been added to Services.
                using (var ntrip = new NtripTable())
                {
                    // A port that is empty or not a number from 0 to 65535 falls back to 2101.
                    if (!ushort.TryParse(CfgPort, out var port))
                    {
                        port = 2101; // Standardport für NTRIP
                    }

                    var list = ntrip.LoadStreams(CfgServer, port);
                    // A null result from LoadStreams is treated as no streams.
                    if (list != null)
                    {
                        foreach (var svc in list)
                        {
                            Services.Add(svc);
                        }
                    }
                }

                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        public RelayCmd ReloadPortList { get; private set; }

        private void DoReloadPortList(object _)
        {
            // Rebuilds the forwarding targets. Each of the three entries is inserted at index 0,
            // so the final order is offline, forward-to-input, a blank spacer, and then the real
            // ports read from the application.
            var lstPorts = new List<PortInfo>(MainApp.AppModel.ReadPortList());
            var offline = new PortInfo { Name = LOC_PORT_OFFLINE_NAME, Description = LOC_PORT_OFFLINE_DESCR };

            lstPorts.Insert(0, new PortInfo { Name = string.Empty, Description = string.Empty });
            lstPorts.Insert(0, new PortInfo { Name = LOC_PORT_FWD_INPUT_NAME, Description = LOC_PORT_FWD_INPUT_DESCR });
            lstPorts.Insert(0, offline);

            // FwdPortList is an auto-property without its own notification, so the change is
            // raised by name.
            FwdPortList = lstPorts;
            FireChangedEvent("FwdPortList");
            // Reloading always resets the selection to offline, which also disables the serial
            // settings through the ForwardPort setter.
            ForwardPort = offline;
        }

        public RelayCmd UpdateCfg { get; private set; }

        private void DoUpdateCfg(object arg)
        {
            var wndDlg = arg as System.Windows.Window;

            // Pushes values still pending in the dialog's bindings into the properties first. This
            // way the saved profile holds what is on screen rather than only the last committed
            // values.
            foreach (var binding in System.Windows.Data.BindingOperations.GetSourceUpdatingBindings(wndDlg))
            {
                binding.UpdateSource();
            }

            // The selected profile's name is offered when one is selected; otherwise the name
            // dialog starts empty.
            var nameCfg = IsCfgSelected ? m_SelectedCfg.Name : string.Empty;
            var dlgCfg = new UserCfgDlg(this);

            if (dlgCfg.ShowModal(nameCfg, wndDlg) == System.Windows.MessageBoxResult.OK)
            {
                // The new profile takes the current Cfg* values under the name entered in
                // UserCfgDlg.
                var nextCfg = new NtripCfg(dlgCfg.CfgName)
                {
                    Server = CfgServer,
                    Port = CfgPort,
                    Mountpoint = CfgMount,
                    User = CfgUser,
                    Password = CfgPassword
                };

                // A profile with the same name, compared exactly and case-sensitively, is replaced
                // at its position; any other name is appended.
                var ndx = FindConfigItem(nextCfg.Name);
                if (ndx >= 0)
                {
                    ConfigList.RemoveAt(ndx);
                    ConfigList.Insert(ndx, nextCfg);
                }
                else
                {
                    ConfigList.Add(nextCfg);
                }
            }
        }

        public RelayCmd DeleteCfg { get; private set; }

        private void DoDeleteCfg(object arg)
        {
            if (IsCfgSelected)
            {
                // Asks for confirmation in a Yes/No box that shows the profile name; only Yes
                // removes the entry.
                var question = LOC_SVC_DELETE_USERCFG + "\n" + m_SelectedCfg.Name;
                var dlgMsg = new MsgBoxes.MsgBox(System.Windows.MessageBoxButton.YesNo);

                if (dlgMsg.ShowModal(Properties.Resources.APP_TITLE, question, arg as System.Windows.Window) == System.Windows.MessageBoxResult.Yes)
                {
                    var ndx = FindConfigItem(m_SelectedCfg.Name);
                    if (ndx >= 0)
                    {
                        ConfigList.RemoveAt(ndx);
                    }
                }
            }
        }

        public RelayCmd RenameCfg { get; private set; }

        private void DoRenameCfg(object arg)
        {
            if (IsCfgSelected)
            {
                var dlgCfg = new UserCfgDlg(this);
                if (dlgCfg.ShowModal(m_SelectedCfg.Name, arg as System.Windows.Window) == System.Windows.MessageBoxResult.OK)
                {
                    var name = dlgCfg.CfgName;
                    // An empty name leaves the profile unchanged.
                    if (name.Length > 0)
                    {
                        // The entry is located by the selected profile's current name.
                        var ndx = FindConfigItem(m_SelectedCfg.Name);
                        if (ndx >= 0)
                        {
                            // Replacing the entry through RemoveAt and Insert at the same index
                            // keeps its position and raises the collection's change notifications.
                            var next = new NtripCfg(ConfigList[ndx]) { Name = name };
                            ConfigList.RemoveAt(ndx);
                            ConfigList.Insert(ndx, next);
                        }
                    }
                }
            }
        }

        #endregion // Commands

        #region Helpers

        /// <summary>
        /// Markierungszustand für Port-Liste nachführen
        /// </summary>
        private void EnablePortSettings()
        {
            // Serial parameters are enabled for every entry except the offline and
            // forward-to-input ones, which are identified by their localized names.
            var port = ForwardPort;
            var name = port == null ? string.Empty : port.Name;
            FwdPortEnabled = name != LOC_PORT_OFFLINE_NAME && name != LOC_PORT_FWD_INPUT_NAME;
        }

        private void SaveSettings()
        {
            // Writes every dialog value into MainApp.AppModel.Settings and persists them all with
            // a single SaveSettings call at the end.
            var settings = MainApp.AppModel.Settings;

            settings.NtripServer = CfgServer;
            settings.NtripPort = CfgPort;
            settings.NtripMount = CfgMount;
            settings.NtripUser = CfgUser;
            settings.NtripPassword = CfgPassword;

            // The offline and forward-to-input entries are told apart from real ports only by
            // their localized Name text. With no port or the blank spacer chosen, the data stream
            // counts as offline.
            var port = ForwardPort == null ? LOC_PORT_OFFLINE_NAME : ForwardPort.Name;
            if (port == LOC_PORT_OFFLINE_NAME || string.IsNullOrEmpty(port))
            {
                settings.NtripForwardType = ForwardType.Offline;
            }
            else if (port == LOC_PORT_FWD_INPUT_NAME)
            {
                settings.NtripForwardType = ForwardType.Input;
            }
            else
            {
                // Only a real port replaces the saved serial mode. For offline and input
                // forwarding, NtripForwardMode keeps its previous value.
                var serial = new SerialMode
                {
                    PortName = ForwardPort.Name,
                    BaudRate = PortHelper.GetBaudRate(ForwardBaud),
                    Parity = PortHelper.GetParity(ForwardParity),
                    StopBits = PortHelper.GetStopBits(ForwardStopBits),
                    DataBits = PortHelper.GetDataBits(ForwardDataBits)
                };

                settings.NtripForwardMode = serial;
                settings.NtripForwardType = ForwardType.Serial;
            }

            settings.NtripAutoConnect = IsAutoConnect;
            settings.NtripAutoStopFix = IsAutoStopFix;
            settings.NtripReconnectTime = IsReconnectTime;
            settings.NtripReconnectDist = IsReconnectDist;

            // A disabled option or an index outside its list stores 0. Otherwise the entry's value
            // is stored: timeout index 5 saves 10 minutes, and distance index 5 saves 10000
            // metres, which fits in a ushort.
            var ndx = IsAutoStopFix ? AutoStopFixSel : -1;
            settings.NtripAutoStopFixValue = ndx < 0 || ndx >= TimeoutList.Length ? (ushort)0
                : (ushort)TimeoutList[ndx].Value;

            ndx = IsReconnectTime ? ReconnectTimeSel : -1;
            settings.NtripReconnectTimeValue = ndx < 0 || ndx >= TimeoutList.Length ? (ushort)0
                : (ushort)TimeoutList[ndx].Value;

            ndx = IsReconnectDist ? ReconnectDistSel : -1;
            settings.NtripReconnectDistValue = ndx < 0 || ndx >= DistanceList.Length ? (ushort)0
                : (ushort)DistanceList[ndx].Value;

            // The dialog's collection, including added, renamed and deleted profiles, becomes the
            // stored profile list.
            settings.NtripCfgList = ConfigList;

            MainApp.AppModel.SaveSettings();
        }

        /// <summary>
        /// Aktuell ausgewählter Mountpoint in Anmeldedaten übernehmen
        /// </summary>
        private void UpdateMountPoint()
        {
            // A mountpoint is taken over only when a service is selected and the list is not
            // empty.
            if (m_SelectedSvc != null && Services.Count > 0)
                CfgMount = m_SelectedSvc.MountPoint;
        }

        /// <summary>
        /// Gewähltes Anmeldeprofil oder Eigene ein- und ausblenden
        /// </summary>
        private void OnUserCfgSelected()
        {
            // Clearing the selection only resets IsCfgSelected; the Cfg* fields keep the last
            // profile's values.
            IsCfgSelected = m_SelectedCfg != null;

            if (IsCfgSelected)
            {
                CfgServer = m_SelectedCfg.Server;
                CfgPort = m_SelectedCfg.Port;
                CfgMount = m_SelectedCfg.Mountpoint;
                CfgUser = m_SelectedCfg.User;
                CfgPassword = m_SelectedCfg.Password;
            }
        }

        /// <summary>
        /// Suche nach vorhandener Konfiguration in Liste
        /// </summary>
        /// <param name="name">Bezeichnung der zu suchenden Konfiguration</param>
        /// <returns>Kollektionsindex für Treffer oder -1</returns>
        private int FindConfigItem(string name)
        {
            // A linear search that returns the index of the first entry whose Name equals name
            // exactly, or -1.
            for (int ii = 0, max = ConfigList.Count; ii < max; ii++)
            {
                if (ConfigList[ii].Name == name) { return ii; }
            }

            return -1;
        }

        #endregion // Helpers

        #region Properties

        /// <summary>
        /// Mög­liche Services
        /// </summary>
        public ObservableCollection<NtripSource> Services { get; private set; }

        /// <summary>
        /// Liste der gespeicherten Anmeldedaten
        /// </summary>
        public ObservableCollection<NtripCfg> ConfigList { get; private set; }

        /// <summary>
        /// Setting a service copies its mountpoint into CfgMount.
        /// </summary>
        public NtripSource SelectedService
        {
            get { return m_SelectedSvc; }
            set
            {
                m_SelectedSvc = value;
                UpdateMountPoint();
            }
        }

        /// <summary>
        /// Setting a profile loads its server, port, mountpoint, user and password into the Cfg*
        /// fields.
        /// </summary>
        public NtripCfg SelectedConfig
        {
            get { return m_SelectedCfg; }
            set
            {
                m_SelectedCfg = value;
                OnUserCfgSelected();
            }
        }

        #region Settings

        /// <summary>
        /// Caster-Bezeichner
        /// </summary>
        public string CfgServer
        {
            get { return GetStringProperty("CfgServer", string.Empty); }
            set { SetValueProperty("CfgServer", value); }
        }

        /// <summary>
        /// Port-Nummer vom Caster
        /// </summary>
        public string CfgPort
        {
            get { return GetStringProperty("CfgPort", string.Empty); }
            set { SetValueProperty("CfgPort", value); }
        }

        /// <summary>
        /// Mountpoint-Bezeichnung für Datenstrom
        /// </summary>
        public string CfgMount
        {
            get { return GetStringProperty("CfgMount", string.Empty); }
            set { SetValueProperty("CfgMount", value); }
        }

        /// <summary>
        /// Benutzerbezeichnung
        /// </summary>
        public string CfgUser
        {
            get { return GetStringProperty("CfgUser", string.Empty); }
            set { SetValueProperty("CfgUser", value); }
        }

        /// <summary>
        /// Kennwort für Anmeldung
        /// </summary>
        public string CfgPassword
        {
            get { return GetStringProperty("CfgPassword", string.Empty); }
            set { SetValueProperty("CfgPassword", value); }
        }

        /// <summary>
        /// Steuert, ob Kennwort im Klartext angezeigt werden soll
        /// </summary>
        public bool CfgShowPwd
        {
            get { return GetStatusProperty("CfgShowPwd", false); }
            set { SetValueProperty("CfgShowPwd", value); }
        }

        #endregion // Settings

        /// <summary>
        /// Geschützte Werte, wenn Anmeldeprofil ausgewählt ist
        /// </summary>
        public bool IsCfgSelected
        {
            get { return GetStatusProperty("IsCfgSelected", false); }
            private set { SetValueProperty("IsCfgSelected", value); }
        }

        /// <summary>
        /// Automatisch Verbindung zum Caster herstellen
        /// </summary>
        public bool IsAutoConnect
        {
            get { return GetStatusProperty("IsAutoConnect", false); }
            set { SetValueProperty("IsAutoConnect", value); }
        }

        /// <summary>
        /// Aktiviert Zeitbegrenzung für Aussetzen der Datenabfrage
        /// </summary>
        public bool IsAutoStopFix
        {
            get { return GetStatusProperty("IsAutoStopFix", false); }
            set { SetValueProperty("IsAutoStopFix", value); }
        }

        /// <summary>
        /// Auswahl der Zeit in Minuten, wann Datenabfrage nach fester Zeit gestoppt wird
        /// </summary>
        public int AutoStopFixSel
        {
            get { return GetIntegerProperty("AutoStopFixSel", -1); }
            set { SetValueProperty("AutoStopFixSel", value); }
        }

        /// <summary>
        /// Schaltet Zeitgrenze für erneuten Verbindungsversuch ein
        /// </summary>
        public bool IsReconnectTime
        {
            get { return GetStatusProperty("IsReconnectTime", false); }
            set { SetValueProperty("IsReconnectTime", value); }
        }

        /// <summary>
        /// Zeitgrenze in Minuten für erneuten Verbindungsversuch
        /// </summary>
        public int ReconnectTimeSel
        {
            get { return GetIntegerProperty("ReconnectTimeSel", -1); }
            set { SetValueProperty("ReconnectTimeSel", value); }
        }

        /// <summary>
        /// Schaltet Entfernung für erneuten Verbindungsversuch ein
        /// </summary>
        public bool IsReconnectDist
        {
            get { return GetStatusProperty("IsReconnectDist", false); }
            set { SetValueProperty("IsReconnectDist", value); }
        }

        /// <summary>
        /// Ausgewählter Meter vor erneutem Verbindungsversuch
        /// </summary>
        public int ReconnectDistSel
        {
            get { return GetIntegerProperty("ReconnectDistSel", -1); }
            set { SetValueProperty("ReconnectDistSel", value); }
        }

        /// <summary>
        /// Option lists for the serial parameter choices, fetched from PortHelper on each read.
        /// </summary>
        public string[] BaudList => PortHelper.GetBaudList();

        public string[] DataBitsList => PortHelper.GetDataBitsList();

        public string[] ParityList => PortHelper.GetParityList();

        public string[] StopBitsList => PortHelper.GetStopBitsList();

        /// <summary>
        /// Built once in AddProperties; the *Sel indexes refer to positions in these arrays.
        /// </summary>
        public ItemTxtNum[] TimeoutList { get; private set; }

        public ItemTxtNum[] DistanceList { get; private set; }

        public List<PortInfo> FwdPortList { get; private set; }

        public SerialMode FwdPortMode { get; private set; }

        /// <summary>
        /// The setter also refreshes FwdPortEnabled, so every selection change re-evaluates whether
        /// the serial parameters can be edited.
        /// </summary>
        public PortInfo ForwardPort
        {
            get { return GetObjectProperty("ForwardPort", null) as PortInfo; }
            set { SetValueProperty("ForwardPort", value); EnablePortSettings(); }
        }

        /// <summary>
        /// Serial parameters are kept as text and converted by PortHelper only when the settings
        /// are saved.
        /// </summary>
        public string ForwardBaud
        {
            get { return GetStringProperty("ForwardBaud", string.Empty); }
            set { SetValueProperty("ForwardBaud", value); }
        }

        public string ForwardDataBits
        {
            get { return GetStringProperty("ForwardDataBits", string.Empty); }
            set { SetValueProperty("ForwardDataBits", value); }
        }

        public string ForwardParity
        {
            get { return GetStringProperty("ForwardParity", string.Empty); }
            set { SetValueProperty("ForwardParity", value); }
        }

        public string ForwardStopBits
        {
            get { return GetStringProperty("ForwardStopBits", string.Empty); }
            set { SetValueProperty("ForwardStopBits", value); }
        }

        public bool FwdPortEnabled
        {
            get { return GetStatusProperty("FwdPortEnabled", false); }
            set { SetValueProperty("FwdPortEnabled", value); }
        }

        #endregion // Properties

        #region Text Bindings

        /// <summary>
        /// Text zum Schlüssel im Formular für NTRIP-Client lesen
        /// </summary>
        /// <param name="node">Schlüsselwort</param>
        /// <returns>Text aus Sprachdatei</returns>
        private string GetNtripText(string node)
        {
            return this.Localizer.GetDialogText(Localizer.SubGroup.Ntrip, node);
        }

        /// <summary>
        /// Text zum Schlüssel in globalen Texten lesen
        /// </summary>
        /// <param name="node">Schlüsselwort</param>
        /// <returns>Text aus Sprachdatei</returns>
        private string GetGlobalText(string node)
        {
            return this.Localizer.GetAppText(Localizer.SubGroup.Global, node);
        }

        /// <summary>
        /// Localized texts for the bindings, read from the language file on each access.
        /// </summary>
        public string LOC_DLG_TITLE { get { return GetNtripText("Title"); } }
        public string LOC_BTN_OK { get { return GetGlobalText("ButtonsOK"); } }
        public string LOC_BTN_CANCEL { get { return GetGlobalText("ButtonsCancel"); } }
        public string LOC_BTN_ADDNEW { get { return GetGlobalText("ButtonsAdd"); } }
        public string LOC_BTN_UPDATE { get { return GetGlobalText("ButtonsSave"); } }
        public string LOC_BTN_RENAME { get { return GetGlobalText("ButtonsRename"); } }
        public string LOC_BTN_DELETE { get { return GetGlobalText("ButtonsDelete"); } }
        public string LOC_TM_MINUTE { get { return GetGlobalText("TimeMinute"); } }
        public string LOC_TM_MINUTES { get { return GetGlobalText("TimeMinutes"); } }
        public string LOC_CFG_PROFILE { get { return GetNtripText("ConfigProfile"); } }
        public string LOC_CFG_NAME { get { return GetNtripText("ConfigName"); } }
        public string LOC_CFG_SERVER { get { return GetNtripText("ConfigServer"); } }
        public string LOC_CFG_PORT { get { return GetNtripText("ConfigPort"); } }
        public string LOC_CFG_USER { get { return GetNtripText("ConfigUser"); } }
        public string LOC_CFG_MOUNTPOINT { get { return GetNtripText("ConfigMountpoint"); } }
        public string LOC_CFG_PASSWORD { get { return GetNtripText("ConfigPassword"); } }
        public string LOC_CFG_SHOWPWD { get { return GetNtripText("ConfigShowPwd"); } }
        public string LOC_CFG_LOAD_CASTERS { get { return GetNtripText("ConfigLoadCasters"); } }
        public string LOC_CFG_LOAD_MP { get { return GetNtripText("ConfigLoadMountpoints"); } }
        public string LOC_SVC_MOUNTPOINT { get { return GetNtripText("ConfigServiceMountpoint"); } }
        public string LOC_SVC_IDENTIFIER { get { return GetNtripText("ConfigServiceIdentifier"); } }
        public string LOC_SVC_FORMAT { get { return GetNtripText("ConfigServiceFormat"); } }
        public string LOC_SVC_DETAILS { get { return GetNtripText("ConfigServiceDetails"); } }
        public string LOC_SVC_NAVSYSTEM { get { return GetNtripText("ConfigServiceNavSystem"); } }
        public string LOC_SVC_NETWORK { get { return GetNtripText("ConfigServiceNetwork"); } }
        public string LOC_SVC_COUNTRY { get { return GetNtripText("ConfigServiceCountry"); } }
        public string LOC_SVC_GENERATOR { get { return GetNtripText("ConfigServiceGenerator"); } }
        public string LOC_SVC_COMPRESSION { get { return GetNtripText("ConfigServiceCompression"); } }
        public string LOC_SVC_AUTHENTICATION { get { return GetNtripText("ConfigServiceAuthentication"); } }
        public string LOC_SVC_SENDGGA { get { return GetNtripText("ConfigServiceSendGGA"); } }
        public string LOC_SVC_FORWARD_RTCM { get { return GetNtripText("ConfigForwardRTCM"); } }
        public string LOC_CFG_FWD_OFFLINE { get { return GetNtripText("ConfigForwardOff"); } }
        public string LOC_SVC_AUTOMATE_NTRIP { get { return GetNtripText("ConfigAutomateNTRIPTitle"); } }
        public string LOC_SVC_AUTOMATE_CONNECT { get { return GetNtripText("ConfigAutomateNTRIPAutoConnect"); } }
        public string LOC_SVC_AUTOMATE_STOPFIX { get { return GetNtripText("ConfigAutomateNTRIPStopPosFix"); } }
        public string LOC_SVC_AUTOMATE_RCTIME { get { return GetNtripText("ConfigAutomateNTRIPReconnectTime"); } }
        public string LOC_SVC_AUTOMATE_RCDIST { get { return GetNtripText("ConfigAutomateNTRIPReconnectDist"); } }
        public string LOC_SVC_DELETE_USERCFG { get { return GetNtripText("ConfigDeleteUserCfg"); } }

        public string LOC_PORT_NAME { get { return GetGlobalText("PortName"); } }
        public string LOC_PORT_BAUD { get { return GetGlobalText("PortBaud"); } }
        public string LOC_PORT_DATA { get { return GetGlobalText("PortData"); } }
        public string LOC_PORT_PARITY { get { return GetGlobalText("PortParity"); } }
        public string LOC_PORT_STOP { get { return GetGlobalText("PortStop"); } }
        public string LOC_PORT_RELOAD { get { return GetGlobalText("PortReload"); } }
        /// <summary>
        /// These two names also serve as the identifiers of the special port entries in
        /// EnablePortSettings and SaveSettings. A real port with the same name would therefore be
        /// treated as offline or as forward-to-input.
        /// </summary>
        public string LOC_PORT_OFFLINE_NAME { get { return GetGlobalText("PortOfflineName"); } }
        public string LOC_PORT_OFFLINE_DESCR { get { return GetGlobalText("PortOfflineDescr"); } }
        public string LOC_PORT_FWD_INPUT_NAME { get { return GetGlobalText("PortFwdToInputName"); } }
        public string LOC_PORT_FWD_INPUT_DESCR { get { return GetGlobalText("PortFwdToInputDescr"); } }

        #endregion // Text Bindungs
    }
}
