using CoreNET;
using EVVOZO.Commander.Dialogs.About;
using EVVOZO.Commander.Dialogs.BoardConfig;
using EVVOZO.Commander.Dialogs.CoordTrans;
using EVVOZO.Commander.Helper;
using EVVOZO.Commander.Settings;
using EVVOZO.Commander.Terminal;
using System;
using System.Windows;
using System.Windows.Controls;


namespace EVVOZO.Commander.Main
{
  /// <summary>
  /// Main window view model
  /// </summary>
  public class MainViewModel : BaseModel
  {
    //- constructor -------------------------------------------------------------------------------

    public MainViewModel()
    {
      TraceLog.LogDebug("ctor");

      // The client connects to the server hosted in this process, so the server must be listening
      // before StartClient runs. Both must use the same port, 3910.
      IpcNMEAServer = new IpcNMEAServer();
      IpcNMEAServer.StartServer(3910);
      IpcNMEAServer.DetectBoardOnConnect(MainApp.BoardsConfigPath);

      IpcNMEAClient = new IpcNMEAClient();
      IpcNMEAClient.StartClient("localhost", 3910);

      AddProperties();
      AddCommands();
    }

    /// <summary>
    /// Must run after construction and before any LOC_ property is read. UpdateTransformationMode
    /// may show a localized error and calls TerminalModel.RefreshTransInfo, so Localizer and
    /// TerminalModel are set first.
    /// </summary>
    internal void Initialize(Localizer appLocalizer)
    {
      this.Localizer = appLocalizer;
      this.TerminalModel = new TerminalModel(MainApp.AppModel);

      UpdateTransformationMode();
    }


    /// <summary>
    /// Callback app exit 
    /// </summary>
    public override void Close()
    {
      TraceLog.LogDebug("close model");

      // The terminal model goes first, then the client is stopped before the server it is
      // connected to.
      TerminalModel.Close();

      IpcNMEAClient.StopClient();
      IpcNMEAServer.StopServer();
    }

    /// <summary>
    /// Callback after main view loaded"
    /// </summary>
    public void OnViewLoaded()
    {
      MainApp.AppModel.OnMainViewLoaded();

      IpcNMEAServer.FormatRawData(true);

      // UInt32.MaxValue sets every bit of the mask for these groups, while STATUS below
      // gets the single-bit mask SUB_STATUS_RTCM_REFSYS (RTCM reference system) once more.
      IpcNMEAClient.SetNotificiations(EIpcGroups.NMEA, UInt32.MaxValue);
      IpcNMEAClient.SetNotificiations(EIpcGroups.STATUS, UInt32.MaxValue);
      IpcNMEAClient.SetNotificiations(EIpcGroups.COMMAND, UInt32.MaxValue);
      
      IpcNMEAClient.SetNotificiations(EIpcGroups.RTCM, UInt32.MaxValue);
      IpcNMEAClient.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_RTCM_REFSYS);

    }


    /// <summary>
    /// Start values for bound properties: GNSS and NTRIP icons begin off with empty tooltips, and
    /// the main menu is shown.
    /// </summary>
    private void AddProperties()
    {
      AddValueProperty("AppTitle", Properties.Resources.APP_TITLE);
      AddValueProperty("SysRestoreImage", "/Images/img_win_max_14.png");
      AddValueProperty("SysGnssStatus", "/Images/img_gnss_status_off_14.png");
      AddValueProperty("SysNtripStatus", "/Images/img_ntrip_status_off_14.png");
      AddValueProperty("GnssStatusHint", "");
      AddValueProperty("NtripStatusHint", "");

      AddValueProperty("ShowMainMenu", true);
      AddValueProperty("IsPdfViewVisible", false);
    }

    private void AddCommands()
    {
      this.OnExitApp = new RelayCmd(DoExitApp);
      this.OnSysMinimize = new RelayCmd(DoSysMinimize);
      this.OnSysRestore = new RelayCmd(DoSysRestore);
      this.OnSysCompact = new RelayCmd(DoSysCompact);

      // file
      this.OnShowSettingsDlg = new RelayCmd(DoShowSettingsDlg);
      this.OnShowConnectDlg = new RelayCmd(DoShowConnectDlg);
      this.OnShowForwardDlg = new RelayCmd(DoShowForwardDlg);
      this.OnShowTransformDlg = new RelayCmd(DoShowTransformDlg);
      this.OnShowNtripDlg = new RelayCmd(DoShowNtripDlg);
      this.OnShowBoardCfgDlg = new RelayCmd(DoShowBoardCfgDlg);
      this.OnShowSkyViewDlg = new RelayCmd(DoShowSkyViewDlg);

      // view
      this.OnShowPdfView = new RelayCmd(DoShowPdfView);
      this.OnHidePdfView = new RelayCmd(DoHidePdfView);

      // help
      this.OnShowLicenceDlg = new RelayCmd(DoShowLicenceDlg);
      this.OnShowAboutDlg = new RelayCmd(DoShowAboutDlg);
      this.OnShowManual = new RelayCmd(DoShowManual);

      this.OnSwitchLanguage = new RelayCmd(DoSwitchLanguage);
    }

    /// <summary>
    /// Pushes the stored transformation settings to the NMEA server: reference system, GGA and RTCM
    /// modes, geoid file, offset and antenna height. It then refreshes the terminal's
    /// transformation info and runs again after the transform dialog is confirmed.
    /// </summary>
    private void UpdateTransformationMode()
    {
      AppSettings appSettings = MainApp.AppModel.Settings;

      // reference system
      String epsgFile = MainApp.EPSGSystemsPath;
      // SetLocalReferenceSystem is only tried on the EPSG file when that file exists. Otherwise,
      // or when it rejects the system, RefSystemsPath is tried. If both fail while the local
      // transformation is on, an error is shown; the remaining settings are still applied.
      bool ok = System.IO.File.Exists(epsgFile) && IpcNMEAServer.SetLocalReferenceSystem(epsgFile, appSettings.TransformLocalSystem);
      if (!ok)
      {
        // fall back compatibility to previous used file
        ok = IpcNMEAServer.SetLocalReferenceSystem(MainApp.RefSystemsPath, appSettings.TransformLocalSystem);
      }
      if (!ok && appSettings.UseTransformLocal)
      {
        // Replace rather than String.Format, so a missing placeholder or stray braces in the
        // localized text cannot throw.
        MessageBox.Show(LOC_ERRMSG_INVALID_REFSYSTEM.Replace("{0}", appSettings.TransformLocalSystem),
                        Properties.Resources.APP_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
      }

      // gga mode
      GGATransformModes ggaMode = GGATransformModes.None;
      RTCMFixModes rtcmMode = appSettings.TransformOnlineMode;
      bool useGeoidFile = appSettings.UseGeoidFile;

      // Each RTCM mode picks the GGA output mode and may veto the geoid file. The switch only ever
      // turns useGeoidFile off, never on.
      switch (rtcmMode)
      {
        // The geoid file is never used in this mode, whatever the setting.
        case RTCMFixModes.System:
          // output ntrip only
          ggaMode = GGATransformModes.RtcmSys;
          useGeoidFile = false;
          break;

        // Keeps the user's geoid file setting.
        case RTCMFixModes.XYZ:
          // output ntrip only
          ggaMode = GGATransformModes.RtcmFix;
          break;

        // Local degree output only when local transformation is enabled; the geoid file is forced
        // off.
        case RTCMFixModes.XY:
          // output transform local & ntrip
          ggaMode = appSettings.UseTransformLocal ? GGATransformModes.UserFix : GGATransformModes.RtcmFix;
          useGeoidFile = false;
          break;

        // Keeps the user's geoid file setting.
        case RTCMFixModes.Z:
          ggaMode = GGATransformModes.RtcmFix;
          break;

        default:
          // Without a local transformation the geoid file is not used.
          if (appSettings.UseTransformLocal)
          {
            ggaMode = GGATransformModes.UserSys;
          }
          else
          {
            useGeoidFile = false;
          }
          break;
      }

      IpcNMEAServer.SetLocalTransformationMode(ggaMode, rtcmMode);

      if (useGeoidFile)
      {
        // A non-zero code is a load failure. It is reported through ErrorMsg, but the mode set
        // above stays in effect.
        UInt32 errCode = IpcNMEAServer.SetGeoidHeightsFile(appSettings.GeoidFilePath);
        if (errCode != 0)
        {
          MessageBox.Show(LOC_ERRMSG_LOAD_GEOIDFILE + "\n" + ErrorMsg.GetErrorText(errCode, appSettings.GeoidFilePath),
                          Properties.Resources.APP_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
        }
      }
      else
      {
        IpcNMEAServer.SetGeoidHeightsFile(null);
      }

      // Writes a veto from the switch back into the settings, so the geoid file stays off even
      // after the RTCM mode changes back. Only a change is written.
      if (useGeoidFile != appSettings.UseGeoidFile)
      {
        appSettings.UseGeoidFile = useGeoidFile;
      }

      // transform offset and antenna height
      IpcNMEAServer.LocalOffset = new Coord
      {
        Northing = (appSettings.UseTransformOffset) ? (appSettings.TransformOffsetNorthing / 1000.0) : 0.0,
        Easting = (appSettings.UseTransformOffset) ? (appSettings.TransformOffsetEasting / 1000.0) : 0.0,
        Height = (appSettings.UseTransformOffset) ? (appSettings.TransformOffsetHeight / 1000.0) : 0.0
      };
      // Like the offsets above, the antenna height is stored in thousandths and divided by 1000,
      // so 1500 becomes 1.5. Unlike them it is always applied, while UseTransformOffset off sets
      // all three offset parts to 0.
      IpcNMEAServer.AntennaHeight = appSettings.TransformAntennaHeight / 1000.0;

      // Runs last so the terminal shows the state just pushed to the server.
      TerminalModel.RefreshTransInfo();
    }


    public IpcNMEAServer  IpcNMEAServer { get; private set; }
    public IpcNMEAClient  IpcNMEAClient { get; private set; }
    public TerminalModel  TerminalModel { get; private set; }



    //- command handling --------------------------------------------------------------------------

    /// <summary>
    /// System menu, button minimize clicked 
    /// </summary>
    public   RelayCmd     OnSysMinimize { get; private set; }      
    private  void         DoSysMinimize(object arg)
    {
      MainApp.MainView.WindowState = WindowState.Minimized;
    }

    /// <summary>
    /// System menu, button restore clicked 
    /// </summary>
    public   RelayCmd     OnSysRestore { get; private set; }
    private  void         DoSysRestore(object arg)
    {
      bool isRestored = MainApp.MainView.RestoreWindow(false);
      // RestoreWindow's result picks the icon: the restore image when it reports restored,
      // otherwise the maximize image.
      SysRestoreImage = (isRestored ? "/Images/img_win_restore_14.png" : "/Images/img_win_max_14.png");
    }

    /// <summary>
    /// System menu, button compact clicked 
    /// </summary>
    public   RelayCmd     OnSysCompact { get; private set; }
    private  void         DoSysCompact(object arg)
    {
      MainApp.MainView.ShowTinySize();
    }


    /// <summary>
    /// File menu, exit clicked
    /// </summary>
    public RelayCmd OnExitApp { get; private set; }
    private void DoExitApp(object arg)
    {
      MainApp.Current.Shutdown();
    }

    /// <summary>
    /// Help menu, about clicked
    /// </summary>
    public RelayCmd OnShowAboutDlg { get; private set; }
    private void DoShowAboutDlg(object arg)
    {
      AboutDlg aboutDlg = new AboutDlg();
      aboutDlg.Owner = MainApp.Current.MainWindow;
      aboutDlg.DataContext = MainApp.AppModel;
      aboutDlg.ShowDialog();
    }

    /// <summary>
    /// Help menu, manual clicked
    /// </summary>
    public RelayCmd OnShowManual { get; private set; }
    private void DoShowManual(object arg)
    {
      // The active language id is lowercased for the manual file name, e.g. "DE" gives ..._de.pdf.
      string lang = Localizer.ActiveLangID.ToLower();
      System.Diagnostics.Process.Start("http://vendor.example/Support_de/10xx/EVVOZO_Commander_Windows_" + lang + ".pdf");
    }

    /// <summary>
    /// Help menu, licence info clicked
    /// </summary>
    public   RelayCmd     OnShowLicenceDlg { get; private set; }
    private  void         DoShowLicenceDlg(object arg)
    {
      MainApp.Current.ShowLicenceInfoDlg();
    }

    /// <summary>
    /// File menu, ntrip settings clicked 
    /// </summary>
    public RelayCmd OnShowNtripDlg { get; private set; }
    private void DoShowNtripDlg(object arg)
    {
      TerminalModel.ShowNtripDlg();
    }

    /// <summary>
    /// File menu, settings clicked 
    /// </summary>
    public RelayCmd OnShowSettingsDlg { get; private set; }
    private void DoShowSettingsDlg(object arg)
    {
      SettingsDlg dlg = new SettingsDlg();
      SettingsModel model = new SettingsModel();

      dlg.Owner = MainApp.Current.MainWindow;
      dlg.DataContext = model;

      dlg.ShowDialog();

      // Called whatever the dialog result, so the terminal re-reads settings even after cancel.
      TerminalModel.OnSettingsChanged();
    }

    /// <summary>
    /// File menu, board config clicked
    /// </summary>
    public RelayCmd OnShowBoardCfgDlg { get; private set; }
    private void DoShowBoardCfgDlg(object arg)
    {
      BoardsCfgModel model = new BoardsCfgModel();
      // When the boards model is not valid, no dialog appears.
      if( model.IsValid() )
      {
        BoardsCfgDlg dlg = new BoardsCfgDlg();

        dlg.Owner = MainApp.Current.MainWindow;
        dlg.DataContext = model;

        dlg.ShowDialog();
      }
    }


    /// <summary>
    /// File menu, show sky view wizard clicked
    /// </summary>
    public  RelayCmd      OnShowSkyViewDlg { get; private set; }
    private void          DoShowSkyViewDlg(object arg)
    {
      MainApp.MainView.ShowSkyViewDlg(true);
    }


    /// <summary>
    /// View menu, show pdf view clicked
    /// </summary>
    public  RelayCmd      OnShowPdfView { get; private set; }
    private void          DoShowPdfView(object arg)
    {
      IsPdfViewVisible = true;

      // "L" passes true, any other value (or none) false.
      MainApp.MainView.ShowPdfView("L".Equals(arg));
    }
    /// <summary>
    /// View menu, hide pdf view clicked
    /// </summary>
    public RelayCmd OnHidePdfView { get; private set; }
    private void DoHidePdfView(object arg)
    {
      IsPdfViewVisible = false;

      MainApp.MainView.HidePdfView();
    }

    /// <summary>
    /// Button for language changed clicked
    /// </summary>
    public RelayCmd OnSwitchLanguage { get; private set; }
    private void DoSwitchLanguage(object arg)
    {
      // A non-string parameter arrives as null.
      MainApp.AppModel.SwitchLanguage(arg as String);
    }


    /// <summary>
    /// File menu, transform dlg clicked
    /// </summary>
    public RelayCmd OnShowTransformDlg { get; private set; }
    private void DoShowTransformDlg(object arg)
    {
      CoordTransModel model = new CoordTransModel();

      CoordTransDlg dlg = new CoordTransDlg();
      dlg.Owner = MainApp.Current.MainWindow;
      dlg.DataContext = model;

      bool? result = dlg.ShowDialog();
      // Only a true result applies the transformation settings; cancel or close leaves the server
      // unchanged.
      if (result.HasValue && result.Value)
      {
        // settings changed, refresh view model
        UpdateTransformationMode();
      }
    }

    /// <summary>
    /// File menu, connect clicked 
    /// </summary>
    public   RelayCmd     OnShowConnectDlg { get; private set; }
    private  void         DoShowConnectDlg(object arg)
    {
      TerminalModel.OnInputConfig.Execute(null);
    }

    /// <summary>
    /// File menu, forward clicked 
    /// </summary>
    public RelayCmd OnShowForwardDlg { get; private set; }
    private void DoShowForwardDlg(object arg)
    {
      TerminalModel.OnOutputConfig.Execute(null);
    }

    //- public operations -------------------------------------------------------------------------

    /// <summary>
    /// Licence info may changed, refresh values in view model
    /// </summary>
    internal void RefreshLicenceInfo()
    {
      String title = Properties.Resources.APP_TITLE + " - ";

      // Pro takes precedence over demo; neither gives the basic title.
      if (Licence.IsProMode)
      {
        title += Properties.Resources.LIC_PRO;
      }
      else if (Licence.IsDemoMode)
      {
        title += MainApp.AppModel.GetDemoTitle();
      }
      else
      {
        title += Properties.Resources.LIC_BASIC;
      }
      AppTitle = title; // fire changed event

      TerminalModel.RefreshLicenceInfo();
    }

    /// <summary>
    /// Update status icon for gnss
    /// </summary>
    internal void UpdateGnssStatus(GGAString gga)
    {
      string image = "/Images/img_gnss_status_";
      // Without a GGA sentence there is no receiver data, so the off icon is used.
      if (gga == null)
      {
        image += "off_14.png";
      }
      else
      {
        switch (gga.GPSQuality)
        {
          case GPSQualities.GPSFix:       // speed positiion is valid
            image += "auto_14.png";
            break;
          case GPSQualities.DGPSFix:      // differential GPS position is valid
          case GPSQualities.WAASFix:      // WAAS position is valid
            image += "dgps_14.png";
            break;
          case GPSQualities.RTKFixed:     // RTK fixed, position is exact
            image += "fixed_14.png";
            break;
          // Any other quality value also shows the off icon.
          default:
            image += "off_14.png";
            break;
        }
      }

      string tip = Helper.NMEAHelper.GetGPSQuality(gga);
      // An invalid quality text is shown as offline in the tooltip.
      if (tip == NMEAHelper.INV_STRING)
      {
        tip = NMEAHelper.IS_OFFLINE;
      }

      SysGnssStatus = image;
      GnssStatusHint = tip;
    }

    /// <summary>
    /// Update status icon for ntrip server (caster)
    /// </summary>
    internal void UpdateNtripStatus(TerminalModel.NtripStatus ntripStatus, string statusText)
    {
      // Any status other than Connected or HasRTK shows the off icon; the tooltip text is taken as
      // given.
      string image = "/Images/img_ntrip_status_";
      switch (ntripStatus)
      {
        case TerminalModel.NtripStatus.Connected:
          image += "on_14.png";
          break;
        case TerminalModel.NtripStatus.HasRTK:
          image += "rtk_14.png";
          break;
        default:
          image += "off_14.png";
          break;
      }

      SysNtripStatus = image;
      NtripStatusHint = statusText;
    }



    //- properties from dlg view model ------------------------------------------------------------

    /// <summary>
    /// Pdf view status
    /// </summary>
    public bool IsPdfViewVisible
    {
      get { return GetStatusProperty("IsPdfViewVisible", false); }
      private set { SetValueProperty("IsPdfViewVisible", value); }
    }


    /// <summary>
    /// App title 
    /// </summary>
    public string AppTitle
    {
      get { return GetStringProperty("AppTitle", Properties.Resources.APP_TITLE); }
      private set { SetValueProperty("AppTitle", value); }
    }


    /// <summary>
    /// System menu, empty or image of restore button dependant of window state
    /// </summary>
    public string SysRestoreImage
    {
      get { return GetStringProperty("SysRestoreImage", ""); }
      private set { SetValueProperty("SysRestoreImage", value); }
    }

    /// <summary>
    /// Status bar, gnss status icon 
    /// </summary>
    public string SysGnssStatus
    {
      get { return GetStringProperty("SysGnssStatus", ""); }
      private set { SetValueProperty("SysGnssStatus", value); }
    }
    
    /// <summary>
    /// Tooltip for gnss status icon 
    /// </summary>
    public string GnssStatusHint
    {
      get { return GetStringProperty("GnssStatusHint", ""); }
      private set { SetValueProperty("GnssStatusHint", value); }
    }

    /// <summary>
    /// Status bar, ntrip status icon 
    /// </summary>
    public string SysNtripStatus
    {
      get { return GetStringProperty("SysNtripStatus", ""); }
      private set { SetValueProperty("SysNtripStatus", value); }
    }

    /// <summary>
    /// Tooltip for ntrip status icon 
    /// </summary>
    public string NtripStatusHint
    {
      get { return GetStringProperty("NtripStatusHint", ""); }
      private set { SetValueProperty("NtripStatusHint", value); }
    }

    /// <summary>
    /// Menu view pdf show/hide string 
    /// </summary>
    public string TogglePdfViewText
    {
      get { return GetStringProperty("TogglePdfViewText", String.Empty); }
      private set { SetValueProperty("TogglePdfViewText", value); }
    }


    /// <summary>
    /// Do we show main menu bar or not
    /// </summary>
    public bool ShowMainMenu
    {
      get { return GetStatusProperty("ShowMainMenu", false); }
      private set 
      { 
        // MainAppStyle is derived from this value, so its binding is notified too.
        SetValueProperty("ShowMainMenu", value);
        FireChangedEvent("MainAppStyle");
      }
    }

    /// <summary>
    /// For toggling ShowMaximizeButton we have to toggle the window style from standard to border only
    /// </summary>
    public string MainAppStyle
    {
      // The strings name WindowStyle values for binding: menu shown gives SingleBorderWindow,
      // hidden gives None.
      get { return (ShowMainMenu) ? "SingleBorderWindow" : "None"; }
    }


    //- language change handling ------------------------------------------------------------------

    /// <summary>
    /// Update info view model if language has changed
    /// </summary>
    public override void OnLanguageChanged()
    {
      base.OnLanguageChanged();

      this.TerminalModel.OnLanguageChanged();
    }


    //- menu localized bindings -------------------------------------------------------------------

    private String GetErrorText(String node)
    {
      return this.Localizer.GetErrorText(Localizer.SubGroup.Global, node);
    }
    private String GetMenuText(String node)
    {
      return this.Localizer.GetMainText(Localizer.SubGroup.Menu, node);
    }

    // file
    public String LOC_MENU_FILE { get { return GetMenuText("FileTitle"); } }
    public String LOC_MENU_FILE_SETTINGS { get { return GetMenuText("FileItemsSettings"); } }
    public String LOC_MENU_FILE_CONNECT { get { return GetMenuText("FileItemsConnect"); } }
    public String LOC_MENU_FILE_FORWARD { get { return GetMenuText("FileItemsForward"); } }
    public String LOC_MENU_FILE_NTRIP { get { return GetMenuText("FileItemsNtripRtcm"); } }
    public String LOC_MENU_FILE_TRANSFORM { get { return GetMenuText("FileItemsCoordTrans"); } }
    public String LOC_MENU_FILE_BOARDCFG { get { return GetMenuText("FileItemsBoardCfg"); } }
    public String LOC_MENU_FILE_SKYVIEW { get { return GetMenuText("FileItemsSkyView"); } }
    public String LOC_MENU_FILE_EXIT { get { return GetMenuText("FileItemsExit"); } }

    // view
    public String LOC_MENU_VIEW { get { return GetMenuText("ViewTitle"); } }
    public String LOC_MENU_SKY_VIEW { get { return GetMenuText("ViewItemsSkyView"); } }
    public String LOC_MENU_GOOGLE_MAPS { get { return GetMenuText("ViewItemsGoogleMaps"); } }
    public String LOC_MENU_VIEW_PDF { get { return GetMenuText("ViewItemsPDFTitle"); } }
    public String LOC_MENU_VIEW_PDF_LEFT { get { return GetMenuText("ViewItemsPDFItemsLeft"); } }
    public String LOC_MENU_VIEW_PDF_RIGHT { get { return GetMenuText("ViewItemsPDFItemsRight"); } }
    public String LOC_MENU_VIEW_PDF_HIDE { get { return GetMenuText("ViewItemsPDFItemsHide"); } }

    // help
    public String LOC_MENU_VIEW_HELP { get { return GetMenuText("HelpTitle"); } }
    public String LOC_MENU_VIEW_HELP_LICENCE { get { return GetMenuText("HelpItemsLicence"); } }
    public String LOC_MENU_VIEW_HELP_ABOUT { get { return GetMenuText("HelpItemsAbout"); } }
    public String LOC_MENU_VIEW_HELP_MANUAL { get { return GetMenuText("HelpItemsManual"); } }

    // help -> language
    public String LOC_MENU_VIEW_HELP_LANG { get { return GetMenuText("HelpItemsLanguageTitle"); } }
    public String LOC_MENU_VIEW_HELP_LANG_DE { get { return GetMenuText("HelpItemsLanguageItemsGerman"); } }
    public String LOC_MENU_VIEW_HELP_LANG_EN { get { return GetMenuText("HelpItemsLanguageItemsEnglish"); } }
    public String LOC_MENU_VIEW_HELP_LANG_IT { get { return GetMenuText("HelpItemsLanguageItemsItalian"); } }
    public String LOC_MENU_VIEW_HELP_LANG_FR { get { return GetMenuText("HelpItemsLanguageItemsFrench"); } }

    // global error bindings
    public String LOC_ERRMSG_INVALID_REFSYSTEM { get { return GetErrorText("InvalidRefSystem"); } }
    public String LOC_ERRMSG_LOAD_GEOIDFILE { get { return GetErrorText("LoadGeoidFile"); } }
  }
}
