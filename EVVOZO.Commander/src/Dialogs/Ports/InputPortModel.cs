/*
 * Backs the input connection dialog. It copies the terminal model's serial, TCP/IP and
 * simulation-file settings into string and flag properties, lets the view edit them, and turns
 * them back into new SerialMode and TcpIpMode objects on Save or Connect. Connect opens nothing
 * itself: it only disconnects a connected terminal and records in Action what happened.
 * ConnectType drives three radio properties, and ConnectText with IsDisconnected mirror the
 * terminal's connected state.
 */
using CoreNET;
using Microsoft.Win32;
using static EVVOZO.Commander.Localizer;
using EVVOZO.Commander.Main;
using EVVOZO.Commander.Properties;
using EVVOZO.Commander.Terminal;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace EVVOZO.Commander.Dialogs.Ports
{
    public class InputPortModel : BaseModel
    {
        /// <summary>
        /// Source of the initial values and the terminal that Connect disconnects; set once in the
        /// constructor.
        /// </summary>
        private readonly TerminalModel m_TermModel;

        //===========================================
        // constructor

        public InputPortModel(TerminalModel termModel)
        {
            MainAppModel appModel = MainApp.AppModel;
            Localizer = appModel.Localizer;
            m_TermModel = termModel;

            AddProperties();
            AddCommands();

            // Action starts as Update; Save sets it back to Update and only Connect changes it to
            // Connect or Disconnect.
            Action = ConnectAction.Update;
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
            AddValueProperty("ConnectText", string.Empty);
            // The terminal type becomes the key of one connection radio property; if TerminalType
            // prints as Serial, the key is "ConnectSerial", which ConnectSerial reports as
            // selected.
            AddValueProperty("ConnectType", "Connect" + m_TermModel.TerminalType);
            AddValueProperty("IsDisconnected", true);
            // A connected terminal shows the disconnect caption with IsDisconnected false; a
            // disconnected one shows the connect caption with IsDisconnected true.
            SetConnectText(!m_TermModel.IsConnected);

            SerialMode serialMode = m_TermModel.SerialMode;
            // Serial settings are held as strings for the selection lists and parsed back with
            // PortHelper in Save.
            AddValueProperty("Baud", serialMode.BaudRate.ToString());
            AddValueProperty("Parity", serialMode.Parity.ToString());
            AddValueProperty("DataBits", serialMode.DataBits.ToString());
            AddValueProperty("StopBits", serialMode.StopBits.ToString());
            // The terminal's own mode object is exposed until Save replaces it with a rebuilt one.
            SerialMode = serialMode;
            // Only the port name is carried over, in a new PortInfo rather than an entry taken
            // from PortList.
            SerialPort = new PortInfo() { Name = serialMode.PortName };

            TcpIpMode tcpIpMode = m_TermModel.TcpIpMode;
            AddValueProperty("TcpHost", tcpIpMode.HostName);
            AddValueProperty("IpAddress", tcpIpMode.IpAddress);
            // Port number 0 is shown as an empty field instead of "0".
            AddValueProperty("TcpPort", (tcpIpMode.PortNr == 0) ? string.Empty : tcpIpMode.PortNr.ToString());
            TcpIpMode = tcpIpMode;

            AddValueProperty("SimuFilePath", m_TermModel.SimuFilePath);
            AddValueProperty("SimuFileReplay", m_TermModel.SimuFileReplay);
            // SimuReadTicks is a plain property with no change event, unlike the values registered
            // above.
            SimuReadTicks = m_TermModel.SimuReadTicks;
        }

        //==============================================================
        // commands

        private void AddCommands()
        {
            ReloadPorts = new RelayCmd(DoReloadPorts);
            SelectFile = new RelayCmd(DoSelectFile);
        }

        private void SetConnectText(bool showConnect)
        {
            // Caption and IsDisconnected are set together here, so the button text and the
            // disconnected state agree.
            ConnectText = (showConnect) ? LOC_BTN_CONNECT : LOC_BTN_DISCONNECT;
            IsDisconnected = showConnect;
        }

        //===========================================================
        // actions

        public void Save()
        {
            // With no selected port the name becomes an empty string.
            string port = (SerialPort == null) ? string.Empty : SerialPort.Name;
            // Each Save builds new mode objects from the edited strings but does not pass them to
            // the terminal model; connection type and simulation-file values stay in their own
            // properties.
            SerialMode = new SerialMode
            {
                PortName = port,
                BaudRate = PortHelper.GetBaudRate(Baud),
                Parity = PortHelper.GetParity(Parity),
                StopBits = PortHelper.GetStopBits(StopBits),
                DataBits = PortHelper.GetDataBits(DataBits)
            };

            TcpIpMode = new TcpIpMode()
            {
                HostName = TcpHost,
                IpAddress = IpAddress,
                PortNr = PortHelper.GetTcpPort(TcpPort)
            };

            Action = ConnectAction.Update;
        }

        public bool Connect()
        {
            // Saving first means SerialMode and TcpIpMode reflect the current fields whichever
            // branch follows.
            Save();

            // Example: with the terminal connected, the call disconnects it, switches the caption
            // back to connect, sets Action to Disconnect and returns false; when disconnected it
            // only sets Action to Connect and returns true.
            if (m_TermModel.IsConnected)
            {
                m_TermModel.Disconnect();
                SetConnectText(true);
                Action = ConnectAction.Disconnect;
                return false;
            }

            Action = ConnectAction.Connect;
            return true;
        }

        public RelayCmd ReloadPorts { get; private set; }
        private void DoReloadPorts(object arg)
        {
            // The returned list is not used; after the change event the view re-reads PortList,
            // which returns MainApp.AppModel.PortList. No offline or blank entries are added here.
            MainApp.AppModel.ReadPortList();
            FireChangedEvent("PortList");
        }

        public RelayCmd SelectFile { get; private set; }
        private void DoSelectFile(object arg)
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {
                Filter = Resources.FILTER_LOG
            };

            // Path.GetDirectoryName can throw for a malformed path; the exception is swallowed so
            // the file dialog still opens, just without an initial directory.
            try
            {
                string initDir = Path.GetDirectoryName(SimuFilePath);
                // A null result, for example from a root path, also leaves the initial directory
                // unset.
                if (initDir != null)
                {
                    dlg.InitialDirectory = initDir;
                }
            }
            catch (Exception)
            {
                // ignore
            }

            bool? result = dlg.ShowDialog();
            // ShowDialog returns a nullable bool; only an explicit true replaces the path, so
            // cancelling keeps the old one.
            if (result.HasValue && result.Value)
            {
                SimuFilePath = dlg.FileName;
            }
        }

        //===========================================
        // properties

        public SerialMode SerialMode { get; private set; }

        public TcpIpMode TcpIpMode { get; private set; }

        public ConnectAction Action { get; private set; }

        public int SimuReadTicks { get; set; }

        /// <summary>
        /// The three connection flags share the "ConnectType" key; each getter matches its own
        /// name, so at most one reads true, and each setter stores its own name without reading the
        /// assigned value.
        /// </summary>
        public bool ConnectSerial
        {
            get
            {
                return GetStringProperty("ConnectType", string.Empty).Equals("ConnectSerial");
            }
            set
            {
                SetRadioProperty("ConnectType", "ConnectSerial");
            }
        }

        public bool ConnectTcpIp
        {
            get
            {
                return GetStringProperty("ConnectType", string.Empty).Equals("ConnectTcpIp");
            }
            set
            {
                SetRadioProperty("ConnectType", "ConnectTcpIp");
            }
        }

        public bool ConnectFile
        {
            get
            {
                return GetStringProperty("ConnectType", string.Empty).Equals("ConnectFile");
            }
            set
            {
                SetRadioProperty("ConnectType", "ConnectFile");
            }
        }

        public string ConnectText
        {
            get { return GetStringProperty("ConnectText", string.Empty); }
            private set { SetValueProperty("ConnectText", value); }
        }

        /// <summary>
        /// Read through on each access, so this model keeps no copy of the port list.
        /// </summary>
        public List<PortInfo> PortList
        {
            get { return MainApp.AppModel.PortList; }
        }

        public string[] BaudList
        {
            // These lists come from PortHelper on every get, the same helper Save uses to parse
            // the chosen strings.
            get { return PortHelper.GetBaudList(); }
        }

        public string[] DataBitsList
        {
            get { return PortHelper.GetDataBitsList(); }
        }

        public string[] ParityList
        {
            get { return PortHelper.GetParityList(); }
        }

        public string[] StopBitsList
        {
            get { return PortHelper.GetStopBitsList(); }
        }

        /// <summary>
        /// Plain property without a change event; Save reads its Name and treats null as no port.
        /// </summary>
        public PortInfo SerialPort { get; set; }

        public string Baud
        {
            get { return GetStringProperty("Baud", string.Empty); }
            set { SetValueProperty("Baud", value); }
        }

        public string DataBits
        {
            get { return GetStringProperty("DataBits", string.Empty); }
            set { SetValueProperty("DataBits", value); }
        }

        public string Parity
        {
            get { return GetStringProperty("Parity", string.Empty); }
            set { SetValueProperty("Parity", value); }
        }

        public string StopBits
        {
            get { return GetStringProperty("StopBits", string.Empty); }
            set { SetValueProperty("StopBits", value); }
        }

        public string TcpHost
        {
            get { return GetStringProperty("TcpHost", string.Empty); }
            set { SetValueProperty("TcpHost", value); }
        }

        public string IpAddress
        {
            get { return GetStringProperty("IpAddress", string.Empty); }
            set { SetValueProperty("IpAddress", value); }
        }

        public string TcpPort
        {
            get { return GetStringProperty("TcpPort", string.Empty); }
            set { SetValueProperty("TcpPort", value); }
        }

        public string SimuFilePath
        {
            get { return GetStringProperty("SimuFilePath", string.Empty); }
            set { SetValueProperty("SimuFilePath", value); }
        }

        public bool SimuFileReplay
        {
            get { return GetStatusProperty("SimuFileReplay", false); }
            set { SetValueProperty("SimuFileReplay", value); }
        }

        public bool IsDisconnected
        {
            // Defaults to true when the key holds no value, and only SetConnectText changes it.
            get { return GetStatusProperty("IsDisconnected", true); }
            private set { SetValueProperty("IsDisconnected", value); }
        }

        //===========================================
        // texts

        private string GetPortText(string node)
        {
            return Localizer.GetDialogText(SubGroup.PortConfig, node);
        }
        private string GetGlobalText(string node)
        {
            return Localizer.GetAppText(SubGroup.Global, node);
        }

        public string LOC_DLG_TITLE { get { return GetPortText("Title"); } }

        public string LOC_GRP_TYPE { get { return GetPortText("ConnectionTypeTitle"); } }
        public string LOC_TYPE_SERIAL { get { return GetPortText("ConnectionTypeSerial"); } }
        public string LOC_TYPE_TCPIP { get { return GetPortText("ConnectionTypeTcpIp"); } }
        public string LOC_TYPE_FILE { get { return GetPortText("ConnectionTypeFile"); } }

        public string LOC_GRP_PORT { get { return GetPortText("PortSettingsTitle"); } }
        public string LOC_PORT_NAME { get { return GetGlobalText("PortName"); } }
        public string LOC_PORT_BAUD { get { return GetGlobalText("PortBaud"); } }
        public string LOC_PORT_DATA { get { return GetGlobalText("PortData"); } }
        public string LOC_PORT_PARITY { get { return GetGlobalText("PortParity"); } }
        public string LOC_PORT_STOP { get { return GetGlobalText("PortStop"); } }
        public string LOC_PORT_RELOAD { get { return GetGlobalText("PortReload"); } }

        public string LOC_GRP_TCPIP { get { return GetPortText("TcpIpSettingsTitle"); } }
        public string LOC_TCPIP_HOST { get { return GetPortText("TcpIpSettingsHost"); } }
        public string LOC_TCPIP_ADDRESS { get { return GetPortText("TcpIpSettingsAddress"); } }
        public string LOC_TCPIP_PORT { get { return GetPortText("TcpIpSettingsPort"); } }

        public string LOC_GRP_FILE { get { return GetPortText("FileSettingsTitle"); } }
        public string LOC_SIMU_PATH { get { return GetPortText("FileSettingsSimulation"); } }
        public string LOC_SIMU_REPLAY { get { return GetPortText("FileSettingsReplay"); } }
        public string LOC_SIMU_SPEED { get { return GetPortText("FileSettingsReadSpeed"); } }
        public string LOC_SIMU_SPEED_SLOW { get { return GetPortText("FileSettingsReadSlow"); } }
        public string LOC_SIMU_SPEED_FAST { get { return GetPortText("FileSettingsReadFast"); } }

        public string LOC_BTN_SAVE { get { return GetPortText("ButtonsSave"); } }
        public string LOC_BTN_CONNECT { get { return GetPortText("ButtonsConnect"); } }
        public string LOC_BTN_DISCONNECT { get { return GetPortText("ButtonsDisconnect"); } }


        //===============================================
        // enums

        public enum ConnectAction
        {
            /// <summary>
            /// Connect is explicitly 0 and so is the enum's default value; Disconnect and Update
            /// follow as 1 and 2.
            /// </summary>
            Connect = 0,
            Disconnect,
            Update
        }
    }
}
