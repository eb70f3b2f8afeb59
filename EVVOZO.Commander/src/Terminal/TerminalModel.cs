/*
 * Runs the terminal screen. It takes the stored input choice from the settings, starts the
 * matching serial, TCP/IP or file reader on the shared NMEA server, and shows the client's raw
 * lines and decoded GGA, GSA, GST, RMC, HDT, PTL and GSV values as bound string properties. Client
 * event handlers hand their work to the application's Post before touching the view or the
 * properties; the command-sent handler is the exception. The constructor subscribes the handlers,
 * and Close removes the same ones, stops logging and the reader, and stores the command history.
 * OnViewLoaded must follow the constructor, since lines are dropped while no view is set.
 */
using CoreNET;
using EVVOZO.Commander.Dialogs.Ntrip;
using EVVOZO.Commander.Dialogs.Ports;
using EVVOZO.Commander.Helper;
using EVVOZO.Commander.Main;
using EVVOZO.Commander.Properties;
using EVVOZO.Commander.Settings;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using static EVVOZO.Commander.Localizer;

namespace EVVOZO.Commander.Terminal
{
  /// <summary>
  /// The central model of the terminal: connects the chosen input through the NMEA server, shows
  /// what the client receives and sends the user's commands.
  /// </summary>
  public class TerminalModel : BaseModel
  {
    /// <summary>
    /// Invalid means no input is chosen: OnViewLoaded skips connecting, and Connect returns false
    /// for it.
    /// </summary>
    public enum ConnectType { Serial, TcpIp, File, Invalid }

    /// <summary>
    /// OnGGA switches between Connected and HasRTK as the fix quality enters or leaves RTK; the
    /// events set Offline and Failed.
    /// </summary>
    public enum NtripStatus { Offline, Connected, HasRTK, Failed }

    /// <summary>
    /// AppendLine removes the oldest paragraphs once the terminal holds more than this many.
    /// </summary>
    private const int MAX_TERM_LINES = 500;
    /// <summary>
    /// DoSendDevCmd trims the history to this many entries, newest first.
    /// </summary>
    private const int MAX_CMD_HISTORY = 20;

    private readonly MainAppModel m_AppModel;
    private TerminalView m_View;
    /// <summary>
    /// Null until the first GGA and again after the input closes. DoShowMap and OnLanguageChanged
    /// read it, so both must handle null.
    /// </summary>
    private GGAString m_LastGGA;
    /// <summary>
    /// Kept so that OnLanguageChanged can render the same state in the new language and OnGGA can
    /// compare against it.
    /// </summary>
    private NtripStatus m_NtripStatus = NtripStatus.Offline;
    /// <summary>
    /// Starts unsignalled. SendText resets it before each send, OnCommandSent sets it, and the
    /// command-file worker waits on it between lines.
    /// </summary>
    private readonly AutoResetEvent m_CmdSent = new AutoResetEvent(false);

    //- constructor -------------------------------------------------------------------------------

    public TerminalModel(MainAppModel appModel)
    {
      m_AppModel = appModel;
      // Set before any of the LOC_ texts below are read, because UpdateInputInfo and
      // RefreshTransInfo at the end of the constructor already use them.
      Localizer = appModel.Localizer;

      AppSettings set = appModel.Settings;
      TerminalType = set.TerminalInputType;
      SerialMode = set.TerminalInputSerial;
      TcpIpMode = set.TerminalInputTcpIp;
      SimuFilePath = set.TerminalInputSimuPath;
      SimuFileReplay = set.TerminalInputSimuReplay;
      SimuReadTicks = set.TerminalInputSimuSpeed;
      // The stored input choice is copied here, so Connect in OnViewLoaded can work without the
      // input dialog.
      CommandHistory = new ObservableCollection<string>(set.GetCommandHistory());

      // Registers each displayed value as a string property starting empty. Each name must match
      // the string used by its accessor under bound values.
      foreach (string name in new[] { "UtcTime", "GpsQuality", "SatCount", "SatsInView", "DgpsAge", "Pdop",
        "AccuracyPos", "AccuracyAlt", "Latitude", "Longitude", "Altitude", "AltEllipsoid", "Heading", "Speed",
        "LocalSystem", "LocalNorthing", "LocalEasting", "LocalHeight", "Residuals", "InputInfo", "NtripInfo" })
      {
        AddValueProperty(name, string.Empty);
      }
      AddValueProperty("IsConnected", false);
      AddValueProperty("IsLogging", false);
      // Set at once from the licence; RefreshLicenceInfo sets it again once the view exists.
      AddValueProperty("IsAdvertsVisible", !Licence.IsProMode);

      OnInputConfig = new RelayCmd(DoInputConfig);
      OnOutputConfig = new RelayCmd(DoOutputConfig);
      SendDevCmd = new RelayCmd(DoSendDevCmd);
      OnSendCmdFile = new RelayCmd(DoSendCmdFile);
      OnSaveLog = new RelayCmd(DoSaveLog);
      OnShowMap = new RelayCmd(DoShowMap);

      IpcNMEAClient client = Client;
      // Selects formatted raw notifications from the client before the raw-line handler is
      // attached.
      client.SetNotificiations(EIpcGroups.RAW, IpcGrpRAW.SUB_RAW_FORMATTED);
      // Every handler attached here must be detached in Close; a missing removal would keep this
      // model alive through the client's events.
      client.OnRawLineReceived += OnRawLine;
      client.OnGGAReceivedEvent += OnGGA;
      client.OnGSAReceivedEvent += OnGSA;
      client.OnGSTReceivedEvent += OnGST;
      client.OnRMCReceivedEvent += OnRMC;
      client.OnHDTReceivedEvent += OnHDT;
      client.OnPTLReceivedEvent += OnPTL;
      client.OnGSVCompleteEvent += OnGSVComplete;
      client.OnNMEAStatusOpened += OnInputOpened;
      client.OnNMEAStatusClosed += OnInputClosed;
      client.OnNMEADataMissing += OnDataMissing;
      client.OnRTCMInputOpened += OnNtripOpened;
      client.OnRTCMInputClosed += OnNtripClosed;
      client.OnRTCMInputFailed += OnNtripFailed;
      client.OnDevCommandSent += OnCommandSent;

      // Puts the footer, the GNSS fields and the main view into their offline state before any
      // event can arrive.
      ClearGnssInfo();
      UpdateInputInfo();
      RefreshTransInfo();
      UpdateNtrip(NtripStatus.Offline, null);
      appModel.MainViewModel.UpdateGnssStatus(null);
    }

    /// <summary>
    /// Read from MainViewModel on each access and not cached, so the current server is always used.
    /// </summary>
    private IpcNMEAServer Server => m_AppModel.MainViewModel.IpcNMEAServer;

    private IpcNMEAClient Client => m_AppModel.MainViewModel.IpcNMEAClient;

    //- life cycle --------------------------------------------------------------------------------

    public override void Close()
    {
      IpcNMEAClient client = Client;
      client.OnRawLineReceived -= OnRawLine;
      client.OnGGAReceivedEvent -= OnGGA;
      client.OnGSAReceivedEvent -= OnGSA;
      client.OnGSTReceivedEvent -= OnGST;
      client.OnRMCReceivedEvent -= OnRMC;
      client.OnHDTReceivedEvent -= OnHDT;
      client.OnPTLReceivedEvent -= OnPTL;
      client.OnGSVCompleteEvent -= OnGSVComplete;
      client.OnNMEAStatusOpened -= OnInputOpened;
      client.OnNMEAStatusClosed -= OnInputClosed;
      client.OnNMEADataMissing -= OnDataMissing;
      client.OnRTCMInputOpened -= OnNtripOpened;
      client.OnRTCMInputClosed -= OnNtripClosed;
      client.OnRTCMInputFailed -= OnNtripFailed;
      client.OnDevCommandSent -= OnCommandSent;

      // The log is closed before Disconnect stops the reader.
      if (IsLogging)
      {
        Server.SaveNmeaDataLog(null, false);
      }
      Disconnect();
      // History is saved last, so it includes every command sent in this session.
      m_AppModel.Settings.SetCommandHistory(CommandHistory);
    }

    /// <summary>
    /// Called once the terminal view is loaded: adverts follow the licence, the stored input is
    /// connected again, and a stored NTRIP auto-connect is applied.
    /// </summary>
    public void OnViewLoaded(TerminalView view)
    {
      // Stored before RefreshLicenceInfo, so ResizeAdvert is reached now that a view exists.
      m_View = view;
      RefreshLicenceInfo();
      ApplyOutputSettings();
      if (TerminalType != ConnectType.Invalid)
      {
        // false keeps a failed start silent at program start; the footer still shows offline.
        Connect(false);
      }
      AppSettings set = m_AppModel.Settings;
      // Auto-connect needs both server and mountpoint; with either one empty nothing is applied
      // here.
      if (set.NtripAutoConnect && set.NtripServer.Length > 0 && set.NtripMount.Length > 0)
      {
        ApplyNtripSettings();
      }
    }

    public override void OnLanguageChanged()
    {
      base.OnLanguageChanged();
      UpdateInputInfo();
      RefreshTransInfo();
      UpdateNtrip(m_NtripStatus, null);
      // Without a GGA every field goes back to its offline text. Otherwise only the quality text
      // is rebuilt from the last GGA, and the other values wait for the next sentence.
      if (m_LastGGA == null)
      {
        ClearGnssInfo();
      }
      else
      {
        GpsQuality = NMEAHelper.GetGPSQuality(m_LastGGA);
      }
    }

    public void OnSettingsChanged()
    {
      FireChangedEvent(nameof(CommandAutoSearch));
    }

    public void RefreshTransInfo()
    {
      AppSettings set = m_AppModel.Settings;
      // Example: with local transformation off and an online mode other than Off, the text is
      // LOC_TRANS_OFF followed by " / RTCM " and the mode's name.
      string info = set.UseTransformLocal ? set.TransformLocalSystem : LOC_TRANS_OFF;
      if (set.TransformOnlineMode != RTCMFixModes.Off)
      {
        info += " / RTCM " + set.TransformOnlineMode;
      }
      LocalSystem = info;
    }

    /// <summary>
    /// Adverts are shown unless a pro licence is active.
    /// </summary>
    public void RefreshLicenceInfo()
    {
      IsAdvertsVisible = !Licence.IsProMode;
      // m_View is null before OnViewLoaded, so only the flag changes then.
      m_View?.ResizeAdvert();
    }

    //- connection --------------------------------------------------------------------------------

    public ConnectType TerminalType { get; private set; }

    public SerialMode SerialMode { get; private set; }

    public TcpIpMode TcpIpMode { get; private set; }

    public string SimuFilePath { get; private set; }

    public bool SimuFileReplay { get; private set; }

    /// <summary>
    /// Read speed of the simulation file, 1 (slow) to 100 (fast) lines per second.
    /// </summary>
    public int SimuReadTicks { get; private set; }

    public bool IsConnected
    {
      // Kept in the property bag, so setting it raises change notification for the bindings.
      get { return GetStatusProperty("IsConnected"); }
      private set { SetValueProperty("IsConnected", value); }
    }

    /// <summary>
    /// Starts the reader for TerminalType and records the result in IsConnected. Returns false for
    /// Invalid or a failed start, and shows a warning only when showError is true.
    /// </summary>
    private bool Connect(bool showError)
    {
      IpcNMEAServer server = Server;
      bool ok;
      switch (TerminalType)
      {
        case ConnectType.Serial:
          ok = server.StartSerialReader(SerialMode);
          break;
        case ConnectType.TcpIp:
          ok = server.StartTcpIpReader(TcpIpMode);
          break;
        case ConnectType.File:
          // SimuReadTicks is 1 to 100, so the cast to uint keeps the value as it is.
          ok = server.StartFileReader(SimuFilePath, SimuFileReplay, (uint)SimuReadTicks);
          break;
        default:
          ok = false;
          break;
      }
      IsConnected = ok;
      UpdateInputInfo();
      if (!ok && showError)
      {
        MainApp.ShowWarningMsg(LOC_INPUT_OFFLINE + ": " + GetInputDescription());
      }
      return ok;
    }

    public void Disconnect()
    {
      // Also clears IsConnected at once, without waiting for OnInputClosed, so the footer shows
      // offline straight away.
      Server.StopReader();
      IsConnected = false;
      UpdateInputInfo();
    }

    /// <summary>
    /// Closes and opens the input again, which also detects the board again.
    /// </summary>
    public void Reconnect()
    {
      // Order matters: the old reader is stopped before a new one is started; a failure here shows
      // a warning.
      Disconnect();
      Connect(true);
    }

    private string GetInputDescription()
    {
      // Builds the footer text, e.g. the PORT_COM format filled with the port name and baud rate,
      // or the TCP prefix followed by host:port.
      switch (TerminalType)
      {
        case ConnectType.Serial:
          return string.Format(Resources.PORT_COM, SerialMode.PortName, SerialMode.BaudRate);
        case ConnectType.TcpIp:
          // An empty host name falls back to the IP address.
          string host = string.IsNullOrEmpty(TcpIpMode.HostName) ? TcpIpMode.IpAddress : TcpIpMode.HostName;
          return Resources.PORT_TCP + " " + host + ":" + TcpIpMode.PortNr;
        case ConnectType.File:
          // Only the file name is shown, without its folder.
          return Resources.PORT_SIMU + " " + Path.GetFileName(SimuFilePath);
        default:
          return string.Empty;
      }
    }

    private void UpdateInputInfo()
    {
      // Shows the input description only while connected, otherwise the offline text.
      InputInfo = IsConnected ? GetInputDescription() : LOC_INPUT_OFFLINE;
    }

    /// <summary>
    /// File menu, connect: the input dialog; its Save or Connect button closes it with true.
    /// </summary>
    public RelayCmd OnInputConfig { get; private set; }
    private void DoInputConfig(object arg)
    {
      InputPortModel model = new InputPortModel(this);
      InputPortDlg dlg = new InputPortDlg { Owner = MainApp.MainView, DataContext = model };
      // Cancel leaves the settings and the current connection untouched.
      if (dlg.ShowDialog() != true)
      {
        return;
      }

      // When several flags are set, Serial wins over TcpIp and TcpIp over File; with none set the
      // type is Invalid.
      TerminalType = model.ConnectSerial ? ConnectType.Serial
                   : model.ConnectTcpIp ? ConnectType.TcpIp
                   : model.ConnectFile ? ConnectType.File : ConnectType.Invalid;
      AppSettings set = m_AppModel.Settings;
      set.TerminalInputType = TerminalType;
      set.TerminalInputSerial = model.SerialMode;
      set.TerminalInputTcpIp = model.TcpIpMode;
      set.TerminalInputSimuPath = model.SimuFilePath;
      set.TerminalInputSimuReplay = model.SimuFileReplay;
      set.TerminalInputSimuSpeed = model.SimuReadTicks;
      // Settings are saved before they are read back below, so the fields hold the stored values
      // and not the dialog's copies.
      m_AppModel.SaveSettings();

      // read back, so the defaults the settings apply (e.g. the connect timeout) are used
      SerialMode = set.TerminalInputSerial;
      TcpIpMode = set.TerminalInputTcpIp;
      SimuFilePath = set.TerminalInputSimuPath;
      SimuFileReplay = set.TerminalInputSimuReplay;
      SimuReadTicks = set.TerminalInputSimuSpeed;

      // Only the Connect action opens the input; Save just stores the settings.
      if (model.Action == InputPortModel.ConnectAction.Connect)
      {
        Connect(true);
      }
      // While IsConnected is true, the footer now describes the new settings.
      UpdateInputInfo();
    }

    /// <summary>
    /// File menu, forward: the output forwarding dialog saves its settings, the server gets them.
    /// </summary>
    public RelayCmd OnOutputConfig { get; private set; }
    /// <summary>
    /// The dialog's model stores its own settings, so after OK they are read back from AppSettings.
    /// </summary>
    private void DoOutputConfig(object arg)
    {
      ForwardPortDlg dlg = new ForwardPortDlg { Owner = MainApp.MainView, DataContext = new ForwardPortModel() };
      if (dlg.ShowDialog() == true)
      {
        ApplyOutputSettings();
      }
    }

    /// <summary>
    /// Hands the stored output forwarding to the server: position to the location provider, NMEA to
    /// a (virtual) serial port.
    /// </summary>
    private void ApplyOutputSettings()
    {
      // Runs when the view loads and after the forwarding dialog closes with OK.
      AppSettings set = m_AppModel.Settings;
      IpcNMEAServer server = Server;
      server.SetForwardToProvider(set.NmeaOutputProviderUse, set.NmeaOutputProviderHeight);
      // Serial forwarding needs both the flag and a port name; otherwise it is stopped.
      if (set.NmeaOutputVPortUse && set.NmeaOutputVPortName.Length > 0)
      {
        // Only the port name is set, so every other serial value is the SerialMode default; the
        // warning below shows that default baud rate.
        SerialMode port = new SerialMode { PortName = set.NmeaOutputVPortName };
        if (!server.StartNmeaForwarding(port, set.NmeaOutputGGAOnly))
        {
          MainApp.ShowWarningMsg(string.Format(Resources.PORT_COM, port.PortName, port.BaudRate) + ": " + LOC_INPUT_OFFLINE);
        }
      }
      else
      {
        server.StopNmeaForwarding();
      }
    }

    //- NTRIP -------------------------------------------------------------------------------------

    public void ShowNtripDlg()
    {
      // NtripModel stores the settings itself; ApplyNtripSettings reads them back from
      // AppSettings.
      NtripDlg dlg = new NtripDlg { Owner = MainApp.MainView, DataContext = new NtripModel() };
      if (dlg.ShowDialog() == true)
      {
        ApplyNtripSettings();
      }
    }

    /// <summary>
    /// Hands the stored caster, automation and forwarding settings to the server.
    /// </summary>
    private void ApplyNtripSettings()
    {
      AppSettings set = m_AppModel.Settings;
      IpcNMEAServer server = Server;
      ushort port = PortHelper.GetTcpPort(set.NtripPort);
      // A port result of 0 is replaced by 2101, the usual NTRIP caster port.
      if (port == 0)
      {
        port = 2101;
      }

      // Minutes become seconds (5 becomes 300); 0 turns the timeout off.
      server.SetNtripTimeoutStopOnPositionFix(set.NtripAutoStopFix ? (ushort)(set.NtripAutoStopFixValue * 60) : (ushort)0);
      server.SetNtripTimeoutReconnectOnTime(set.NtripReconnectTime ? (ushort)(set.NtripReconnectTimeValue * 60) : (ushort)0);
      // The distance value is passed on unchanged; 0 turns the check off.
      server.SetNtripTimeoutReconnectOnDist(set.NtripReconnectDist ? set.NtripReconnectDistValue : (ushort)0);
      if (set.NtripForwardType == NtripModel.ForwardType.Input)
      {
        server.RouteRTCMtoTcpIp();
      }
      else
      {
        // forward is null unless serial forwarding is chosen, so the warning appears only when a
        // serial port was requested and routing failed.
        SerialMode forward = set.NtripForwardType == NtripModel.ForwardType.Serial ? set.NtripForwardMode : null;
        if (!server.RouteRTCMtoSerial(forward) && forward != null)
        {
          MainApp.ShowWarningMsg(string.Format(Resources.PORT_COM, forward.PortName, forward.BaudRate) + ": " + LOC_INPUT_OFFLINE);
        }
      }

      // With no server or mountpoint, auto-connect is stopped. With auto-connect on, the server
      // keeps connecting by itself. Otherwise auto-connect stops and the login data is only
      // loaded.
      if (set.NtripServer.Length == 0 || set.NtripMount.Length == 0)
      {
        server.StopNtripAutoConnect();
      }
      else if (set.NtripAutoConnect)
      {
        server.SetNtripAutoConnect(set.NtripServer, port, set.NtripMount, set.NtripUser, set.NtripPassword);
      }
      else
      {
        server.StopNtripAutoConnect();
        server.LoadNtripData(set.NtripServer, port, set.NtripMount, set.NtripUser, set.NtripPassword);
      }
    }

    /// <summary>
    /// Sets the footer and the main view status from one text. Example: Failed with errText
    /// "timeout" gives LOC_NTRIP_FAILED + ": timeout"; a null or empty errText adds nothing.
    /// </summary>
    private void UpdateNtrip(NtripStatus status, string errText)
    {
      m_NtripStatus = status;
      string text;
      switch (status)
      {
        case NtripStatus.Connected: text = LOC_NTRIP_CONNECTED; break;
        case NtripStatus.HasRTK: text = LOC_NTRIP_RTK; break;
        case NtripStatus.Failed: text = LOC_NTRIP_FAILED + (string.IsNullOrEmpty(errText) ? string.Empty : ": " + errText); break;
        default: text = LOC_NTRIP_OFFLINE; break;
      }
      NtripInfo = text;
      m_AppModel.MainViewModel.UpdateNtripStatus(status, Resources.NTRIP + ": " + text);
    }

    //- commands ----------------------------------------------------------------------------------

    public ObservableCollection<string> CommandHistory { get; private set; }

    /// <summary>
    /// Read from the settings on each access; OnSettingsChanged raises the change so the binding
    /// reads it again.
    /// </summary>
    public bool CommandAutoSearch => m_AppModel.Settings.CommandAutoSearch;

    /// <summary>
    /// Sends the text of the command box (parameter: the ComboBox) and keeps it in the history.
    /// </summary>
    public RelayCmd SendDevCmd { get; private set; }
    private void DoSendDevCmd(object arg)
    {
      // The argument is the ComboBox itself; an empty, blank or missing text sends nothing.
      ComboBox box = arg as ComboBox;
      string text = box?.Text?.Trim();
      if (string.IsNullOrEmpty(text))
      {
        return;
      }

      SendText(text);
      // Remove followed by Insert moves a repeated command to the top instead of listing it twice:
      // [A, B, C] with B sent becomes [B, A, C].
      CommandHistory.Remove(text);
      CommandHistory.Insert(0, text);
      // With 21 entries, the entry at index 20 (the oldest) is removed.
      while (CommandHistory.Count > MAX_CMD_HISTORY)
      {
        CommandHistory.RemoveAt(MAX_CMD_HISTORY);
      }
      box.Text = string.Empty;
    }

    /// <summary>
    /// Sends one configured command (board configuration) through the server.
    /// </summary>
    public void SendCommand(DeviceCommand cmd)
    {
      Server.SendCommand(cmd);
    }

    private void SendText(string text)
    {
      // The line ending comes from the settings; any value other than CrOnly or LfOnly gives CR
      // LF.
      switch (m_AppModel.Settings.CommandCrLf)
      {
        case AppSettings.CmdCrLf.CrOnly: text += "\r"; break;
        case AppSettings.CmdCrLf.LfOnly: text += "\n"; break;
        default: text += "\r\n"; break;
      }
      DeviceCommand cmd = new DeviceCommand();
      // If Create fails, nothing is shown or sent and the event is not reset.
      if (cmd.Create(text))
      {
        // TrimEnd removes the added line ending for display; the echo line is grey.
        AppendLine("> " + text.TrimEnd(), Brushes.Gray);
        // Reset comes before the send, so a signal left over from an earlier command cannot
        // release the file sender early.
        m_CmdSent.Reset();
        SendCommand(cmd);
      }
    }

    /// <summary>
    /// Picks a command file and sends its lines one after the other.
    /// </summary>
    public RelayCmd OnSendCmdFile { get; private set; }
    private void DoSendCmdFile(object arg)
    {
      AppSettings set = m_AppModel.Settings;
      OpenFileDialog dlg = new OpenFileDialog { Filter = Resources.FILTER_ALL, FileName = set.CommandFile };
      if (dlg.ShowDialog() != true)
      {
        return;
      }
      // The chosen path is stored before reading, so it is kept even when reading the file fails.
      set.CommandFile = dlg.FileName;

      string[] lines;
      try
      {
        lines = File.ReadAllLines(dlg.FileName);
      }
      catch (Exception ex)
      {
        MainApp.ShowErrorMsg(ex.Message);
        return;
      }

      // each command waits until the server reports it sent (at most 3 s) before the next goes out
      ThreadPool.QueueUserWorkItem((o) =>
      {
        // Blank lines are skipped. Each line is trimmed and posted to SendText. The 50 ms pause
        // lets the posted send reset the event before the wait starts. The wait's result is
        // ignored, so after 3 s without a sent report, for instance because Create failed, the
        // next line goes out anyway.
        foreach (string line in lines)
        {
          if (line.Trim().Length > 0)
          {
            // The foreach variable is a new one on each pass, so each posted lambda sends its own
            // line.
            Post(() => SendText(line.Trim()));
            Thread.Sleep(50);
            m_CmdSent.WaitOne(3000);
          }
        }
      });
    }

    //- raw log -----------------------------------------------------------------------------------

    public bool IsLogging
    {
      get { return GetStatusProperty("IsLogging"); }
      private set
      {
        SetValueProperty("IsLogging", value);
        // LOC_LOG_BUTTON depends on IsLogging, so its change is raised here to switch the button
        // text.
        FireChangedEvent(nameof(LOC_LOG_BUTTON));
      }
    }

    /// <summary>
    /// Starts saving the input data to a log file (dialog) or stops it.
    /// </summary>
    public RelayCmd OnSaveLog { get; private set; }
    private void DoSaveLog(object arg)
    {
      // A second press stops the running log; no dialog is shown.
      if (IsLogging)
      {
        Server.SaveNmeaDataLog(null, false);
        IsLogging = false;
        return;
      }

      SaveLogFileModel model = new SaveLogFileModel();
      SaveLogFileDlg dlg = new SaveLogFileDlg { Owner = MainApp.MainView, DataContext = model };
      // Cancel or a blank file name starts nothing.
      if (dlg.ShowDialog() == true && !string.IsNullOrWhiteSpace(model.SelectedFile))
      {
        // the dialog's time stamp goes into the file name (its preview "[name-time.ext]")
        string file = (model.NameWithTimestamp.Length > 0)
          ? Path.Combine(Path.GetDirectoryName(model.SelectedFile), model.NameWithTimestamp.Trim('[', ']'))
          : model.SelectedFile;
        // 0 means the log started. The plain selected path is stored, not the time-stamped one, so
        // the next dialog opens from it.
        uint err = Server.SaveNmeaDataLog(file, false);
        if (err == 0)
        {
          m_AppModel.Settings.RawDataLogPath = model.SelectedFile;
          IsLogging = true;
        }
        else
        {
          MainApp.ShowErrorMsg(ErrorMsg.GetErrorText(err, file));
        }
      }
    }

    //- map ---------------------------------------------------------------------------------------

    /// <summary>
    /// View menu, map: opens the last position in the web map.
    /// </summary>
    public RelayCmd OnShowMap { get; private set; }
    private void DoShowMap(object arg)
    {
      // A latitude of exactly 0.0 counts as no position, like a missing GGA.
      CoordWGS84 pos = m_LastGGA?.Position;
      if (pos != null && pos.Latitude != 0.0)
      {
        // NUM_PROV formats both values with seven decimals, so the decimal separator does not
        // follow the user's culture.
        System.Diagnostics.Process.Start(string.Format(NMEAHelper.NUM_PROV,
          "https://www.google.com/maps?q={0:0.0000000},{1:0.0000000}", pos.Latitude, pos.Longitude));
      }
    }

    //- client events (reader thread) -------------------------------------------------------------

    private static void Post(Action action)
    {
      (Application.Current as MainApp)?.Post(action);
    }

    /// <summary>
    /// Posted, so the terminal document is only changed in the posted action; a null colour from
    /// GetLineColor hides the line.
    /// </summary>
    private void OnRawLine(EDeviceSources dev, string data, bool wasBinary)
    {
      Post(() =>
      {
        Brush color = GetLineColor(data);
        if (color != null)
        {
          AppendLine(data, color);
        }
      });
    }

    /// <summary>
    /// GGA, GSA, GST and RMC take their colour from the settings; without one they are hidden.
    /// </summary>
    private Brush GetLineColor(string line)
    {
      // For "$GPGGA,..." the substring at index 3 of length 3 is "GGA", skipping the talker after
      // '$'. Length > 6 ensures that substring exists. Every other line is drawn black.
      if (line.Length > 6 && line[0] == '$')
      {
        switch (line.Substring(3, 3))
        {
          case "GGA": return m_AppModel.ColorGGA;
          case "GSA": return m_AppModel.ColorGSA;
          case "GST": return m_AppModel.ColorGST;
          case "RMC": return m_AppModel.ColorRMC;
        }
      }
      return Brushes.Black;
    }

    private void AppendLine(string text, Brush color)
    {
      // Lines arriving before OnViewLoaded are dropped.
      if (m_View == null)
      {
        return;
      }
      FlowDocument doc = m_View.ctlTermFlowDoc.Document;
      doc.Blocks.Add(new Paragraph(new Run(text)) { Foreground = color, Margin = new Thickness(0) });
      // At 501 paragraphs the first one is removed, so the terminal keeps the newest 500.
      while (doc.Blocks.Count > MAX_TERM_LINES)
      {
        doc.Blocks.Remove(doc.Blocks.FirstBlock);
      }
      m_View.ScrollToEnd();
    }

    private void OnGGA(GGAString gga)
    {
      Post(() =>
      {
        // Stored first, so DoShowMap and OnLanguageChanged use this sentence.
        m_LastGGA = gga;
        UtcTime = NMEAHelper.GetUTCTime(gga, null);
        GpsQuality = NMEAHelper.GetGPSQuality(gga);
        SatCount = NMEAHelper.GetUsedSatCount(gga);
        DgpsAge = NMEAHelper.GetDGPSAge(gga);
        CoordWGS84 pos = gga.Position;
        Latitude = NMEAHelper.GetLatitude(pos);
        Longitude = NMEAHelper.GetLongitude(pos);
        Altitude = NMEAHelper.GetAltitude(pos);
        AltEllipsoid = NMEAHelper.GetAltEllipsoid(pos, gga.GeoidHeight);
        m_AppModel.MainViewModel.UpdateGnssStatus(gga);
        UpdateInputInfo();

        // Only Connected and HasRTK change here, so an Offline or Failed status is not replaced by
        // a position fix. && binds tighter than ||, so each side pairs one status with one RTK
        // state.
        bool rtk = gga.GPSQuality == GPSQualities.RTKFixed || gga.GPSQuality == GPSQualities.RTKFloat;
        if (m_NtripStatus == NtripStatus.Connected && rtk || m_NtripStatus == NtripStatus.HasRTK && !rtk)
        {
          UpdateNtrip(rtk ? NtripStatus.HasRTK : NtripStatus.Connected, null);
        }
      });
    }

    private void OnGSA(GSAString gsa)
    {
      Post(() => Pdop = NMEAHelper.GetPDOP(gsa));
    }

    private void OnGST(GSTString gst)
    {
      Post(() =>
      {
        AccuracyPos = NMEAHelper.GetAccuracyPos(gst);
        AccuracyAlt = NMEAHelper.GetAccuracyAlt(gst);
      });
    }

    private void OnRMC(RMCString rmc)
    {
      Post(() => Speed = NMEAHelper.GetSpeed(rmc, true));
    }

    private void OnHDT(HDTString hdt)
    {
      Post(() => Heading = NMEAHelper.GetHeading(hdt));
    }

    private void OnPTL(PTLString ptl)
    {
      Post(() =>
      {
        Coord local = ptl.LocalCoord;
        // Without a local coordinate, northing and easting are empty; otherwise they have three
        // decimals.
        LocalNorthing = (local == null) ? string.Empty : NumFormat.FormatDouble(local.Northing, 3);
        LocalEasting = (local == null) ? string.Empty : NumFormat.FormatDouble(local.Easting, 3);
        LocalHeight = NMEAHelper.GetHeight(local?.Height);
        Residuals = NMEAHelper.GetResiduals(ptl, m_AppModel.Settings);
      });
    }

    private void OnGSVComplete(GSVString gsv)
    {
      // The view count comes from the completed GSV group, not from a single sentence.
      Post(() => SatsInView = gsv.SatellitesInView.ToString());
    }

    private void OnInputOpened(EDeviceSources dev)
    {
      Post(() =>
      {
        IsConnected = true;
        UpdateInputInfo();
      });
    }

    /// <summary>
    /// Clears the last position as well, so the map command and the language refresh treat the
    /// input as having no data.
    /// </summary>
    private void OnInputClosed(EDeviceSources dev)
    {
      Post(() =>
      {
        IsConnected = false;
        UpdateInputInfo();
        m_LastGGA = null;
        ClearGnssInfo();
        m_AppModel.MainViewModel.UpdateGnssStatus(null);
      });
    }

    /// <summary>
    /// Shows the input with the missing-data text, "{0}" replaced by since (5 gives "5"), and
    /// leaves IsConnected unchanged.
    /// </summary>
    private void OnDataMissing(uint since)
    {
      Post(() =>
      {
        InputInfo = GetInputDescription() + " - " + LOC_DATA_MISSING.Replace("{0}", since.ToString());
        m_AppModel.MainViewModel.UpdateGnssStatus(null);
      });
    }

    private void OnNtripOpened()
    {
      Post(() => UpdateNtrip(NtripStatus.Connected, null));
    }

    private void OnNtripClosed()
    {
      Post(() => UpdateNtrip(NtripStatus.Offline, null));
    }

    private void OnNtripFailed(string errMsg)
    {
      Post(() => UpdateNtrip(NtripStatus.Failed, errMsg));
    }

    private void OnCommandSent(DeviceCommand cmd, uint sendError)
    {
      // Not posted, so it runs on the event's own thread and only sets the event; sendError is not
      // used.
      m_CmdSent.Set();
    }

    private void ClearGnssInfo()
    {
      // Position fields show the offline text and the rest are emptied; local coordinates and
      // residuals are not touched.
      string offline = NMEAHelper.IS_OFFLINE;
      UtcTime = GpsQuality = SatCount = DgpsAge = Pdop = AccuracyPos = AccuracyAlt = string.Empty;
      Latitude = Longitude = Altitude = AltEllipsoid = offline;
      Heading = Speed = SatsInView = string.Empty;
    }

    //- bound values ------------------------------------------------------------------------------

    public bool IsAdvertsVisible
    {
      get { return GetStatusProperty("IsAdvertsVisible"); }
      private set { SetValueProperty("IsAdvertsVisible", value); }
    }

    /// <summary>
    /// Each value is read from and written to the property bag under the name registered in the
    /// constructor.
    /// </summary>
    public string UtcTime { get { return GetStringProperty("UtcTime"); } private set { SetValueProperty("UtcTime", value); } }
    public string GpsQuality { get { return GetStringProperty("GpsQuality"); } private set { SetValueProperty("GpsQuality", value); } }
    public string SatCount { get { return GetStringProperty("SatCount"); } private set { SetValueProperty("SatCount", value); } }
    public string SatsInView { get { return GetStringProperty("SatsInView"); } private set { SetValueProperty("SatsInView", value); } }
    public string DgpsAge { get { return GetStringProperty("DgpsAge"); } private set { SetValueProperty("DgpsAge", value); } }
    public string Pdop { get { return GetStringProperty("Pdop"); } private set { SetValueProperty("Pdop", value); } }
    public string AccuracyPos { get { return GetStringProperty("AccuracyPos"); } private set { SetValueProperty("AccuracyPos", value); } }
    public string AccuracyAlt { get { return GetStringProperty("AccuracyAlt"); } private set { SetValueProperty("AccuracyAlt", value); } }
    public string Latitude { get { return GetStringProperty("Latitude"); } private set { SetValueProperty("Latitude", value); } }
    public string Longitude { get { return GetStringProperty("Longitude"); } private set { SetValueProperty("Longitude", value); } }
    public string Altitude { get { return GetStringProperty("Altitude"); } private set { SetValueProperty("Altitude", value); } }
    public string AltEllipsoid { get { return GetStringProperty("AltEllipsoid"); } private set { SetValueProperty("AltEllipsoid", value); } }
    public string Heading { get { return GetStringProperty("Heading"); } private set { SetValueProperty("Heading", value); } }
    public string Speed { get { return GetStringProperty("Speed"); } private set { SetValueProperty("Speed", value); } }
    public string LocalSystem { get { return GetStringProperty("LocalSystem"); } private set { SetValueProperty("LocalSystem", value); } }
    public string LocalNorthing { get { return GetStringProperty("LocalNorthing"); } private set { SetValueProperty("LocalNorthing", value); } }
    public string LocalEasting { get { return GetStringProperty("LocalEasting"); } private set { SetValueProperty("LocalEasting", value); } }
    public string LocalHeight { get { return GetStringProperty("LocalHeight"); } private set { SetValueProperty("LocalHeight", value); } }
    public string Residuals { get { return GetStringProperty("Residuals"); } private set { SetValueProperty("Residuals", value); } }
    public string InputInfo { get { return GetStringProperty("InputInfo"); } private set { SetValueProperty("InputInfo", value); } }
    public string NtripInfo { get { return GetStringProperty("NtripInfo"); } private set { SetValueProperty("NtripInfo", value); } }

    //- texts -------------------------------------------------------------------------------------

    private string GetFooterText(string node) => Localizer.GetTerminalText(SubGroup.Footer, node);
    /// <summary>
    /// Each read asks the Localizer again and nothing is cached, so the texts follow a language
    /// change once their change is raised.
    /// </summary>
    private string GetGnssText(string node) => Localizer.GetTerminalText(SubGroup.GnssStatus, node);
    private string GetLocationText(string node) => Localizer.GetTerminalText(SubGroup.LocationInfo, node);

    public string LOC_GNSS_TITLE => GetGnssText("Title");
    public string LOC_GNSS_TIME => GetGnssText("Time");
    public string LOC_GNSS_QUALITY => GetGnssText("Quality");
    public string LOC_GNSS_SATS => GetGnssText("Satellites");
    public string LOC_GNSS_DGPS_AGE => GetGnssText("DgpsAge");
    public string LOC_GNSS_PDOP => GetGnssText("Pdop");
    public string LOC_GNSS_ACC_POS => GetGnssText("AccuracyPos");
    public string LOC_GNSS_ACC_ALT => GetGnssText("AccuracyAlt");

    public string LOC_LOC_TITLE => GetLocationText("Title");
    public string LOC_LOC_LATITUDE => GetLocationText("Latitude");
    public string LOC_LOC_LONGITUDE => GetLocationText("Longitude");
    public string LOC_LOC_ALTITUDE => GetLocationText("Altitude");
    public string LOC_LOC_ALT_ELLIPSOID => GetLocationText("AltEllipsoid");
    public string LOC_LOC_HEADING => GetLocationText("Heading");
    public string LOC_LOC_SPEED => GetLocationText("Speed");
    public string LOC_LOC_SYSTEM => GetLocationText("LocalSystem");
    public string LOC_LOC_NORTHING => GetLocationText("LocalNorthing");
    public string LOC_LOC_EASTING => GetLocationText("LocalEasting");
    public string LOC_LOC_HEIGHT => GetLocationText("LocalHeight");
    public string LOC_LOC_RESIDUALS => GetLocationText("Residuals");
    public string LOC_TRANS_OFF => GetLocationText("TransOff");

    public string LOC_INPUT => GetFooterText("Input");
    public string LOC_INPUT_OFFLINE => GetFooterText("Offline");
    public string LOC_DATA_MISSING => GetFooterText("DataMissing");
    public string LOC_NTRIP => GetFooterText("Ntrip");
    public string LOC_NTRIP_OFFLINE => GetFooterText("NtripOffline");
    public string LOC_NTRIP_CONNECTED => GetFooterText("NtripConnected");
    public string LOC_NTRIP_RTK => GetFooterText("NtripRtk");
    public string LOC_NTRIP_FAILED => GetFooterText("NtripFailed");
    /// <summary>
    /// Changes with IsLogging: the stop text while logging, the start text otherwise.
    /// </summary>
    public string LOC_LOG_BUTTON => GetFooterText(IsLogging ? "LogStop" : "LogStart");
    public string LOC_SEND => GetFooterText("Send");
    public string LOC_SEND_CMD_FILE => Localizer.GetTerminalText(SubGroup.SendCommandFile, "Title");
  }
}
