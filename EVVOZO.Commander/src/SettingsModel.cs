/*
 * Holds the state of the settings dialog: terminal colours for four NMEA sentence types, command
 * search, trace logging, the tiny-mode flag, the command line ending and six function-key
 * shortcuts with their commands. The constructor copies current values from the application model
 * and its settings into named base-model properties, and the bindings edit them. Close then writes
 * them back, reloads the NMEA colours, saves the settings XML and re-registers the user commands.
 * The OK command runs Close before setting the dialog result, so the settings file is written when
 * OK is pressed.
 */
using EVVOZO.Commander.Helper;
using EVVOZO.Commander.Main;
using EVVOZO.Commander.Properties;
using EVVOZO.Commander.Settings;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace EVVOZO.Commander
{
    internal class SettingsModel : BaseModel
    {
        /// <summary>
        /// Name saved for a sentence whose colouring is disabled; it is also the name of the first
        /// palette entry.
        /// </summary>
        private const string BLACK = "Black";

        public SettingsModel()
        {
            // Palette offered for the sentence colours, eleven entries, each pairing a brush with
            // the name that Close saves to the settings.
            NMEAColors = new List<NMEAColor>(11)
            {
                new NMEAColor(Brushes.Black, BLACK),
                new NMEAColor(Brushes.SkyBlue, nameof(Brushes.SkyBlue)),
                new NMEAColor(Brushes.RoyalBlue, nameof(Brushes.RoyalBlue)),
                new NMEAColor(Brushes.MediumBlue, nameof(Brushes.MediumBlue)),
                new NMEAColor(Brushes.DarkGoldenrod, nameof(Brushes.DarkGoldenrod)),
                new NMEAColor(Brushes.Brown,nameof(Brushes.Brown)),
                new NMEAColor(Brushes.Magenta,nameof(Brushes.Magenta)),
                new NMEAColor(Brushes.OrangeRed,nameof(Brushes.OrangeRed)),
                new NMEAColor(Brushes.Crimson,nameof(Brushes.Crimson)),
                new NMEAColor(Brushes.OliveDrab,nameof(Brushes.OliveDrab)),
                new NMEAColor(Brushes.ForestGreen,nameof(Brushes.ForestGreen))
            };

            // Function-key labels default to the resource text plus "-1" to "-6". Close treats any
            // label still starting with that prefix as unassigned and does not save it.
            AddValueProperty("FunctionKey1", Resources.FN_KEY + "-1");
            AddValueProperty("FunctionKey2", Resources.FN_KEY + "-2");
            AddValueProperty("FunctionKey3", Resources.FN_KEY + "-3");
            AddValueProperty("FunctionKey4", Resources.FN_KEY + "-4");
            AddValueProperty("FunctionKey5", Resources.FN_KEY + "-5");
            AddValueProperty("FunctionKey6", Resources.FN_KEY + "-6");
            AddValueProperty("FunctionCmd1", string.Empty);
            AddValueProperty("FunctionCmd2", string.Empty);
            AddValueProperty("FunctionCmd3", string.Empty);
            AddValueProperty("FunctionCmd4", string.Empty);
            AddValueProperty("FunctionCmd5", string.Empty);
            AddValueProperty("FunctionCmd6", string.Empty);

            MainAppModel main = MainApp.AppModel;
            Localizer = main.Localizer;
            AppSettings appSetts = main.Settings;
            // One shared black entry stands for every sentence whose colour in the application
            // model is null, and such a sentence also starts with its Enabled flag false.
            NMEAColor blackNMEAColor = new NMEAColor(Brushes.Black, BLACK);

            SolidColorBrush sColor = main.ColorGGA;
            // An enabled sentence takes its brush from the application model but its name from the
            // settings string, and that name is what Close saves back.
            GGAColor = (sColor == null) ? blackNMEAColor : new NMEAColor(sColor, appSetts.GGAColor);
            sColor = main.ColorGSA;
            GSAColor = (sColor == null) ? blackNMEAColor : new NMEAColor(sColor, appSetts.GSAColor);
            sColor = main.ColorGST;
            GSTColor = (sColor == null) ? blackNMEAColor : new NMEAColor(sColor, appSetts.GSTColor);
            sColor = main.ColorRMC;
            RMCColor = (sColor == null) ? blackNMEAColor : new NMEAColor(sColor, appSetts.RMCColor);
            AddValueProperty("GGAEnabled", main.ColorGGA != null);
            AddValueProperty("GSAEnabled", main.ColorGSA != null);
            AddValueProperty("GSTEnabled", main.ColorGST != null);
            AddValueProperty("RMCEnabled", main.ColorRMC != null);
            AddValueProperty("CmdSearchOn", appSetts.CommandAutoSearch);
            AddValueProperty("LogTraceFile", appSetts.WriteTraceLog);
            AddValueProperty("TinyAppModal", appSetts.TinyAppModal);
            // The three line-ending flags mirror the single CmdCrLf value, so at most one of them
            // starts true.
            AddValueProperty("SendCmdCrAndLf", appSetts.CommandCrLf == AppSettings.CmdCrLf.CrAndLf);
            AddValueProperty("SendCmdCrOnly", appSetts.CommandCrLf == AppSettings.CmdCrLf.CrOnly);
            AddValueProperty("SendCmdLfOnly", appSetts.CommandCrLf == AppSettings.CmdCrLf.LfOnly);
            // Overwrites the default labels and empty commands with any shortcuts already stored.
            LoadFunctions(appSetts);

            OnOK = new RelayCmd(DoOnOK);
            OnShowLogFile = new RelayCmd(DoOnShowLogFile);
        }

        /// <summary>
        /// Writes every dialog value back to the application settings. The line ending is saved as
        /// CrOnly if that flag is set, else LfOnly, else CrAndLf, so all flags false still yields
        /// CrAndLf. LoadNMEAColors runs only after the colour names are assigned, and
        /// RegisterUserCmds only after the function keys are stored and the file saved.
        /// </summary>
        public override void Close()
        {
            MainAppModel main = MainApp.AppModel;
            AppSettings appSetts = main.Settings;

            // Save NMEA colors
            appSetts.GGAColor = GGAEnabled ? GGAColor.Name : BLACK;
            // A disabled sentence is saved as Black whatever colour is selected in its list.
            appSetts.GSAColor = GSAEnabled ? GSAColor.Name : BLACK;
            appSetts.GSTColor = GSTEnabled ? GSTColor.Name : BLACK;
            appSetts.RMCColor = RMCEnabled ? RMCColor.Name : BLACK;

            // Save command search
            appSetts.CommandAutoSearch = this.CmdSearchOn;

            // Save log file stuff
            appSetts.WriteTraceLog = LogTraceFile;

            // Save tiny app setting
            appSetts.TinyAppModal = TinyAppModal;

            // Save crlf stuff
            if (SendCmdCrOnly) appSetts.CommandCrLf = AppSettings.CmdCrLf.CrOnly;
            else if (SendCmdLfOnly) appSetts.CommandCrLf = AppSettings.CmdCrLf.LfOnly;
            else appSetts.CommandCrLf = AppSettings.CmdCrLf.CrAndLf;

            //because we changed some nmea colors
            main.LoadNMEAColors();

            // Save function keys
            string DEFAULT_STR = Resources.FN_KEY + "-";
            // A slot is saved only when its label no longer starts with the default prefix,
            // meaning LoadFunctions or SetFunctionKey put a real shortcut there. An unassigned
            // slot leaves the stored entry for that index untouched. Indices passed to the
            // settings are zero-based, so FunctionKey1 goes to slot 0.
            string key = this.FunctionKey1;
            if (!key.StartsWith(DEFAULT_STR))
                appSetts.SetFunctionKey(0, key, this.FunctionCmd1);
            key = this.FunctionKey2;
            if (!key.StartsWith(DEFAULT_STR))
                appSetts.SetFunctionKey(1, key, this.FunctionCmd2);
            key = this.FunctionKey3;
            if (!key.StartsWith(DEFAULT_STR))
                appSetts.SetFunctionKey(2, key, this.FunctionCmd3);
            key = this.FunctionKey4;
            if (!key.StartsWith(DEFAULT_STR))
                appSetts.SetFunctionKey(3, key, this.FunctionCmd4);
            key = this.FunctionKey5;
            if (!key.StartsWith(DEFAULT_STR))
                appSetts.SetFunctionKey(4, key, this.FunctionCmd5);
            key = this.FunctionKey6;
            if (!key.StartsWith(DEFAULT_STR))
                appSetts.SetFunctionKey(5, key, this.FunctionCmd6);

            // Write settings file
            appSetts.Save(MainApp.AppSettingsXmlPath);

            //and register user cmds (function keys) because they have changed
            main.RegisterUserCmds();
        }

        /// <summary>
        /// Builds a shortcut label from a key press for slot nr, which counts from 1 unlike the
        /// zero-based indices elsewhere. A key with neither Ctrl nor Shift, or an nr outside 1 to
        /// 6, changes nothing, and the slot's command is never touched. Ctrl and Shift with Key.F5
        /// gives the Ctrl text, "+", the Shift text, "+", then "F5".
        /// </summary>
        internal void SetFunctionKey(int nr, bool isCtrl, bool isShift, Key key)
        {
            if (isCtrl | isShift)
            {
                string str = string.Empty;
                if (isCtrl) str = str + Resources.FN_CTRL + "+";
                if (isShift) str = str + Resources.FN_SHIFT + "+";
                str += key.ToString();
                if (1 == nr) FunctionKey1 = str;
                else if (2 == nr) FunctionKey2 = str;
                else if (3 == nr) FunctionKey3 = str;
                else if (4 == nr) FunctionKey4 = str;
                else if (5 == nr) FunctionKey5 = str;
                else if (6 == nr) FunctionKey6 = str;
            }
        }

        /// <summary>
        /// Queries slots 0 to 5. A null command means the slot is unset, so the constructor's
        /// default label and empty command stay in place.
        /// </summary>
        private void LoadFunctions(AppSettings appSetts)
        {
            for (byte i = 0; i < 6; i++)
            {
                string funcCmd, funcKey;
                funcCmd = appSetts.GetFunctionKey(i, out funcKey);
                if (funcCmd != null) SetFunctionData(i, funcKey, funcCmd);
            }
        }

        /// <summary>
        /// Maps a zero-based slot to its key and command pair; indices above 5 are ignored.
        /// </summary>
        private void SetFunctionData(byte inx, string funcKey, string funcCmd)
        {
            if (inx == 0)
            {
                FunctionKey1 = funcKey;
                FunctionCmd1 = funcCmd;
            }
            else if (inx == 1)
            {
                FunctionKey2 = funcKey;
                FunctionCmd2 = funcCmd;
            }
            else if (inx == 2)
            {
                FunctionKey3 = funcKey;
                FunctionCmd3 = funcCmd;
            }
            else if (inx == 3)
            {
                FunctionKey4 = funcKey;
                FunctionCmd4 = funcCmd;
            }
            else if (inx == 4)
            {
                FunctionKey5 = funcKey;
                FunctionCmd5 = funcCmd;
            }
            else if (inx == 5)
            {
                FunctionKey6 = funcKey;
                FunctionCmd6 = funcCmd;
            }
        }

        #region Window "commands"

        public RelayCmd OnOK { get; private set; }

        /// <summary>
        /// Saves through Close before closing the window. The window is only closed when the
        /// command parameter is the SettingsDlg itself; any other argument still saves but leaves
        /// the dialog open.
        /// </summary>
        private void DoOnOK(object arg)
        {
            Close();
            if (arg is SettingsDlg dlg) dlg.DialogResult = true;
        }

        public RelayCmd OnShowLogFile { get; private set; }

        private void DoOnShowLogFile(object arg)
        {
            // Opens Windows Explorer on the trace log path.
            System.Diagnostics.Process.Start("explorer", MainApp.BugTracePath);
        }

        #endregion Window "commands"

        #region Bindings

        // NMEA Colors ---------------------------------------------------------

        public List<NMEAColor> NMEAColors { get; }

        /// <summary>
        /// The four colour selections are plain auto-properties, not base-model entries, so setting
        /// them raises no change through SetValueProperty; Close reads only their Name.
        /// </summary>
        public NMEAColor GGAColor { get; set; }

        public NMEAColor GSAColor { get; set; }

        public NMEAColor GSTColor { get; set; }

        public NMEAColor RMCColor { get; set; }

        public bool GGAEnabled
        {
            // Enabled flags start from whether the application model has a colour for the
            // sentence, and Close uses them to choose between the selected name and Black.
            get { return GetStatusProperty("GGAEnabled"); }
            set { SetValueProperty("GGAEnabled", value); }
        }

        public bool GSAEnabled
        {
            get { return GetStatusProperty("GSAEnabled"); }
            set { SetValueProperty("GSAEnabled", value); }
        }

        public bool GSTEnabled
        {
            get { return GetStatusProperty("GSTEnabled"); }
            set { SetValueProperty("GSTEnabled", value); }
        }

        public bool RMCEnabled
        {
            get { return GetStatusProperty("RMCEnabled"); }
            set { SetValueProperty("RMCEnabled", value); }
        }

        // Command search ------------------------------------------------------

        public bool CmdSearchOn
        {
            get { return GetStatusProperty("CmdSearchOn", true); }
            set { SetValueProperty("CmdSearchOn", value); }
        }

        // File trace log ------------------------------------------------------

        public bool LogTraceFile
        {
            get { return GetStatusProperty("LogTraceFile"); }
            set
            {
                // The trace log starts, at Info level in the trace path, or stops as soon as the
                // value is set. Close only stores the flag. Values loaded in the constructor
                // bypass this setter, so opening the dialog does not toggle logging.
                SetValueProperty("LogTraceFile", value);
                if (value) CoreNET.TraceLog.ActivateLog(MainApp.BugTracePath, true, CoreNET.LogLevel.Info);
                else CoreNET.TraceLog.StopLogging();
            }
        }

        // Tiny mode -----------------------------------------------------------

        public bool TinyAppModal
        {
            get { return GetStatusProperty("TinyAppModal"); }
            set { SetValueProperty("TinyAppModal", value); }
        }

        // Command termination -------------------------------------------------

        public bool SendCmdCrAndLf
        {
            get { return GetStatusProperty("SendCmdCrAndLf", true); }
            set
            {
                SetValueProperty("SendCmdCrAndLf", value);
                // Works as a radio group with the other two line-ending flags: setting one true
                // clears the others. Setting one false clears nothing, so all three can end up
                // false. The cascade stops because the flags it clears are set to false, which
                // triggers no further changes.
                if (value)
                {
                    SendCmdLfOnly = false;
                    SendCmdCrOnly = false;
                }
            }
        }

        public bool SendCmdLfOnly
        {
            get { return GetStatusProperty("SendCmdLfOnly"); }
            set
            {
                SetValueProperty("SendCmdLfOnly", value);
                // Same exclusivity as SendCmdCrAndLf, clearing the other two flags.
                if (value)
                {
                    SendCmdCrOnly = false;
                    SendCmdCrAndLf = false;
                }
            }
        }

        public bool SendCmdCrOnly
        {
            get { return GetStatusProperty("SendCmdCrOnly"); }
            set
            {
                SetValueProperty("SendCmdCrOnly", value);
                // Same exclusivity as SendCmdCrAndLf, clearing the other two flags.
                if (value)
                {
                    SendCmdLfOnly = false;
                    SendCmdCrAndLf = false;
                }
            }
        }

        // Function Keys -------------------------------------------------------

        public string FunctionKey1
        {
            // Shortcut labels for the six slots, compared by Close with the default prefix to
            // decide which slots to save.
            get { return GetStringProperty("FunctionKey1"); }
            set { SetValueProperty("FunctionKey1", value); }
        }

        public string FunctionKey2
        {
            get { return GetStringProperty("FunctionKey2"); }
            set { SetValueProperty("FunctionKey2", value); }
        }

        public string FunctionKey3
        {
            get { return GetStringProperty("FunctionKey3"); }
            set { SetValueProperty("FunctionKey3", value); }
        }

        public string FunctionKey4
        {
            get { return GetStringProperty("FunctionKey4"); }
            set { SetValueProperty("FunctionKey4", value); }
        }

        public string FunctionKey5
        {
            get { return GetStringProperty("FunctionKey5"); }
            set { SetValueProperty("FunctionKey5", value); }
        }

        public string FunctionKey6
        {
            get { return GetStringProperty("FunctionKey6"); }
            set { SetValueProperty("FunctionKey6", value); }
        }

        public string FunctionCmd1
        {
            // Command text for each slot, saved together with its label only when that label is a
            // real shortcut.
            get { return GetStringProperty("FunctionCmd1"); }
            set { SetValueProperty("FunctionCmd1", value); }
        }

        public string FunctionCmd2
        {
            get { return GetStringProperty("FunctionCmd2"); }
            set { SetValueProperty("FunctionCmd2", value); }
        }

        public string FunctionCmd3
        {
            get { return GetStringProperty("FunctionCmd3"); }
            set { SetValueProperty("FunctionCmd3", value); }
        }

        public string FunctionCmd4
        {
            get { return GetStringProperty("FunctionCmd4"); }
            set { SetValueProperty("FunctionCmd4", value); }
        }

        public string FunctionCmd5
        {
            get { return GetStringProperty("FunctionCmd5"); }
            set { SetValueProperty("FunctionCmd5", value); }
        }

        public string FunctionCmd6
        {
            get { return GetStringProperty("FunctionCmd6"); }
            set { SetValueProperty("FunctionCmd6", value); }
        }

        #endregion Bindings

        #region Localization

        /// <summary>
        /// Dialog texts come from the Settings subgroup, while the dialog title comes from the Menu
        /// subgroup of the main texts.
        /// </summary>
        private string GetSettingsText(string node)
        { return Localizer.GetDialogText(Localizer.SubGroup.Settings, node); }

        private string GetMenuText(string node)
        { return Localizer.GetMainText(Localizer.SubGroup.Menu, node); }

        public string LOC_BUTTON_OK => MainApp.AppModel.LOC_BUTTON_OK;

        public string LOC_DLG_CONFIG_TITLE => GetMenuText("FileItemsSettings");

        public string LOC_TAB_HDR_TERMINAL => GetSettingsText("TerminalTitle");

        /// <summary>
        /// The sentence tag is appended untranslated after the localized colour label, for example
        /// the TerminalColor text followed by " GGA".
        /// </summary>
        public string LOC_COLOR_GGA => GetSettingsText("TerminalColor") + " GGA";

        public string LOC_COLOR_GSA => GetSettingsText("TerminalColor") + " GSA";

        public string LOC_COLOR_GST => GetSettingsText("TerminalColor") + " GST";

        public string LOC_COLOR_RMC => GetSettingsText("TerminalColor") + " RMC";

        public string LOC_CMD_SEARCH => GetSettingsText("TerminalCmdSearch");

        public string LOC_TAB_HDR_FUNCKEYS => GetSettingsText("FuncKeysTitle");

        public string LOC_FKEY_HINT => GetSettingsText("FuncKeysHint");

        public string LOC_FKEY_COMMAND => GetSettingsText("FuncKeysCommand");

        public string LOC_TAB_HDR_GENERAL => GetSettingsText("GeneralTitle");

        public string LOC_BUGFIXING => GetSettingsText("GeneralBugfixingTitle");

        public string LOC_BUGFIXING_CREATELOG => GetSettingsText("GeneralBugfixingCreateLog");

        public string LOC_BUGFIXING_SHOWLOG => GetSettingsText("GeneralBugfixingShowLog");

        public string LOC_COMMANDS => GetSettingsText("GeneralCommandsTitle");

        public string LOC_COMMANDS_CR => GetSettingsText("GeneralCommandsCrOnly");

        public string LOC_COMMANDS_LF => GetSettingsText("GeneralCommandsLfOnly");

        public string LOC_COMMANDS_CRLF => GetSettingsText("GeneralCommandsCrAndLf");

        public string LOC_TINYMODE_GROUP => GetSettingsText("GeneralTinyModalTitle");

        public string LOC_TINYMODE_MODAL => GetSettingsText("GeneralTinyModalAppModal");

        #endregion Localization
    }
}
