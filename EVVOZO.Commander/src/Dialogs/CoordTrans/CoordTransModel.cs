using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

using Microsoft.Win32;

using CoreNET;

using EVVOZO.Commander.Settings;
using static EVVOZO.Commander.Localizer;
using EVVOZO.Commander.Main;

/**
 * Namespace for EVVOZO Commander.
 */
namespace EVVOZO.Commander.Dialogs.CoordTrans
{
  public class OnlineTransInfo
  {
    public string Title { get; set; }

    public string Info { get; set; }

    /// <summary>
    /// Equality uses Title only; an instance with a null Title equals nothing, not even itself.
    /// </summary>
    public override Boolean Equals(Object rhs)
    {
      OnlineTransInfo compare = rhs as OnlineTransInfo;

      return (compare != null && Title != null && compare.Title == Title);
    }

    /// <summary>
    /// Consistent with Equals: a null Title falls back to the reference hash.
    /// </summary>
    public override int GetHashCode()
    {
      return Title != null ? Title.GetHashCode() : base.GetHashCode();
    }
  }

  /**
   * Implementation of the ViewModel for the Coordinate Transform Dialog.
   */
  public class CoordTransModel : BaseModel
  {
    private List<RefSysData> m_AllSystems;

    /**
     * Constructor.
     */
    public CoordTransModel()
    {
      Localizer = MainApp.AppModel.Localizer;

      // The reference data must be loaded before AddProperties, which reads CountryList to pick
      // the initial country.
      LoadRefSystems();
      // RefSystemList must exist before AddProperties, because setting SelectedCountry refills it
      // through FilterRefSystems.
      RefSystemList = new ObservableCollection<RefSysData>();

      AddProperties();
      AddCommands();
    }

    /**
     * Close handler.
     */
    public override void Close()
    {
    }

    /**
     * Add properties.
     */
    private void AddProperties()
    {
      AppSettings settings = MainApp.AppModel.Settings;

      // All the non-cmd stuff as properties (no need to be persistent)
      AddValueProperty("SelRefSystemIndex", -1);
      AddValueProperty("SelectedCountry", string.Empty);
      AddValueProperty("ActiveSystemName", string.Empty);

      AddValueProperty("UseLocalTransform", settings.UseTransformLocal);
      AddValueProperty("CanUseLocalTrans", false);
      AddValueProperty("OnlineTransInx", -1);

      AddValueProperty("UseLocalOffset", settings.UseTransformOffset);
      // Settings hold these values as integers in thousandths; 1234 is shown as "1.234".
      AddValueProperty("LocalOffsetX", NumFormat.FormatDouble(settings.TransformOffsetNorthing / 1000.0, 3));
      AddValueProperty("LocalOffsetY", NumFormat.FormatDouble(settings.TransformOffsetEasting / 1000.0, 3));
      AddValueProperty("LocalOffsetZ", NumFormat.FormatDouble(settings.TransformOffsetHeight / 1000.0, 3));

      AddValueProperty("AntennaHeight", NumFormat.FormatDouble(settings.TransformAntennaHeight / 1000.0, 3));

      AddValueProperty("CanUseGeoid", false);
      AddValueProperty("UseGeoidFile", settings.UseGeoidFile);
      AddValueProperty("GeoidFilePath", settings.GeoidFilePath);

      // The order of this list fixes the meaning of OnlineTransInx: 0 is off, then 1 to 4 are the
      // online modes. The switches here and in SaveSettings use the same order. The list must be
      // filled before OnlineTransInx is set, because its setter indexes this list.
      OnlineTransList = new List<OnlineTransInfo>(5)
      {
        new OnlineTransInfo() { Title = LOC_ONLINE_OFF_TITLE, Info = LOC_ONLINE_OFF_INFO },
        new OnlineTransInfo() { Title = LOC_ONLINE_SYS_TITLE, Info = LOC_ONLINE_SYS_INFO },
        new OnlineTransInfo() { Title = LOC_ONLINE_XYZ_TITLE, Info = LOC_ONLINE_XYZ_INFO },
        new OnlineTransInfo() { Title = LOC_ONLINE_XY_TITLE, Info = LOC_ONLINE_XY_INFO },
        new OnlineTransInfo() { Title = LOC_ONLINE_Z_TITLE, Info = LOC_ONLINE_Z_INFO }
      };

      // Lookup settings in lists
      switch (settings.TransformOnlineMode)
      {
        case RTCMFixModes.System:
          OnlineTransInx = 1;
          break;
        case RTCMFixModes.XYZ:
          OnlineTransInx = 2;
          break;
        case RTCMFixModes.XY:
          OnlineTransInx = 3;
          break;
        case RTCMFixModes.Z:
          OnlineTransInx = 4;
          break;
        default:
          // Any other saved mode, including Off, shows as the off entry.
          OnlineTransInx = 0;
          break;
      }

      // A saved country that is no longer listed falls through to the first country, not to the
      // German defaults. An empty country list leaves the country empty.
      string settingCountry = settings.TransformLocalCountry;

      if (settingCountry.Length > 0)
      {
        if (CountryList.Contains(settingCountry))
        {
          SelectedCountry = settingCountry;
        }
      }
      else if (CountryList.Contains("Deutschland"))
      {
        SelectedCountry = "Deutschland";
      }
      else if (CountryList.Contains("Germany"))
      {
        SelectedCountry = "Germany";
      }

      if (0 == SelectedCountry.Length && CountryList.Count > 0)
      {
        SelectedCountry = CountryList[0];
      }

      string settingSystem = settings.TransformLocalSystem;

      // This lookup runs after the country is set, because that filter already picked index 0. A
      // saved name overrides that pick only if it matches exactly, case included. Otherwise the
      // first system stays selected.
      if (settingSystem.Length > 0)
      {
        int count = RefSystemList.Count;

        for (int inx = 0; inx != count; inx++)
        {
          if (RefSystemList[inx].Name.Equals(settingSystem))
          {
            SelRefSystemIndex = inx;
            break;
          }
        }
      }

      // Selecting the country and system above overwrote ActiveSystemName, so this runs again.
      // With local transform off, it restores the online label and drops the selection.
      UpdateCanUseLocal();
    }

    /**
     * Add commands.
     */
    private void AddCommands()
    {
      OnCancel = new RelayCmd(DoOnCancel);
      OnOK = new RelayCmd(DoOnOK);

      OnFetchEPSG = new RelayCmd(DoFetchEPSG);
      OnPickGeoidFile = new RelayCmd(DoPickGeoidFile);
    }

    /**
      * Load all the reference system definitions.
      */
    private void LoadRefSystems()
    {
      RefSystemsMgr refSystemsMgr = new RefSystemsMgr();

      // Add-on systems are loaded into the same manager after the built-in ones.
      refSystemsMgr.LoadSystems(MainApp.RefSystemsPath);
      refSystemsMgr.LoadAddOnSystems(MainApp.EPSGSystemsPath);

      m_AllSystems = refSystemsMgr.SystemNames;
      CountryList = refSystemsMgr.CountryNames;

      // CountryList is a plain property, so bindings need this explicit notification, including
      // when reloading after a download.
      FireChangedEvent("CountryList");

      refSystemsMgr.ClearSystems();
    }

    /**
     * Cancel handler.
     */
    public RelayCmd OnCancel { get; private set; }

    /**
     * Command executed when Cancel button is clicked.
     */
    private void DoOnCancel(object arg)
    {
      if (arg is Window dlg)
      {
        dlg.DialogResult = false;
        dlg.Close();
      }
    }

    /**
     * OK handler.
     */
    public RelayCmd OnOK { get; private set; }

    /**
     * Command executed when Ok button is clicked.
     */
    private void DoOnOK(object arg)
    {
      // Enter leaves the focus in a text box, so its typed text is pushed into the model first.
      // The boxes update on leaving rather than as typed, since their setters reformat the text.
      if (arg is Window wnd)
        foreach (var binding in System.Windows.Data.BindingOperations.GetSourceUpdatingBindings(wnd))
          binding.UpdateSource();
      SaveSettings();

      // Settings are saved before this check. They therefore persist even when the dialog stays
      // open because local transform is on with no system name.
      if (arg is Window dlg && (!UseLocalTransform || ActiveSystemName.Length > 0))
      {
        dlg.DialogResult = true;
        dlg.Close();
      }
    }

    /**
     * Pick geoid file handler.
     */
    public RelayCmd OnPickGeoidFile { get; private set; }

    /**
     * Command executed when Pick Geoid File hot link is clicked.
     */
    private void DoPickGeoidFile(object arg)
    {
      OpenFileDialog fileDlg = new OpenFileDialog()
      {
        Filter = Properties.Resources.FILTER_GEOID
      };

      try
      {
        // An empty or malformed path throws here, and the dialog then opens at its default folder.
        // A root path returns null and is skipped.
        var geoidFolder = System.IO.Path.GetDirectoryName(GeoidFilePath);

        if (geoidFolder != null)
        {
          fileDlg.InitialDirectory = geoidFolder;
        }
      }
      catch (Exception)
      {
      }

      bool? fileResult = fileDlg.ShowDialog();

      if (fileResult.HasValue && fileResult.Value)
      {
        // The picked path is kept even if the import below fails. Only a .gsf file is imported,
        // and a successful import replaces the path with the result path.
        GeoidFilePath = fileDlg.FileName;

        if (string.Compare(System.IO.Path.GetExtension(fileDlg.FileName), ".gsf", StringComparison.InvariantCultureIgnoreCase) == 0)
        {
          ImportGeoidFile(fileDlg.FileName, GeoidFileTypes.GSF_GEOID_FILE);
        }
      }
    }

    /**
     * Attempt to read the specified geoid file into the receiver.
     */
    private void ImportGeoidFile(string geoidFile, GeoidFileTypes fileType)
    {
      MainViewModel model = MainApp.AppModel.MainViewModel;

      Mouse.OverrideCursor = Cursors.Wait;

      string resultFile;
      uint rc = model.IpcNMEAServer.ImportGeoidHeightsFile(geoidFile, fileType, out resultFile);

      Mouse.OverrideCursor = null;

      // Any nonzero return code is a failure. The wait cursor is already restored before the
      // message box appears.
      if (rc != 0)
      {
        MessageBox.Show(model.LOC_ERRMSG_LOAD_GEOIDFILE + "\n" + ErrorMsg.GetErrorText(rc, geoidFile), Properties.Resources.APP_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
      }
      else
      {
        GeoidFilePath = resultFile;
      }
    }

    /**
     * Data for Fetch EPSG Systems button.
     */
    public RelayCmd OnFetchEPSG { get; private set; }

    /**
     * Command executed when Fetch EPSG Systems button is clicked.
     */
    private void DoFetchEPSG(object parameter)
    {
      EPSGDownloadModel epsgModel = new EPSGDownloadModel();

      EPSGDownloadDlg epsgDlg = new EPSGDownloadDlg()
      {
        Owner = MainApp.Current.MainWindow,
        DataContext = epsgModel
      };

      bool? result = epsgDlg.ShowDialog();

      if (result.HasValue && result.Value)
      {
        LoadRefSystems();

        // After a successful download the systems are reloaded and the EPSG country is selected,
        // if present, so the new systems are listed.
        if (CountryList.Contains("EPSG"))
        {
          SelectedCountry = "EPSG";
        }
      }
    }

    /**
     * Save the settings.
     */
    private void SaveSettings()
    {
      AppSettings settings = MainApp.AppModel.Settings;

      // This mapping must mirror the switch in AddProperties and the order of OnlineTransList. Any
      // index outside 1 to 4 saves Off.
      switch (OnlineTransInx)
      {
        case 1:
          settings.TransformOnlineMode = RTCMFixModes.System;
          break;
        case 2:
          settings.TransformOnlineMode = RTCMFixModes.XYZ;
          break;
        case 3:
          settings.TransformOnlineMode = RTCMFixModes.XY;
          break;
        case 4:
          settings.TransformOnlineMode = RTCMFixModes.Z;
          break;
        default:
          settings.TransformOnlineMode = RTCMFixModes.Off;
          break;
      }

      settings.UseTransformLocal = UseLocalTransform;
      // The system name is kept only while local transform is on; the country is saved either way.
      settings.TransformLocalSystem = UseLocalTransform ? ActiveSystemName : string.Empty;
      settings.TransformLocalCountry = SelectedCountry;

      settings.UseGeoidFile = UseGeoidFile;
      settings.GeoidFilePath = GeoidFilePath;

      settings.UseTransformOffset = UseLocalOffset;
      // The text is scaled back to thousandths and rounded to the nearest, so a value with three
      // decimals reads back unchanged. For example, "1.2346" gives 1235 and "-0.0007" gives -1. A
      // result beyond the int range converts to an unspecified value.
      settings.TransformOffsetNorthing = (int)Math.Round(1000.0 * NumFormat.ParseDouble(LocalOffsetX));
      settings.TransformOffsetEasting = (int)Math.Round(1000.0 * NumFormat.ParseDouble(LocalOffsetY));
      settings.TransformOffsetHeight = (int)Math.Round(1000.0 * NumFormat.ParseDouble(LocalOffsetZ));

      settings.TransformAntennaHeight = (int)Math.Round(1000.0 * NumFormat.ParseDouble(AntennaHeight));

      MainApp.AppModel.SaveSettings();
    }

    /**
     * Update which items on the system is eligible.
     */
    private void UpdateCanUseLocal()
    {
      int inx = OnlineTransInx;

      // Local transform is allowed only with online mode 0 or 4; modes 1 to 3 force it off. inx
      // must be a valid OnlineTransList index for the label below.
      CanUseLocalTrans = (inx < 1 || inx > 3);

      if (!CanUseLocalTrans)
      {
        UseLocalTransform = false;
      }

      if (!UseLocalTransform)
      {
        ActiveSystemName = string.Format("{0}: {1}", LOC_ONLINE_TRANS, OnlineTransList[inx].Title);
        // UpdateSystemName ignores -1, so the online label stays as the active name.
        SelRefSystemIndex = -1;
      }

      // A geoid is offered for modes 1 and 3, or with mode 0 plus local transform. When this is
      // false, the CanUseGeoid setter unchecks UseGeoidFile, which also discards a saved choice at
      // startup.
      CanUseGeoid = (1 == inx || 3 == inx || (0 == inx && UseLocalTransform));
    }

    /**
     * Update the name of the active reference system.
     */
    private void UpdateSystemName(int index)
    {
      // An out-of-range index, including -1, leaves ActiveSystemName unchanged.
      if (index >= 0 && index < RefSystemList.Count)
      {
        ActiveSystemName = RefSystemList[index].Name;
      }
    }

    /**
     * Update for the local transform check box.
     */
    private void UpdateLocalTransform()
    {
      UpdateCanUseLocal();

      // Turning local transform on selects the first listed system, so ActiveSystemName names it.
      // Turning it off keeps the online label set by UpdateCanUseLocal.
      if (UseLocalTransform && RefSystemList.Count > 0)
      {
        SelRefSystemIndex = 0;
      }
    }

    /**
     * Update the list of reference systems currently shown for the selected based on the selected country.
     */
    private void FilterRefSystems(string country)
    {
      RefSystemList.Clear();
      SelRefSystemIndex = -1;

      // A blank country leaves the list empty. Countries must match exactly, case included, and
      // the first match becomes selected.
      if (!string.IsNullOrWhiteSpace(country))
      {
        foreach (var sysRow in m_AllSystems)
        {
          if (sysRow.Country.Equals(country))
          {
            RefSystemList.Add(sysRow);
          }
        }

        if (RefSystemList.Count > 0)
        {
          SelRefSystemIndex = 0;
        }
      }
    }

    /**
     * List of names of the online transform options.
     */
    public List<OnlineTransInfo> OnlineTransList { get; private set; }

    /**
     * Selected index in the online trans options list.
     */
    public int OnlineTransInx
    {
      get { return GetIntegerProperty("OnlineTransInx", -1); }

      set
      {
        SetValueProperty("OnlineTransInx", value);
        // Every mode change re-evaluates whether local transform and the geoid are allowed, and
        // may clear both.
        UpdateCanUseLocal();
      }
    }

    /**
     * List of the currently available reference systems.
     */
    public ObservableCollection<RefSysData> RefSystemList { get; private set; }

    /**
     * List of the available countries.
     */
    public List<string> CountryList { get; private set; }

    /**
     * Selected country.
     */
    public string SelectedCountry
    {
      get { return GetStringProperty("SelectedCountry", string.Empty); }

      set
      {
        // The value is stored before refiltering, so the list follows the stored country.
        SetValueProperty("SelectedCountry", value);
        FilterRefSystems(value);
      }
    }

    /**
     * Name of the current active system, either local defined or online based.
     */
    public string ActiveSystemName
    {
      get { return GetStringProperty("ActiveSystemName", string.Empty); }
      set { SetValueProperty("ActiveSystemName", value); }
    }

    /**
     * Currently selected index in the reference systems list for the local transform.
     */
    public int SelRefSystemIndex
    {
      get { return GetIntegerProperty("SelRefSystemIndex", -1); }

      set
      {
        SetValueProperty("SelRefSystemIndex", value);
        UpdateSystemName(value);
      }
    }

    #region For Local Transform

    /**
     * Use local transform.
     */
    public bool UseLocalTransform
    {
      get { return GetStatusProperty("UseLocalTransform", false); }
      // UpdateLocalTransform runs only when SetValueProperty returns true. UpdateCanUseLocal
      // setting this to false re-enters UpdateLocalTransform.
      set { if (SetValueProperty("UseLocalTransform", value)) { UpdateLocalTransform(); } }
    }

    /**
     * True if the selected online transform mode allows a local transform.
     */
    public bool CanUseLocalTrans
    {
      get { return GetStatusProperty("CanUseLocalTrans", false); }
      set { SetValueProperty("CanUseLocalTrans", value); }
    }

    /**
     * Use Local Offsets.
     */
    public bool UseLocalOffset
    {
      get { return GetStatusProperty("UseLocalOffset", false); }
      set { SetValueProperty("UseLocalOffset", value); }
    }

    /**
     * Local offset for X.
     */
    public string LocalOffsetX
    {
      get { return GetStringProperty("LocalOffsetX", string.Empty); }
      set { SetValueProperty("LocalOffsetX", NumFormat.FormatDoubleText(value, 3)); }
    }

    /**
     * Local offset for Y.
     */
    public string LocalOffsetY
    {
      get { return GetStringProperty("LocalOffsetY", string.Empty); }
      set { SetValueProperty("LocalOffsetY", NumFormat.FormatDoubleText(value, 3)); }
    }

    /**
     * Local offset for Z.
     */
    public string LocalOffsetZ
    {
      get { return GetStringProperty("LocalOffsetZ", string.Empty); }
      set { SetValueProperty("LocalOffsetZ", NumFormat.FormatDoubleText(value, 3)); }
    }

    /**
     * GNSS antenna height.
     */
    public string AntennaHeight
    {
      get { return GetStringProperty("AntennaHeight", string.Empty); }
      set { SetValueProperty("AntennaHeight", NumFormat.FormatDoubleText(value, 3)); }
    }

    /**
     * Called to see if geoid file usage allowed.
     */
    public bool CanUseGeoid
    {
      get { return GetStatusProperty("CanUseGeoid", false); }
      // Withdrawing permission also unchecks the geoid option, so a disallowed choice is not kept.
      set { SetValueProperty("CanUseGeoid", value); if (!value) { UseGeoidFile = false; } }
    }

    /**
     * Set true to use geoid file to adjust altitudes from gNSS sensor Height-Above-Ellipsoid (HAE) to GM Altitudes (MSL).
     */
    public bool UseGeoidFile
    {
      get { return GetStatusProperty("UseGeoidFile", false); }
      set { SetValueProperty("UseGeoidFile", value); }
    }

    /**
     * Geoid file path.
     */
    public string GeoidFilePath
    {
      get { return GetStringProperty("GeoidFilePath", string.Empty); }
      set { SetValueProperty("GeoidFilePath", value); }
    }

    #endregion

    #region For Localized Strings in XAML

    /**
     * Fetch localized transform string for specified node.
     */
    private string GetTransformText(string node)
    {
      return Localizer.GetDialogText(SubGroup.CoordTransform, node);
    }

    /**
     * Fetch localized button string for specified node.
     */
    private string GetButtonText(string node)
    {
      return Localizer.GetAppText(SubGroup.Global, node);
    }

    public string LOC_DLG_TITLE { get { return GetTransformText("Title"); } }

    public string LOC_ONLINE_TRANS { get { return GetTransformText("OnlineTransTitle"); } }

    public string LOC_ONLINE_OFF_TITLE { get { return GetTransformText("OnlineTransValuesOffTitle"); } }
    public string LOC_ONLINE_OFF_INFO { get { return GetTransformText("OnlineTransValuesOffInfo"); } }

    public string LOC_ONLINE_SYS_TITLE { get { return GetTransformText("OnlineTransValuesRefSysOnlyTitle"); } }
    public string LOC_ONLINE_SYS_INFO { get { return GetTransformText("OnlineTransValuesRefSysOnlyInfo"); } }

    public string LOC_ONLINE_XYZ_TITLE { get { return GetTransformText("OnlineTransValuesXYZTitle"); } }
    public string LOC_ONLINE_XYZ_INFO { get { return GetTransformText("OnlineTransValuesXYZInfo"); } }

    public string LOC_ONLINE_XY_TITLE { get { return GetTransformText("OnlineTransValuesXYTitle"); } }
    public string LOC_ONLINE_XY_INFO { get { return GetTransformText("OnlineTransValuesXYInfo"); } }

    public string LOC_ONLINE_Z_TITLE { get { return GetTransformText("OnlineTransValuesZTitle"); } }
    public string LOC_ONLINE_Z_INFO { get { return GetTransformText("OnlineTransValuesZInfo"); } }

    public string LOC_GEOID_TRANS_TITLE { get { return GetTransformText("GeoidTransTitle"); } }
    public string LOC_GEOID_TRANS_USE { get { return GetTransformText("GeoidTransUse"); } }

    public string LOC_LOCAL_TRANS { get { return GetTransformText("LocalTransTitle"); } }
    public string LOC_USE_LOCAL_TRANS { get { return GetTransformText("LocalTransUse"); } }
    public string LOC_EPSG_DOWNLOAD { get { return GetTransformText("LocalTransEpsgDownload"); } }
    public string LOC_COL_NAME { get { return GetTransformText("ColumnsName"); } }
    public string LOC_COL_DATUM { get { return GetTransformText("ColumnsDatum"); } }
    public string LOC_COL_PROJ { get { return GetTransformText("ColumnsProjection"); } }

    public string LOC_GRP_OFFSET { get { return GetTransformText("LocalOffsetTitle"); } }
    public string LOC_OFFSET_USE { get { return GetTransformText("LocalOffsetUse"); } }
    public string LOC_OFFSET_DELTAX { get { return GetTransformText("LocalOffsetDeltaX"); } }
    public string LOC_OFFSET_DELTAY { get { return GetTransformText("LocalOffsetDeltaY"); } }
    public string LOC_OFFSET_DELTAZ { get { return GetTransformText("LocalOffsetDeltaZ"); } }

    public string LOC_GRP_ANTENNA { get { return GetTransformText("AntennaTitle"); } }
    public string LOC_ANTENNA_HEIGHT { get { return GetTransformText("AntennaHeight"); } }

    public string LOC_BTN_OK { get { return GetButtonText("ButtonsOK"); } }
    public string LOC_BTN_CANCEL { get { return GetButtonText("ButtonsCancel"); } }

    #endregion
  }
}
