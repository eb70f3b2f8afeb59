using CoreNET;
using EVVOZO.Commander.Dialogs.Licence;
using EVVOZO.Commander.Properties;
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace EVVOZO.Commander.Main
{
  public partial class MainApp : System.Windows.Application
  {
    #region MembersStatic

    /// <summary>
    /// Every static accessor below goes through this and throws if the running Application is not a
    /// MainApp.
    /// </summary>
    internal static MainApp Current => Application.Current as MainApp ?? throw new InvalidCastException("Invalid cast to MainApp!");

    #endregion MembersStatic

    #region MembersInstance

    private MainAppModel m_AppModel;

    private MainView m_MainView;

    private Mutex m_SingletonMutex;

    /// <summary>
    /// All path properties build on this value until CreateDataRoot replaces it.
    /// </summary>
    private string m_DataRoot = "C:/";

    internal static MainView MainView => Current.m_MainView;

    internal static MainAppModel AppModel => Current.m_AppModel;

    internal static string RootDataPath => Current.m_DataRoot;

    internal static string LicencePath => Path.Combine(Current.m_DataRoot, "evvozo-commander.lic");

    internal static string LanguagesXmlPath => Path.Combine(Current.m_DataRoot, "evvozo-commander.languages.xml");

    internal static string AppSettingsXmlPath => Path.Combine(Current.m_DataRoot, "settings.xml");

    internal static string BugTracePath => Path.Combine(Current.m_DataRoot, "evvozo-commander.log");

    internal static string RefSystemsPath => Path.Combine(Current.m_DataRoot, "RefSys.csl");

    internal static string EPSGSystemsPath => Path.Combine(Current.m_DataRoot, "EpsgSys.xml");

    internal static string BoardsConfigPath => Path.Combine(Current.m_DataRoot, "boards.xml");

    internal void ShowLicenceInfoDlg()
    {
      // Special case: This statement is true after a new installation of the software! (only!)
      if (!Licence.IsLocked && !Licence.IsValidLic && !this.m_AppModel.Licence.IsDemoExpired)
      {
        // Demo registration runs first and is modal, so the licence dialog opens only after it is
        // closed.
        RegisterDemoDlg demoDlg = new RegisterDemoDlg();
        demoDlg.Owner = MainView;
        demoDlg.DataContext = this.m_AppModel;
        demoDlg.ShowDialog();
      }

      LicenceDlg ldlg = new LicenceDlg()
      {
        Owner = MainView,
        DataContext = new LicenceModel()
      };
      ldlg.ShowDialog();

      // Checked after the modal dialog closes, so it reflects what the user entered.
      if (Licence.IsLocked)
      {
        // No more license entered => shutdown
        this.Shutdown();
      }
      else
      {
        // Licence changed => update of demo state.
        this.m_AppModel.MainViewModel.RefreshLicenceInfo();
      }
    }

    /// <summary>
    /// Returns true only when an error was shown. A missing error or ErrorCode 0 returns false and
    /// shows nothing.
    /// </summary>
    public bool ShowLicenceHttpError(LicInfo licInfo)
    {
      HttpErrorInfo httpErrInfo = licInfo.HttpError;
      if (httpErrInfo != null && httpErrInfo.ErrorCode != 0)
      {
        // For status 404 the caption ends in " - " plus the status label and ": 'NotFound'". For
        // an unlisted code such as 499 it ends in "Status '499'".
        string titleAppendix = " - " + EVVOZO.Commander.Properties.Resources.LIC_SERVER_STATUS + ": ";
        string httpStatus = null;
        foreach (HttpStatusCode hsc in Enum.GetValues(typeof(HttpStatusCode)))
        {
          if (httpErrInfo.StatusCode == (int)hsc)
          {
            // httpStatus is null here, and += on null yields just the new text. Where several enum
            // names share a value, the first match is used.
            httpStatus += $"'{hsc}'";
            break;
          }
        }
        // Not found?
        if (httpStatus == null)
        {
          httpStatus = $"Status '{httpErrInfo.StatusCode}'"; // HTTP Error Code
        }
        titleAppendix += httpStatus;

        if (httpErrInfo.ErrorCode == HttpErrorInfo.EC_ItemNotFound)
        {
          ShowErrorMsg(this.m_AppModel.LOC_ERRMSG_TAN_NOTFOUND, titleAppendix);
        }
        else if (httpErrInfo.ErrorCode == HttpErrorInfo.EC_ItemExists)
        {
          ShowErrorMsg(this.m_AppModel.LOC_ERRMSG_TAN_CONSUMED, titleAppendix);
        }
        else
        {
          ShowErrorMsg($"HTTP-Error: [{httpErrInfo.ErrorCode}] {httpErrInfo.ErrorText}", titleAppendix);
        }

        return true;
      }

      return false;
    }

    public static void ShowErrorMsg(string errorMsg, string titleAppendix = null)
    {
      string caption = EVVOZO.Commander.Properties.Resources.APP_TITLE;
      // A null, empty or whitespace-only appendix leaves the plain application title.
      if (!string.IsNullOrWhiteSpace(titleAppendix))
      {
        caption += titleAppendix;
      }

      MessageBox.Show(errorMsg, caption, MessageBoxButton.OK, MessageBoxImage.Error);
    }

    public static void ShowWarningMsg(string warningMsg)
    {
      MessageBox.Show(warningMsg, EVVOZO.Commander.Properties.Resources.APP_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
    }

    public static void ShowInfoMsg(string infoMsg)
    {
      MessageBox.Show(infoMsg, EVVOZO.Commander.Properties.Resources.APP_TITLE, MessageBoxButton.OK, MessageBoxImage.Information);
    }

    /// <summary>
    /// Returns null when there is no dispatcher or BeginInvoke throws. The exception is swallowed,
    /// so callers must handle null.
    /// </summary>
    public DispatcherOperation Post(Delegate method, params object[] args)
    {
      try
      {
        return this.Dispatcher?.BeginInvoke(method, args);
      }
      catch (Exception)
      {
      }

      return null;
    }

    private bool IsRunning()
    {
      bool ret = false;

      try
      {
        // Only whether the named mutex exists matters, so the opened handle is closed at once. The
        // Global prefix makes the name visible across user sessions.
        if (Mutex.TryOpenExisting("Global\\de.fenranor.EVVOZO.Commander.V3", out var mutex))
        {
          ret = true;

          mutex.Close();
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(
          ex.Message,
          EVVOZO.Commander.Properties.Resources.APP_TITLE);
      }

      // Not created again if this instance already holds it, or if another instance was found.
      if ((this.m_SingletonMutex == null) && !ret)
      {
        // Created owned by this thread and held until OnExit releases it, so its name marks a
        // running instance. ReleaseMutex must be called from this same thread. An instance that
        // started at the same moment created it first: this one then owns nothing and ends.
        this.m_SingletonMutex = new Mutex(true, "Global\\de.fenranor.EVVOZO.Commander.V3", out bool createdNew);
        if (!createdNew)
        {
          ret = true;
          this.m_SingletonMutex.Close();
          this.m_SingletonMutex = null;
        }
      }

      return ret;
    }

    private void CreateDataRoot()
    {
      // Some hints about common app data set by Windows 7:
      // https://docs.microsoft.com/en-us/dotnet/api/system.environment.specialfolder?view=netcore-3.1
      // Usage of "ApplicationData":  C:\Users\%username%\AppData\Roaming\de.fenranor\evvozo-commander
      // Problem is that a user cannot access log and other shared data from another user account
      // 
      // "CommonApplicationData":     C:\ProgramData
      string commonUserData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);

      try
      {
        // Assigned before the directory is created, so the paths point at the new folder even if
        // creation then fails.
        this.m_DataRoot = System.IO.Path.Combine(
          commonUserData,
          "IxleTor",
          "EVVOZO-Commander",
          "V3");

        // Ensure that folder exists
        System.IO.Directory.CreateDirectory(this.m_DataRoot);
      }
      catch (Exception ex)
      {
        MessageBox.Show(
          ex.Message,
          EVVOZO.Commander.Properties.Resources.APP_TITLE);
      }
    }

    /// <summary>
    /// Copies the shipped default data files (data folder beside the program) into the data root
    /// where they are missing, the one step an installer would have done.
    /// </summary>
    private void CopyDataFiles()
    {
      string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
      try
      {
        if (Directory.Exists(shipped))
        {
          foreach (string file in Directory.GetFiles(shipped))
          {
            string target = Path.Combine(this.m_DataRoot, Path.GetFileName(file));
            if (!File.Exists(target))
            {
              File.Copy(file, target);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(
          ex.Message,
          EVVOZO.Commander.Properties.Resources.APP_TITLE);
      }
    }

    public Uri GetImageURI(string imgName)
    {
      return new Uri("pack://application:,,,/EVVOZO-Commander;component/Images/" + imgName,
                                              UriKind.RelativeOrAbsolute);
    }

    // Startup Handler in XAML
    private void OnStartup(object sender, StartupEventArgs e)
    {
      try
      {
        // Is there already an instance running? Only start the first instance!
        if (this.IsRunning())
        {
          // OnExit still runs here, with no mutex and no model, hence its null checks.
          this.Shutdown();
        }
        else
        {
          // Handlers are attached before the rest of startup so later failures are logged. Their
          // log path follows m_DataRoot, which CreateDataRoot sets next.
          this.AttachErrorHandler();
          this.CreateDataRoot();
          this.CopyDataFiles();

          StartupArgs startArgs = new StartupArgs(e);

          this.m_AppModel = new MainAppModel();
          this.m_AppModel.Initialize(startArgs.PathAppSettings);

          this.m_MainView = new MainView();
          this.m_MainView.Show();
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(
          ex.Message,
          EVVOZO.Commander.Properties.Resources.APP_TITLE);

        this.Shutdown();
      }
    }

    // Exit Handler in XAML
    private void OnExit(object sender, ExitEventArgs e)
    {
      TraceLog.LogDebug("exit");

      // Null when this process found another instance and never took the mutex.
      if (this.m_SingletonMutex != null)
      {
        this.m_SingletonMutex.ReleaseMutex();
        this.m_SingletonMutex.Close();
        this.m_SingletonMutex = null;
      }

      if (this.m_AppModel != null)
      {
        this.m_AppModel.Close();
      }
    }
    #endregion MembersInstance

    #region GlobalExceptionHandling

    private void AttachErrorHandler()
    {
      // Dispatcher unhandled exceptions are only required in GUI App (not console or service applications),
      // because main thread is used by UI, all exceptions thrown within UI are handled here. 
      AppDomain.CurrentDomain.UnhandledException += OnCurrDomainUnhandledException;
      Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
    }

    /// <summary>
    ///   Catches all Dispatcher Exception thrown from UI Thread.
    ///   After user confirmation of this message handler (synchronously on main thread) the application process will hang or die.
    /// </summary>
    private void OnDispatcherUnhandledException(object s, DispatcherUnhandledExceptionEventArgs uex)
    {
      AssemblyName assemblyInfo = Assembly.GetExecutingAssembly().GetName();
      string timeInfo = DateTime.Now.ToString() + " => " + assemblyInfo.FullName;

      string bugTracePath = MainApp.BugTracePath + ".exception.ui.info";
      // WriteAllText overwrites, so each file keeps only the last exception of its kind. Message
      // and stack trace are appended with no separator.
      File.WriteAllText(bugTracePath, timeInfo + "\n");
      File.AppendAllText(bugTracePath, uex.Exception.Message);
      File.AppendAllText(bugTracePath, uex.Exception.StackTrace);

      TraceLog.LogDebug(timeInfo);
      TraceLog.LogDebug(uex.Exception.Message);
      TraceLog.LogDebug(uex.Exception.StackTrace);

      // Handled is left false, so the exception continues as unhandled once the box is closed.
      MessageBox.Show("Unhandled ui exception!" + "\n\nSee file: " + bugTracePath, EVVOZO.Commander.Properties.Resources.APP_TITLE);
    }

    /// <summary>
    ///   Catches all Domain Exceptions thrown outside UI Thread.
    ///   After user confirmation of this message handler (synchronous also outside main thread) the application process will hang or die in some cases.
    ///   This kind of error handling is not recommend since exceptions which occurs in other threads cannot be associated to the source and the application will die without reason.
    ///   By the way this handling can be used in console applications.
    /// </summary>
    private void OnCurrDomainUnhandledException(object s, UnhandledExceptionEventArgs uex)
    {
      AssemblyName assemblyInfo = Assembly.GetExecutingAssembly().GetName();
      Exception ex = uex.ExceptionObject as Exception;
      string timeInfo = DateTime.Now.ToString() + " => " + assemblyInfo.FullName;

      string bugTracePath = MainApp.BugTracePath + ".exception.domain.info";
      File.WriteAllText(bugTracePath, timeInfo + "\n");
      File.AppendAllText(bugTracePath, ex.Message);
      File.AppendAllText(bugTracePath, ex.StackTrace);

      TraceLog.LogDebug(timeInfo);
      TraceLog.LogDebug(ex.Message);
      TraceLog.LogDebug(ex.StackTrace);

      MessageBox.Show("Unhandled domain exception!" + "\n\nSee file: " + bugTracePath, EVVOZO.Commander.Properties.Resources.APP_TITLE);
    }
    #endregion GlobalExceptionHandling
  }
}
