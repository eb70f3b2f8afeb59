/*
 * View model for a board configuration dialog. It loads board types, configurations and their
 * device commands from the boards config file, and it shows the board the IPC server detected.
 * Picking a board fills the configuration list, and picking a configuration fills the command
 * list. Sending runs on a thread-pool thread that posts every UI change through
 * MainApp.Current.Post. After each step that thread blocks on m_CmdSignal until a UI-thread
 * handler releases it: the input dialog, an ACK, a NAK, a send error or Close. The worker and
 * those handlers share m_NextCfgCmd, m_CancelCmds and m_NakReceived.
 */
using CoreNET;
using EVVOZO.Commander.Helper;
using static EVVOZO.Commander.Localizer;
using EVVOZO.Commander.Main;
using EVVOZO.Commander.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace EVVOZO.Commander.Dialogs.BoardConfig
{
    public class BoardsCfgModel : BaseModel
    {
        #region Member

        /// <summary>
        /// Colour of the CurrentCmdInfo text: COL_TEXT for normal progress, COL_ERROR after a send
        /// error; StartSendConfig restores COL_TEXT for each new run.
        /// </summary>
        private readonly SolidColorBrush COL_TEXT = Brushes.Black;
        private readonly SolidColorBrush COL_ERROR = Brushes.DarkRed;

        /// <summary>
        /// Filled once by Initialize; source of all board types, their configurations and the
        /// commands of a configuration.
        /// </summary>
        private readonly DeviceCmdList m_CmdList = new DeviceCmdList();

        /// <summary>
        /// Command the worker is processing; the UI-thread handlers for ACK, NAK, send error and
        /// ShowNextCommand restyle this entry.
        /// </summary>
        private CmdConfigData m_NextCfgCmd;
        /// <summary>
        /// Set by a declined input dialog, a send error or Close; the worker checks it before each
        /// command and after each wait.
        /// </summary>
        private bool m_CancelCmds;
        /// <summary>
        /// Cleared at the start of each run and set by any NAK; a NAK does not stop the run, it
        /// only changes the final message.
        /// </summary>
        private bool m_NakReceived;

        /// <summary>
        /// Handshake between the worker and the UI thread. It is reset before each prompt or send
        /// so that only the matching callback releases the next WaitOne.
        /// </summary>
        private AutoResetEvent m_CmdSignal = new AutoResetEvent(false);

        #endregion


        #region Init

        /// <summary>
        /// Order matters: the property keys and collections must exist before Initialize assigns
        /// values, because setting ActiveBoard fills Configurations.
        /// </summary>
        public BoardsCfgModel()
        {
            var mainModel = MainApp.AppModel;
            Localizer = mainModel.Localizer;

            AddProperties();
            AddCommands();
            Initialize();

            // IPC events are attached only after the initial state is built; Close removes these
            // same four handlers.
            IpcNMEAClient ipc = mainModel.MainViewModel.IpcNMEAClient;
            ipc.OnDevCommandSent += new DevCommandSent(OnIpcDevCommandSent);
            ipc.OnDevCommandGotAck += new DevCommandGotAck(OnIpcDevCommandGotAck);
            ipc.OnDevCommandGotNak += new DevCommandGotNak(OnIpcDevCommandGotNak);
            ipc.OnDevBoardDetected += new DevBoardDetected(OnIpcDevBoardDetected);
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates with the same target and
        /// method compare equal.
        /// </summary>
        public override void Close()
        {
            IpcNMEAClient ipc = MainApp.AppModel.MainViewModel.IpcNMEAClient;
            ipc.OnDevCommandSent -= new DevCommandSent(OnIpcDevCommandSent);
            ipc.OnDevCommandGotAck -= new DevCommandGotAck(OnIpcDevCommandGotAck);
            ipc.OnDevCommandGotNak -= new DevCommandGotNak(OnIpcDevCommandGotNak);
            ipc.OnDevBoardDetected -= new DevBoardDetected(OnIpcDevBoardDetected);
            // A run still waiting for input or a response ends as cancelled.
            m_CancelCmds = true;
            m_CmdSignal.Set();
        }

        /// <summary>
        /// Board fields start as a long dash until a board is detected.
        /// </summary>
        private void AddProperties()
        {
            // allgemeine Daten
            AddValueProperty(LProp.BoardName.ToString(), NMEAHelper.LONG_DASH);
            AddValueProperty(LProp.BoardData.ToString(), NMEAHelper.LONG_DASH);
            AddValueProperty(VProp.BoardVersion.ToString(), NMEAHelper.LONG_DASH);
            AddValueProperty(VProp.ConfigVersion.ToString(), "Version");

            // Verarbeitungsschritte
            AddValueProperty(VProp.CurrentCmdInfo.ToString(), string.Empty);

            // aktive Auswahl
            AddValueProperty(LProp.ActiveBoard.ToString(), string.Empty);
            AddValueProperty(LProp.ActiveConfig.ToString(), string.Empty);

            // Schalter
            AddValueProperty(BProp.CanSelectBoard.ToString(), true);
            AddValueProperty(BProp.CanSendConfig.ToString(), false);
            AddValueProperty(VProp.CmdInfoColor.ToString(), COL_TEXT);

            // Created here so the ActiveBoard and ActiveConfig setters can fill them in place for
            // the bound views.
            Configurations = new ObservableCollection<string>();
            ConfigCommands = new ObservableCollection<CmdConfigData>();
        }

        private void AddCommands()
        {
            OnReadType = new RelayCmd(DoReadType);
            OnSendConfig = new RelayCmd(DoSendConfig);
        }

        /// <summary>
        /// LoadCommands returns 0 on success; any other code is shown together with the file path,
        /// and AllBoards then stays null, so IsValid returns false.
        /// </summary>
        private void Initialize()
        {
            uint error = m_CmdList.LoadCommands(MainApp.BoardsConfigPath);
            if (error != 0)
            {
                MainApp.ShowErrorMsg(LOC_ERRMSG_LOAD_BOARDSCFG + "\n" +
                    ErrorMsg.GetErrorText(error, MainApp.BoardsConfigPath));
            }
            else
            {
                AllBoards = m_CmdList.AllBoardTypes;
                ConfigVersion = m_CmdList.ConfigVersion;
                UpdateBoardInfo();
            }
        }

        #endregion



        /// <summary>
        /// Reads the IPC server's detected board and maps its name to a board type. ActiveBoard
        /// changes only if that type appears in AllBoards, compared case-insensitively.
        /// </summary>
        private void UpdateBoardInfo()
        {
            var mainModel = MainApp.AppModel;

            DeviceCommand boardCmd = mainModel.MainViewModel.IpcNMEAServer.DetectedBoard;
            string sVersion = NMEAHelper.LONG_DASH;
            string sSerialNo = NMEAHelper.LONG_DASH;

            if (boardCmd != null)
            {
                BoardName = boardCmd.CmdTitle;
                BoardData = boardCmd.ReceivedData.Trim();
                if (!string.IsNullOrWhiteSpace(boardCmd.Firmware))
                    sVersion = boardCmd.Firmware;
                if (!string.IsNullOrWhiteSpace(boardCmd.SerialNo))
                    sSerialNo = boardCmd.SerialNo;

                string boardType = m_CmdList.GetBoardTypeName(BoardName);
                if (boardType != null)
                {
                    foreach (string type in AllBoards)
                    {
                        if (string.Compare(boardType, type, true) == 0)
                        {
                            // Assigns the name returned by GetBoardTypeName, not the entry from
                            // AllBoards; the setter then reloads Configurations.
                            ActiveBoard = boardType;
                            break;
                        }
                    }
                }
            }
            else
            {
                BoardName = NMEAHelper.LONG_DASH;
                BoardData = NMEAHelper.LONG_DASH;
                // Clearing ActiveBoard empties Configurations through its setter when the value
                // changes.
                ActiveBoard = string.Empty;
            }
            // Plain text replacement fills the {0} and {1} placeholders; a missing firmware or
            // serial number shows as a long dash.
            BoardVersion = Resources.BOARD_VERSION
                .Replace("{0}", sVersion)
                .Replace("{1}", sSerialNo);
        }

        /// <summary>
        /// An unknown board makes GetBoardConfigurations return null, which leaves the list empty.
        /// </summary>
        private void UpdateConfigurations()
        {
            Configurations.Clear();
            List<string> configs = m_CmdList.GetBoardConfigurations(ActiveBoard);
            if (configs != null)
            {
                foreach (string config in configs)
                {
                    Configurations.Add(config);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list with default styling; sending is allowed only when at least one
        /// command exists.
        /// </summary>
        private void UpdateConfigCommands()
        {
            ConfigCommands.Clear();

            var cmds = m_CmdList.GetBoardConfigCommands(ActiveBoard, ActiveConfig);
            if (cmds != null)
            {
                foreach (var devCmd in cmds)
                {
                    ConfigCommands.Add(new CmdConfigData()
                    {
                        Command = devCmd,
                        FontWeight = FontWeights.Normal,
                        TextColor = Brushes.Black,
                        FontStyle = FontStyles.Normal,
                    });
                }
            }

            CanSendConfig = ConfigCommands.Count > 0;
            CurrentCmdInfo = string.Empty;
        }


        /// <summary>
        /// True only after a successful load that produced at least one board type.
        /// </summary>
        public bool IsValid()
        {
            return AllBoards != null && AllBoards.Count > 0;
        }

        #region Command OnReadType

        public RelayCmd OnReadType { get; private set; }

        /// <summary>
        /// Reconnects the terminal and refreshes at once from the currently detected board;
        /// OnIpcDevBoardDetected refreshes again when a board is reported.
        /// </summary>
        private void DoReadType(object arg)
        {
            var mainModel = MainApp.AppModel;
            mainModel.MainViewModel.TerminalModel.Reconnect();
            UpdateBoardInfo();
        }

        #endregion


        #region Command OnSendConfig

        public RelayCmd OnSendConfig { get; private set; }

        private void DoSendConfig(object arg)
        {
            // After a previous run the list still holds the old styles and CmdSent flags, so it is
            // rebuilt from m_CmdList first.
            if (ConfigCommands.Count > 0 && ConfigCommands[0].CmdSent)
                UpdateConfigCommands(); // reset Config Commands
            // The loop blocks on WaitOne, so it must run on a pool thread, never on the UI thread.
            System.Threading.ThreadPool.QueueUserWorkItem((o) => { AsyncSendConfig(); });
        }

        private void AsyncSendConfig()
        {
            // Posted first, so the controls are disabled before any ShowNextCommand update is
            // handled.
            MainApp.Current.Post(() => { StartSendConfig(); });

            m_CancelCmds = false;
            m_NakReceived = false;
            var mainModel = MainApp.AppModel;
            var termModel = mainModel.MainViewModel.TerminalModel;
            // Snapshot of the count; the loop works by index over ConfigCommands.
            int cmdCount = ConfigCommands.Count;
            int cmdInx = 0;

            while (!m_CancelCmds && cmdInx < cmdCount)
            {
                m_NextCfgCmd = ConfigCommands[cmdInx];
                int showInx = cmdInx;   // the posted calls run after cmdInx has moved on

                // check user input
                if (m_NextCfgCmd.Command.NeedUserInput)
                {
                    m_CmdSignal.Reset();
                    MainApp.Current.Post(() => { GetUserCmdData(m_NextCfgCmd.Command); });
                    m_CmdSignal.WaitOne(); // wait for user input
                    if (m_CancelCmds)
                        MainApp.Current.Post(() => { ShowNextCommand(showInx, true); });
                }

                // send command
                if (!m_CancelCmds)
                {
                    // The entry is shown as in progress before the command is sent.
                    MainApp.Current.Post(() => { ShowNextCommand(showInx, false); });

                    // wait for response
                    m_CmdSignal.Reset();
                    termModel.SendCommand(m_NextCfgCmd.Command);   // IPC server detect & send
                    // Marks the run as used, so the next DoSendConfig rebuilds the list first.
                    m_NextCfgCmd.CmdSent = true;
                    // Released by OnDevCommandGotAck, OnDevCommandGotNak, OnDevCommandSent with an
                    // error, or Close.
                    m_CmdSignal.WaitOne(); // wait for IPC callback
                }
                // Worked case: with 3 commands all acknowledged, cmdInx ends at 3, equal to
                // cmdCount, so the run succeeds. A cancel at index 1 stops at 2, which reports
                // cancelled. A cancel on the last command reaches 3, but m_CancelCmds still
                // reports cancelled.
                cmdInx++;
            }
            // A NAK outranks this flag in ConfigurationFinished. The flag is true when the loop
            // index reached the end of the list and nothing cancelled the run.
            MainApp.Current.Post(() => { ConfigurationFinished(cmdInx == cmdCount && !m_CancelCmds); });
        }

        /// <summary>
        /// UI-Seite: Konfiguration starten, in UI-Thread aufrufen
        /// </summary>
        private void StartSendConfig()
        {
            // Board choice and resending stay locked until ConfigurationFinished runs.
            CanSelectBoard = false;
            CanSendConfig = false;
            CmdInfoColor = COL_TEXT;
        }

        /// <summary>
        /// UI-Seite: Konfiguration beendet, in UI-Thread aufrufen
        /// </summary>
        private void ConfigurationFinished(bool success)
        {
            string result;
            // Any NAK gives a warning even after a complete run; otherwise success shows info and
            // anything else shows the cancelled error.
            if (m_NakReceived)
            {
                result = LOC_CFG_FINISHED + "\n" + LOC_CFG_CHECK_NAK;
                MainApp.ShowWarningMsg(result);
            }
            else if (success)
            {
                result = LOC_CFG_FINISHED;
                MainApp.ShowInfoMsg(result);
            }
            else
            {
                result = LOC_CFG_CANCELLED;
                MainApp.ShowErrorMsg(result);
            }
            CanSelectBoard = true;
            CanSendConfig = true;
            // Line breaks become spaces so the status line stays on one row.
            CurrentCmdInfo = result.Replace("\n", " ");
        }

        /// <summary>
        /// UI-Seite: nächsten Befehl im UI anzeigen
        /// </summary>
        /// <param name="cmdIndex">Befehlsindex (display number)</param>
        /// <param name="cancel">Befehl wurde abgrebrochen</param>
        private void ShowNextCommand(int cmdIndex, bool cancel)
        {
            // One-based, two digits: index 4 shows as "05: " followed by the command title or the
            // cancel text.
            CurrentCmdInfo = $"{(cmdIndex + 1):D2}: " +
                (cancel ? LOC_BTN_CANCEL : m_NextCfgCmd.CmdTitle);

            if (cancel)
                m_NextCfgCmd.UpdateAttributes(Brushes.DarkRed, FontStyles.Normal, FontWeights.ExtraBold);
            else
                m_NextCfgCmd.UpdateAttributes(Brushes.Gray, FontStyles.Italic, FontWeights.Light);
        }

        /// <summary>
        /// UI-Seite: prompt for user input, in UI-Thread aufrufen
        /// </summary>
        /// <param name="nextCmd"></param>
        private void GetUserCmdData(DeviceCommand nextCmd)
        {
            // Each ExtractNextFields call yields one field name and its candidate values; the
            // first value is preselected. The dialog binds to this model through CmdInputList and
            // CmdInputData.
            CmdInputData = nextCmd.CmdTitle;
            CmdInputList = new List<CmdInputData>();
            while (nextCmd.ExtractNextFields(out string name, out List<string> values))
            {
                var cmdInput = new CmdInputData() { Name = name, Values = values };
                if (cmdInput.Values.Count > 0)
                    cmdInput.Value = cmdInput.Values[0];
                CmdInputList.Add(cmdInput);
            }

            var userInputDlg = new CmdInputDlg()
            {
                Owner = MainApp.MainView,
                DataContext = this,
            };
            bool? result = userInputDlg.ShowDialog();
            if (result.HasValue && result.Value)
            {
                // Values are applied in the same order as they were extracted, one
                // ReplaceNextFields call each.
                foreach (var input in CmdInputList)
                {
                    nextCmd.ReplaceNextFields(input.Value);
                }
                // The title is replaced by the filled-in send data, so the list shows what is
                // actually sent.
                nextCmd.CmdTitle = nextCmd.CmdSendData; // update new command data
            }
            else
                m_CancelCmds = true;
            // Set in every case, including a declined dialog, so the waiting worker never stays
            // blocked here.
            m_CmdSignal.Set();  // next signal
        }

        #endregion


        #region Properties read from JSON Configuration File

        public string ConfigVersion { get => GetStringProperty(VProp.ConfigVersion.ToString(), string.Empty); private set => SetValueProperty(VProp.ConfigVersion.ToString(), value); }

        public string BoardName { get => GetStringProperty(LProp.BoardName.ToString(), string.Empty); private set => SetValueProperty(LProp.BoardName.ToString(), value); }

        public string BoardData { get => GetStringProperty(LProp.BoardData.ToString(), string.Empty); private set => SetValueProperty(LProp.BoardData.ToString(), value); }

        public string BoardVersion { get => GetStringProperty(VProp.BoardVersion.ToString(), string.Empty); private set => SetValueProperty(VProp.BoardVersion.ToString(), value); }

        /// <summary>
        /// Null until a load succeeds.
        /// </summary>
        public List<string> AllBoards { get; private set; }

        public string ActiveBoard
        {
            get
            {
                return GetStringProperty(LProp.ActiveBoard.ToString(), string.Empty);
            }
            set
            {
                // The list is rebuilt only when SetValueProperty reports a change, so assigning
                // the same board keeps the current configurations.
                if (SetValueProperty(LProp.ActiveBoard.ToString(), value))
                    UpdateConfigurations();
            }
        }

        public ObservableCollection<string> Configurations { get; private set; }

        public string ActiveConfig
        {
            get
            {
                return GetStringProperty(LProp.ActiveConfig.ToString(), string.Empty);
            }
            set
            {
                // A new configuration rebuilds ConfigCommands and with it CanSendConfig.
                if (SetValueProperty(LProp.ActiveConfig.ToString(), value))
                    UpdateConfigCommands();
            }
        }

        #endregion



        #region User Interface

        /// <summary>
        /// False while a run is in progress; ConfigurationFinished sets both flags back to true.
        /// </summary>
        public bool CanSelectBoard
        {
            get { return GetStatusProperty(BProp.CanSelectBoard.ToString(), false); }
            private set { SetValueProperty(BProp.CanSelectBoard.ToString(), value); }
        }

        public bool CanSendConfig
        {
            get { return GetStatusProperty(BProp.CanSendConfig.ToString(), false); }
            private set { SetValueProperty(BProp.CanSendConfig.ToString(), value); }
        }

        public ObservableCollection<CmdConfigData> ConfigCommands { get; private set; }

        public string CurrentCmdInfo { get => GetStringProperty(VProp.CurrentCmdInfo.ToString(), string.Empty); private set => SetValueProperty(VProp.CurrentCmdInfo.ToString(), value); }

        public Brush CmdInfoColor
        {
            get { return GetObjectProperty(VProp.CmdInfoColor.ToString(), COL_TEXT) as Brush; }
            private set { SetValueProperty(VProp.CmdInfoColor.ToString(), value); }
        }

        /// <summary>
        /// Rebuilt for each command that needs input; CmdInputData holds that command's title for
        /// the dialog.
        /// </summary>
        public List<CmdInputData> CmdInputList { get; private set; }

        public string CmdInputData { get; private set; }

        #endregion



        #region IPC Device notification -> update data

        /// <summary>
        /// IPC callbacks arrive outside the UI thread, so they are posted before any state changes.
        /// The cmd argument is not used; every handler acts on m_NextCfgCmd.
        /// </summary>
        private void OnIpcDevCommandSent(DeviceCommand cmd, uint sendError)
        {
            MainApp.Current.Post(() =>
            {
                OnDevCommandSent(sendError);
            });
        }

        private void OnDevCommandSent(uint sendError)
        {
            // A zero code means the send succeeded; the worker then keeps waiting for an ACK or
            // NAK.
            if (sendError != 0)
            {
                if (m_NextCfgCmd != null)
                    m_NextCfgCmd.UpdateAttributes(Brushes.DarkRed, FontStyles.Normal, FontWeights.ExtraBold);
                // A send error stops the whole run: the entry turns red, the worker is released
                // and the error text is shown in COL_ERROR.
                m_CancelCmds = true;
                m_CmdSignal.Set(); // next signal
                CurrentCmdInfo = ErrorMsg.GetErrorText(sendError);
                CmdInfoColor = COL_ERROR;
                MainApp.ShowErrorMsg(CurrentCmdInfo);
            }
        }

        private void OnIpcDevCommandGotAck(DeviceCommand cmd)
        {
            MainApp.Current.Post(() =>
            {
                OnDevCommandGotAck();
            });
        }

        /// <summary>
        /// An ACK styles the entry blue and lets the worker continue with the next command.
        /// </summary>
        private void OnDevCommandGotAck()
        {
            if (m_NextCfgCmd != null)
                m_NextCfgCmd.UpdateAttributes(Brushes.Blue, FontStyles.Italic, FontWeights.UltraLight);
            m_CmdSignal.Set(); // next signal
        }

        private void OnIpcDevCommandGotNak(DeviceCommand cmd)
        {
            MainApp.Current.Post(() =>
            {
                OnDevCommandGotNak();
            });
        }

        /// <summary>
        /// A NAK prefixes the title and sets m_NakReceived, but the run goes on with the next
        /// command.
        /// </summary>
        private void OnDevCommandGotNak()
        {
            if (m_NextCfgCmd != null)
            {
                m_NextCfgCmd.UpdateAttributes(Brushes.DarkRed, FontStyles.Normal, FontWeights.ExtraBold);
                m_NextCfgCmd.UpdateCmdTitle(Resources.CMD_INFO_NAK + " " + m_NextCfgCmd.CmdTitle);
            }
            m_NakReceived = true;
            m_CmdSignal.Set(); // next signal
        }

        /// <summary>
        /// Refreshes board name, data, version and possibly ActiveBoard whenever the IPC client
        /// reports a board.
        /// </summary>
        private void OnIpcDevBoardDetected(DeviceCommand cmd)
        {
            MainApp.Current.Post(() =>
            {
                UpdateBoardInfo();
            });
        }

        #endregion


        #region Localizer

        /// <summary>
        /// Dialog texts come from the BoardCfg group, while error and button texts come from the
        /// Global group.
        /// </summary>
        private string GetDialogText(string node)
        {
            return Localizer.GetDialogText(SubGroup.BoardCfg, node);
        }

        private string GetErrorText(string node)
        {
            return Localizer.GetErrorText(SubGroup.Global, node);
        }

        private string GetButtonText(string node)
        {
            return Localizer.GetAppText(SubGroup.Global, node);
        }

        // Dialog "BoardsCfgDlg.xaml"

        public string LOC_DLG_TITLE { get { return GetDialogText("Title"); } }

        /// <summary>
        /// Each LOC_ property looks its text up again on every read instead of caching it.
        /// </summary>
        public string LOC_GRP_BOARD { get { return GetDialogText("BoardTitle"); } }

        public string LOC_BTN_BOARD_TYPE { get { return GetDialogText("BoardGetType"); } }

        public string LOC_GRP_CONFIG { get { return GetDialogText("ConfigTitle"); } }

        public string LOC_BTN_CFG_SEND { get { return GetDialogText("ConfigSend"); } }

        public string LOC_CFG_FINISHED { get { return GetDialogText("ConfigFinished"); } }

        public string LOC_CFG_CANCELLED { get { return GetDialogText("ConfigCancelled"); } }

        public string LOC_CFG_CHECK_NAK { get { return GetDialogText("ConfigCheckNAK"); } }

        public string LOC_ERRMSG_LOAD_BOARDSCFG { get { return GetErrorText("LoadBoardsCfg"); } }

        public string LOC_INPUT_COMMAND { get { return GetDialogText("CmdInputCommand"); } }

        public string LOC_INPUT_KEY { get { return GetDialogText("CmdInputKey"); } }

        public string LOC_INPUT_VALUE { get { return GetDialogText("CmdInputValue"); } }

        public string LOC_BTN_CANCEL { get { return GetButtonText("ButtonsCancel"); } }

        public string LOC_ERRMSG_DATA_REQUIRED { get { return GetErrorText("DataIsRequired"); } }

        #endregion

    }
}
