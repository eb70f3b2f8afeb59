/*
 * Sets up the WPF application: it hooks handlers for unhandled exceptions, then moves the data
 * folder from its "C:/" default to a subfolder of the common application data directory and
 * creates it. That folder path is shared state: SettingsXmlPath and both exception handlers build
 * their file paths from it, so they use the default until CreateDataRoot has run. Each handler
 * writes the time, assembly name, message and stack trace to a fixed file there, then shows the
 * user where it is.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace GnssLocCfg
{
  /// <summary>
  /// Interaction logic for MainApp.xaml
  /// </summary>
  public partial class MainApp : Application
  {
    /// <summary>
    /// The path is assigned before the directory is created, so it keeps the new path even when
    /// creating the directory fails.
    /// </summary>
    private string m_DataRoot = "C:/";

   string AppTitle => GnssLocCfg.Properties.Resources.APP_TITLE;

    /// <summary>
    /// Throws InvalidCastException when the running application is not a MainApp.
    /// </summary>
    internal static MainApp Current
    {
      get{
        if (Application.Current is MainApp app) return app;
        throw new InvalidCastException("Invalid cast to MainApp!");
      }
    }

    /// <summary>
    /// Gives C:/settings.xml if read before CreateDataRoot runs.
    /// </summary>
    internal static string SettingsXmlPath => Path.Combine(MainApp.Current.m_DataRoot, "settings.xml");

    void CreateDataRoot()
    {
      string commonAppData_dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

      try
      {
        m_DataRoot = Path.Combine(commonAppData_dir, "FenraNor", "GNSSLocDriver", "V1");
        Directory.CreateDirectory(m_DataRoot);
      }
      catch (Exception ioex)
      {
        MessageBox.Show(ioex.Message, AppTitle);
      }
    }

    void OnStartup(object sender, StartupEventArgs ev)
    {
      // Handlers are attached first so that exceptions raised later in startup are reported.
      this.AttachErrorHandler();
      this.CreateDataRoot();
    }

    void AttachErrorHandler()
    {
      AppDomain.CurrentDomain.UnhandledException += this.OnCurrDomainUnhandledException;
      Application.Current.DispatcherUnhandledException += this.OnDispatcherUnhandledException;
    }

    void OnDispatcherUnhandledException(object s, DispatcherUnhandledExceptionEventArgs uex)
    {
      AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
      string datetime_assemblyName = $"{DateTime.Now.ToString()} => {assemblyName.FullName}";
      string info_file = Path.Combine(MainApp.Current.m_DataRoot, "gnss-location.exception.ui.info");
      // WriteAllText starts a new file, so only the latest UI exception report is kept.
      File.WriteAllText(info_file, datetime_assemblyName + "\n");
      File.AppendAllText(info_file, uex.Exception.Message);
      File.AppendAllText(info_file, uex.Exception.StackTrace);
      MessageBox.Show($"Unhandled ui exception!\n\nSee file: {info_file}", AppTitle);
    }

    void OnCurrDomainUnhandledException(object s, UnhandledExceptionEventArgs uex)
    {
      AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
      // ExceptionObject is typed as object, hence the cast.
      var exception = uex.ExceptionObject as Exception;
      string datetime_assemblyName = $"{DateTime.Now.ToString()} => {assemblyName.FullName}";
      string info_file = Path.Combine(MainApp.Current.m_DataRoot, "gnss-location.exception.domain.info");
      File.WriteAllText(info_file, datetime_assemblyName + "\n");
      File.AppendAllText(info_file, exception.Message);
      File.AppendAllText(info_file, exception.StackTrace);
      MessageBox.Show($"Unhandled domain exception!\n\nSee file: {info_file}", AppTitle);
    }
  }
}
