using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using CoreNET;
using static EVVOZO.Commander.Localizer;
using EVVOZO.Commander.Properties;
using EVVOZO.Commander.Settings;
using EVVOZO.Commander.Sources.Main.View;
using EVVOZO.Commander.Dialogs.SkyView;

namespace EVVOZO.Commander.Main
{
  /// <summary>
  /// The application-wide model: it owns the localizer, settings, licence and main view model,
  /// keeps the serial port list, and maps user function keys to command texts. Initialize must run
  /// after construction.
  /// </summary>
  public class MainAppModel : BaseModel
  {
    //---------------------------------------------------------------------
    #region Member

      /// <summary>
      /// App Versions-Nr. (Major:1 Minor:2 Bld:2 - Beispiel '100201')
      /// (ACHTUNG: vor jeder neuen Version muss diese Zahl hochgesetzt werden !!)
      /// </summary>
    internal const uint APP_INT_VERSION = 300;

    /// <summary>
    /// A flat pair list: each even index holds a key text in the form GetUserCmd builds, and the
    /// next odd index holds the command text for it. It stays null until RegisterUserCmds runs.
    /// </summary>
    private List<string>  m_UserKeys;                                           // Listen mit den registrierten Tastaturbefehlen

    #endregion       //Member

    //---------------------------------------------------------------------
    #region Life cycle

    /// <summary>
    /// normaler Konstruktor
    /// </summary>
    public MainAppModel ( )
    {
      Localizer          = new Localizer ( );
      Settings           = new AppSettings ( );
      Licence            = new Licence ( );
      MainViewModel = new MainViewModel ( );
      // An empty list, so PortList is not null while the background scan below is still running.
      PortList           = new List <PortInfo> ( );

      // The port scan, including the WMI query, runs on a thread-pool thread so construction does
      // not wait for it.
      System.Threading.ThreadPool.QueueUserWorkItem ( (e) => { ReadPortList ( ); } );

      // reactive properties
      AddValueProperty ( "AdminMode", false );
      // Stays empty until Initialize reads the assembly version.
      AddValueProperty ( "AppVersion", string.Empty );
      AddValueProperty ( "AppCopyright", Resources.COPYRIGHT_LONG );
      AddValueProperty ( "AppCopyShort", Resources.COPYRIGHT_SHORT );
      AddValueProperty ( "AppDesignBy", Resources.DEVELOPMENT_BY );

      // handler registrieren
      Licence.OnLicenceChanged += OnLicenceChanged;
    }
     
    //---------------------------------------------------------------------
    /// <summary>
    /// liest Initial die Einstellungen, die MainView-Instanz und
    /// weitere Member
    /// </summary>
    /// <param name="appSettingsPath"></param>
    public void Initialize ( string appSettingsPath )
    {
      TraceLog.LogDebug ( "settings=" + appSettingsPath );

      // Bestimme die aktuelle Versionsnummer des Projekts
      Assembly  asm  = Assembly.GetExecutingAssembly ( );
      // A four-part assembly version string, kept separate from APP_INT_VERSION, which is the
      // value the licence requests send.
      AppVersion     = asm.GetName ( ).Version.ToString ( );

      // Settings aus XML-Datei einlesen
      Settings.Load (appSettingsPath, false);

      // Test Log aktivieren ?
      if ( Settings.WriteTraceLog )
        TraceLog.ActivateLog ( MainApp.BugTracePath, false, LogLevel.Info );

      // The language is switched only when the texts loaded; otherwise the localizer keeps its
      // current language. SwitchLanguage skips the view-model refresh whenever
      // MainViewModel.Localizer is null.
      if ( Localizer.LoadXML ( ) )
        SwitchLanguage ( Settings.ActiveLanguage );

      MainViewModel.Initialize ( Localizer );
      LoadNMEAColors ( );
      // Must run before any GetUserCmd call, because that method reads m_UserKeys without a null
      // check.
      RegisterUserCmds ( );
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// schliesst die Anwendung
    /// </summary>
    public override void Close ( )
    {
      TraceLog.LogDebug ( "close model" );

      // Settings speichern
      SaveSettings ( );
    }

    #endregion   // Life cycle

    //---------------------------------------------------------------------
    #region Properties

    /// <summary>
    /// Gibt die Instanz der ViewModel-Klasse zurück
    /// </summary>
    public MainViewModel  MainViewModel { get; private set; }

    /// <summary>
    /// gibt den Titel der Anwendung zurück
    /// </summary>
    public string      AppName
    {
      get { return Resources.APP_TITLE; }
    }

    /// <summary>
    /// gibt die Instanz der Licence-Klasse zurück
    /// </summary>
    public Licence Licence { get; private set; }

    /// <summary>
    /// gibt die Instanz der Einstellungs-Klasse zurück
    /// </summary>
    public AppSettings  Settings { get; private set; }

    /// <summary>
    /// gibt die Liste der möglichen seriellen Port an
    /// </summary>
    public List <PortInfo>  PortList { get; private set; }

    /// <summary>
    /// gibt zurück ob er Login-Benutzer Administrator Rechte
    /// hat (Root-Access)
    /// </summary>
    public bool AdminMode
    {
      get  { return GetStatusProperty ( "AdminMode", false ); }
      private set { SetValueProperty ( "AdminMode", value ); }
    }
    //---------------------------------------------------------------------
    /// <summary>
    /// Version-Nr. des Programms
    /// </summary>
    public string AppVersion
    {
      get  { return GetStringProperty ( "AppVersion", "0.1"); }
      private set { SetValueProperty ( "AppVersion", value ); }
    }
    //---------------------------------------------------------------------
    /// <summary>
    /// Version-Nr. des Programms als Text
    /// </summary>
    public string AppVersionLong
    {
      get  { return "Version " + GetStringProperty ( "AppVersion", "1.0"); }
    }
    //---------------------------------------------------------------------
    /// <summary>
    /// Copyright-Text des Programms (Lang)
    /// </summary>
    public string AppCopyright
    {
      get  { return GetStringProperty ( "AppCopyright", string.Empty ); }
      private set { SetValueProperty ( "AppCopyright", value ); }
    }
    //---------------------------------------------------------------------
    /// <summary>
    /// Copyright-Text des Programms (Kurz)
    /// </summary>
    public string AppCopyShort
    {
      get  { return GetStringProperty ( "AppCopyShort", string.Empty ); }
      private set { SetValueProperty ( "AppCopyShort", value ); }
    }
    //---------------------------------------------------------------------
    /// <summary>
    /// Design-And-Development Text des Programms
    /// </summary>
    public string AppDesignBy
    {
      get  { return GetStringProperty ( "AppDesignBy", string.Empty ); }
      private set { SetValueProperty ( "AppDesignBy", value ); }
    }

    #endregion  // Properties
    
    //---------------------------------------------------------------------
    #region Methodes

    /// <summary>
    /// wechselt zwischen Deutsch und Englisch
    /// (ueber den Global Resource Provider das Binding
    ///  de-/aktivieren und auf die neue Region setzen)
    /// </summary>
    /// <param name="langID"></param>
    public void SwitchLanguage ( string langID )
    {
      // Nothing changes when the ID is already active. The check is case-sensitive, and only "DE"
      // selects German error messages. Any other ID, "de" included, gives English error messages,
      // while the localizer still receives the ID as given.
      if ( !Localizer.ActiveLangID.Equals(langID) )
      {
        // Sprache für Fehlermeldungen setzen
        if ( "DE" == langID )
          ErrorMsg.Language = Languages.German;
        else
          ErrorMsg.Language = Languages.English;

        // Locale wird in der XAML-Datei ueber ein Databinding gelesen
        // und setzt alle Texte neu
        Localizer.ActiveLangID = langID;

        // Neu Texte aller Controls laden
        if ( MainViewModel.Localizer != null )
          MainViewModel.OnLanguageChanged ( );
      }
    }
    
    //---------------------------------------------------------------------
    /// <summary>
    /// speichert die aktuellen Einstellungen des
    /// Anwender in der AppSetting-XML-Datei
    /// </summary>
    public void SaveSettings ( )
    {
      // Settings are written to MainApp.AppSettingsXmlPath, not to the path given to Initialize.
      Settings.Save ( MainApp.AppSettingsXmlPath );
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// wird vom MainView gerufen nachdem es vollständig geladen ist
    /// </summary>
    public void OnMainViewLoaded ( )
    {
      // The licence check runs on a thread-pool thread, started only after the view has loaded.
      System.Threading.ThreadPool.QueueUserWorkItem ( (e) => { CheckLicenceAsync ( ); } );
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// prueft die gespeicherte (oder anzufordernde) Licence im
    /// Background als Task
    /// </summary>
    private void CheckLicenceAsync ( )
    {
      // Runs on a worker thread, so anything touching the view model from here goes through
      // MainApp.Current.Post.
      Licence.CheckLicence ( LicInfo.Applications.EVVOZO_COMMANDER, APP_INT_VERSION, MainApp.LicencePath );
      if ( Licence.IsValidLic )
      {
        // Only a valid licence triggers a refresh here.
        MainApp.Current.Post ( new Action ( ( ) => { MainViewModel.RefreshLicenceInfo ( ); } ) );
      }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// nach Change von Licence den UI-Thread aufrufen der die Properties
    /// des ViewModels neu setzt
    /// </summary>
    /// <param name="licInfo"></param>
    private void OnLicenceChanged ( LicInfo licInfo )
    {
      // The refresh is posted so it runs on the UI thread, whatever thread raised the event.
      MainApp.Current.Post ( new Action ( ( ) => { MainViewModel.RefreshLicenceInfo ( ); } ) );
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// fordert eine Licence vom Server an
    /// </summary>
    /// <param name="licData">Daten</param>
    /// <returns>zurückgelieferte Lizenz-Info</returns>
    public LicInfo RequestFullLicence ( LicInfo licData )
    {
      // Overwrites these three fields on the caller's object, so whatever the caller set there is
      // discarded.
      licData.InternVer = APP_INT_VERSION;
      licData.Version   = AppVersion;
      licData.AppId     = LicInfo.Applications.EVVOZO_COMMANDER;

      LicInfo info = Licence.RequestFullLicence ( licData, MainApp.LicencePath );
      // Refreshes on the calling thread instead of posting, unlike the background licence paths.
      MainViewModel.RefreshLicenceInfo ( );
      return info;
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// fordert eine Demo-Licence vom Server an wenn noch nicht vorhanden
    /// </summary>
    public LicInfo RequestDemoLicence ( )
    {
      LicInfo info = Licence.RequestDemoLicence ( LicInfo.Applications.EVVOZO_COMMANDER, APP_INT_VERSION, MainApp.LicencePath );
      MainViewModel.RefreshLicenceInfo ( );
      return info;
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// gibt den Titel mit den verbleibenden Demo-Tagen oder string.Empty
    /// zurück wenn die Licence entweder MultiAppFull oder Flottenlicence
    /// ist
    /// </summary>
    /// <returns></returns>
    public string GetDemoTitle ( )
    {
      LicInfo licInfo = Licence.CurrentLicence;

      // Demotage anzeigen ?
      if ( Licence.IsDemoMode  &&  null != licInfo )
      {
        string daysText = " " + LOC_STATUS_DEMO_DAYS;
        // Zero or negative remaining days show as "<1". For example, ExpiresIn 12 gives LIC_DEMO +
        // ": 12 " + the localized days text, and ExpiresIn 0 gives LIC_DEMO + ": <1 " + that text.
        string daysLeft = licInfo.ExpiresIn <= 0 ? "<1" : licInfo.ExpiresIn.ToString ( );
        return Resources.LIC_DEMO + ": " + daysLeft + daysText;
      }

      return string.Empty;
    }

    /// <summary>
    /// prueft welche seriellen Port verfügbar sind und gibt die Liste
    /// der verfügbaren Port zurück (die Liste wird in Property 'PortList"
    /// abgelegt
    /// </summary>
    public List <PortInfo> ReadPortList ( )
    {
      // Single-digit names are padded before sorting so the string sort follows the port number.
      // For example, "COM10" and "COM2" become "COM10" and "COM02", sort to "COM02", "COM10", and
      // come out as "COM2", "COM10". Names of any other form are sorted unchanged.
      string[]   asName = SerialPort.GetPortNames ( );
      for ( int pos = 0; pos < asName.Length; pos++ )
      {
        for ( int idx = 1; idx < 10; idx++ )
        if ( asName [ pos ] == "COM" + idx.ToString ( ) )
        {
          asName [ pos ] = "COM0" + idx.ToString ( );
          break;
        }
      }

      // The new list is published before it is filled, so another thread may see it part-filled
      // with descriptions still empty.
      PortList = new List <PortInfo> ( );

      // *** Sortierung nach serieller Port ***
      Array.Sort ( asName, StringComparer.InvariantCulture );

      // The padding is removed again so names match what SerialPort opens and the "(COM3)" form in
      // device captions.
      for ( int pos = 0; pos < asName.Length; pos++ )
      {
        for ( int idx = 1; idx < 10; idx++ )
        if ( asName [ pos ] == "COM0" + idx.ToString ( ) )
        {
          asName [ pos ] = "COM" + idx.ToString ( );
          break;
        }

        PortInfo pi = new PortInfo ( );

        // Name und Description aus seriellen Port ermitteln
        pi.Name        = asName [ pos ];
        // Must start empty, because the caption match below only fills ports whose description is
        // still empty.
        pi.Description = string.Empty;

        // Port-Info der seriellen Liste hinzufügen
        PortList.Add (pi);
      }

      // engl. serieller Port Name
      try
      {
        // Looks up device captions such as "USB Serial Port (COM3)" and stores them without the
        // "(COM3)" part, giving "USB Serial Port". Any exception from the query or its results
        // leaves the remaining descriptions empty.
        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'"))
        {
          foreach (ManagementObject result in searcher.Get())
          {
            string desc = result["Caption"].ToString().Trim();
            foreach (PortInfo pi in PortList)
            {
              // The closing bracket in the match keeps COM1 from taking the caption of COM11. Each
              // port takes the first caption that names it, and each caption fills at most one
              // port.
              if (pi.Description.Length == 0 && desc.Contains(pi.Name + ")"))
              {
                pi.Description = desc.Replace("(" + pi.Name + ")", string.Empty).Trim();
                break;
              }
            }
          }
        }
      }
      catch(Exception)
      {
        // ist bei XP und Vista nicht unterstützt
      }

      return PortList;
    }

    /// <summary>
    /// liest die Farben der NMEA aus der Settings-Klasse ein
    /// (wenn die Farben in Settings mit Black angegeben werden
    ///  wird die NMEA-Nachricht nicht ausgegeben)
    /// </summary>
    public void LoadNMEAColors ( )
    {
      AppSettings set = Settings;

      // Each brush is reset before parsing, so a colour removed from the settings clears the old
      // brush. Empty text, exactly "Black", or text that BrushConverter rejects (NotSupportedException,
      // or FormatException for an unknown name) leaves the brush null. Lowercase "black" is not
      // caught here and parses to a real black brush.
      ColorGGA = null;
      string str = set.GGAColor;
      if (string.Empty != str && "Black" != str)
      {
        try
        {
          ColorGGA = (SolidColorBrush) new BrushConverter ( ).ConvertFromString (str);
        }
        catch (Exception e) when (e is NotSupportedException || e is FormatException)
        {
          // Falsche Farbe wird ignoriert
        }
      }

      ColorGSA = null;
      str = set.GSAColor;
      if (string.Empty != str && "Black" != str)
      {
        try
        {
          ColorGSA = (SolidColorBrush) new BrushConverter ( ).ConvertFromString (str);
        }
        catch (Exception e) when (e is NotSupportedException || e is FormatException)
        {}
      }

      ColorGST = null;
      str = set.GSTColor;
      if (string.Empty != str && "Black" != str)
      {
        try
        {
          ColorGST = (SolidColorBrush) new BrushConverter ( ).ConvertFromString (str);
        }
        catch (Exception e) when (e is NotSupportedException || e is FormatException)
        {}
      }

      ColorRMC = null;
      str = set.RMCColor;
      if (string.Empty != str && "Black" != str)
      {
        try
        {
          ColorRMC = (SolidColorBrush) new BrushConverter ( ).ConvertFromString (str);
        }
        catch (Exception e) when (e is NotSupportedException || e is FormatException)
        {}
      }
    }

    /// <summary>
    /// Null when the setting is empty, "Black", or not a valid colour.
    /// </summary>
    public SolidColorBrush ColorGGA {get; private set;}
    public SolidColorBrush ColorGSA {get; private set;}
    public SolidColorBrush ColorGST {get; private set;}
    public SolidColorBrush ColorRMC {get; private set;}

    /// <summary>
    /// registriert die Tastenkombinationen der Anwender
    /// </summary>
    public void RegisterUserCmds ( )
    {
      // Liste leeren
      if ( null == m_UserKeys )
        m_UserKeys = new List <string> ( 12 );
      else
        m_UserKeys.Clear ( );

      // die programmierten Funktion-Tasten registrieren
      string     text;
      AppSettings  set = Settings;
      // There are six function-key slots, 0 to 5, and a slot whose text is null is skipped. The
      // list therefore holds at most 12 entries, matching its initial capacity.
      for ( byte func = 0; func < 6; func++ )
      {
        // The key text must use the same form GetUserCmd builds, including the Resources.FN_CTRL
        // and FN_SHIFT texts, or lookups never match.
        text = set.GetFunctionKey ( func, out string key );
        if (null != text)
        {
          m_UserKeys.Add ( key );
          m_UserKeys.Add ( text );
        }
      }
    }

    /// <summary>
    /// ermittelt den Befehl zur definierten TastenKombi
    /// </summary>
    /// <param name="isCtrl">Ctrl-Taste gedrückt ?</param>
    /// <param name="isShift">Shift-Taste gedrückt ?</param>
    /// <param name="key">Fn-Taste gedrückt ?</param>
    /// <returns></returns>
    public string GetUserCmd ( bool isCtrl, bool isShift, Key key )
    {
      string toFind = string.Empty;
      if ( isCtrl )
        toFind += Resources.FN_CTRL + "+";
      if ( isShift )
        toFind += Resources.FN_SHIFT + "+";

      // Ctrl always comes before Shift. For example, Ctrl and Shift with F5 give FN_CTRL + "+" +
      // FN_SHIFT + "+F5", so a key stored in Shift-then-Ctrl order never matches. Key.ToString
      // gives the enum name, such as "F5".
      toFind += key.ToString ( );

      // Liste der Anwender-Keys durchsuchen
      for ( int idx = 0, end = m_UserKeys.Count; idx < end - 1; idx+=2 )
      {
        // The loop steps over key entries only. The first matching key wins, so a key registered
        // twice returns the lower slot's command; no match returns null.
        if ( toFind == m_UserKeys [ idx ] )
          return m_UserKeys [ idx + 1 ];
      }

      return null;
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Meldungs-Text für den Node der Sub-Gruppe Global
    /// </summary>
    private string GetAppGlobalText ( string node )
    {
      return Localizer.GetAppText ( SubGroup.Global, node );
    }

    private string GetGlobalError ( string node )
    {
      return Localizer.GetErrorText ( SubGroup.Global, node );
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Meldungs-Text für den Node der Sub-Gruppe GeneralTerms
    /// </summary>
    private string GetGeneralTermsText ( string node )
    {
      return Localizer.GetDialogText ( SubGroup.GeneralTerms, node );
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Meldungs-Text für den Node der Sub-Gruppe RegisterDemo
    /// </summary>
    private string GetRegisterDemoText ( string node )
    {
      return Localizer.GetDialogText ( SubGroup.RegisterDemo, node );
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Text für den Node der Sub-Gruppe GnssStatus
    /// </summary>
    private string GetGnssStatusText (string node)
    {
      return Localizer .GetTerminalText (SubGroup.GnssStatus, node);
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Meldungs-Text für den Node der Sub-Gruppe Licence
    /// </summary>
    private string GetLicenceText ( string node )
    {
      return Localizer.GetDialogText ( SubGroup.Licence, node );
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// gibt den Button-Text 'OK' in akt. Sprache zurück
    /// </summary>
    public string LOC_BUTTON_OK
    {
      // Each get reads the localizer again, so after SwitchLanguage these properties return the
      // new language's text.
      get  { return GetAppGlobalText ( "ButtonsOK" ); }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// gibt den Button-Text 'Abbrechen' in akt. Sprache zurück
    /// </summary>
    public string LOC_BUTTON_CANCEL
    {
      get  { return GetAppGlobalText ( "ButtonsCancel" ); }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// gibt den Button-Text 'Ja' in akt. Sprache zurück
    /// </summary>
    public string LOC_BUTTON_YES
    {
      get  { return GetAppGlobalText ( "ButtonsYes" ); }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// gibt den Button-Text 'Nein' in akt. Sprache zurück
    /// </summary>
    public string LOC_BUTTON_NO
    {
      get  { return GetAppGlobalText ( "ButtonsNo" ); }
    }

    //---------------------------------------------------------------------
    //--- Dialog LicenceGeneralTerms
    /// <summary>
    /// gibt den Titel des Dialogs 'Urheberrecht und Nutzungsbedingungen' in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_GTERMS_TITLE
    {
      get  { return GetGeneralTermsText ( "Title" ); }
    }

    /// <summary>
    /// gibt das Copyright-Text des Dialogs 'Urheberrecht und Nutzungsbedingungen' in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_GTERMS_PRO_ONLINE
    {
      get  { return GetGeneralTermsText ( "ProOnline" ); }
    }

    /// <summary>
    /// gibt das Copyright-Text des Dialogs 'Urheberrecht und Nutzungsbedingungen' in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_GTERMS_POLICY
    {
      get  { return GetGeneralTermsText ( "Policy" ); }
    }

    /// <summary>
    /// gibt das Copyright-Text des Dialogs 'Urheberrecht und Nutzungsbedingungen' in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_GTERMS_REVOKE
    {
      get  { return GetGeneralTermsText ( "Revoke" ); }
    }

    /// <summary>
    /// gibt das Copyright-Text des Dialogs 'Urheberrecht und Nutzungsbedingungen' in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_GTERMS_AGREE
    {
      get  { return GetGeneralTermsText ( "Agree" ); }
    }
    //---------------------------------------------------------------------
    //--- Dialog LicenceRegisterDemo
    /// <summary>
    /// gibt den Titel des Dialogs zur Registierung / Demo-Antrag in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_DEMO_TITLE
    {
      get  { return GetRegisterDemoText ( "Title" ); }
    }

    /// <summary>
    /// gibt den Market-Text des Dialogs zur Registierung / Demo-Antrag in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_DEMO_TRIAL
    {
      get  { return GetRegisterDemoText ( "Trial" ); }
    }

    /// <summary>
    /// gibt den Info-Text der Eingabe-Felder Name und Firma des Dialogs zur Registierung / Demo-Antrag in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_DEMO_INFO
    {
      get  { return GetRegisterDemoText ( "Info" ); }
    }

    /// <summary>
    /// gibt den Text der Checkbox-Zustimmung des Dialogs zur Registierung / Demo-Antrag in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_DEMO_AGREE
    {
      get  { return GetRegisterDemoText ( "Agree" ); }
    }

    /// <summary>
    /// gibt den Text der Checkbox-Meldung des Dialogs zur Registierung / Demo-Antrag in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_DEMO_IGNORE
    {
      get  { return GetRegisterDemoText ( "Ignore" ); }
    }

    //--- Title
    /// <summary>
    /// gibt den Informationstext 'Tage' der Demo Version in akt. Sprache zurück
    /// </summary>
    public string LOC_STATUS_DEMO_DAYS
    {
      get  { return GetLicenceText ( "StatusDemoDays" ); }
    }
    //---------------------------------------------------------------------
    //--- System-Schwerpunkt Qualität
    /// <summary>
    /// gibt den Schwerpunkt ohne Ortung in akt. Sprache zurück
    /// </summary>
    public string LOC_GNSS_NO_FIX
    {
      get  { return GetGnssStatusText ( "QualityNoFix" ); }
    }

    //---------------------------------------------------------------------
    //--- Dialog About
    //---------------------------------------------------------------------
    /// <summary>
    /// gibt den About-Titel in akt. Sprache zurück
    /// </summary>
    public string LOC_DLG_ABOUT_TITLE
    {
      // Takes the menu entry text from the view model, so the About title and that menu entry show
      // the same text.
      get { return MainViewModel.LOC_MENU_VIEW_HELP_ABOUT; }
    }

    //---------------------------------------------------------------------
    //--- Fehlermeldungen
    //---------------------------------------------------------------------
    /// <summary>
    /// gibt den Fehlertext 'Kennung nicht gefunden,' in akt. Sprache
    /// </summary>
    public string LOC_ERRMSG_TAN_NOTFOUND
    {
      get  { return GetGlobalError ( "LicenceTanNotFound" ); }
    }

    /// <summary>
    /// gibt den Fehlertext 'Kennung nicht gefunden,' in akt. Sprache
    /// </summary>
    public string LOC_ERRMSG_TAN_CONSUMED
    {
      get  { return GetGlobalError ( "LicenceTanConsumed" ); }
    }

    #endregion   // Methodes
  }
}
