using EVVOZO.Commander.Main;
using EVVOZO.Commander.Properties;
using System.IO;
using System.Windows;

namespace EVVOZO.Commander
{
  /// <summary>
  /// Class for handling startup arguments for the commander.
  /// </summary>
  public class StartupArgs
  {
    #region [ Properties ]
    /// <summary>
    /// Returns the application settings path
    /// </summary>
    public string PathAppSettings { get; private set; }

    /// <summary>
    /// Returns whether the language file is checked for syntax errors
    /// </summary>
    public bool CheckLangSyntax { get; private set; }

    #endregion [ Properties ]

    #region [ Methods ]
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="args">the startup event arguments</param>
    public StartupArgs(StartupEventArgs args)
    {
      CheckLangSyntax = false;
      PathAppSettings = MainApp.AppSettingsXmlPath;
      // Options are matched case-insensitively and unknown arguments are ignored. A later
      // -settings replaces an earlier one.
      for (int iLoop = 0, nLen = args.Args.Length; iLoop < nLen; iLoop++)
      {
        if (string.Compare(args.Args[iLoop], "-settings", true) == 0)
        {
          // A trailing -settings with no value is ignored and the default path stays.
          if ((iLoop + 1) < nLen)
          {
            string path = args.Args[++iLoop].Trim();
            if (!File.Exists(path))
            {
              //Check if paths was not included, try parent data path
              path = Path.Combine(MainApp.RootDataPath, Path.GetFileName(path));
              // The fallback keeps only the file name and looks for it under RootDataPath.
              // "D:\x\My.xml" becomes RootDataPath\My.xml. If that file is missing too, the
              // default is used without any check that it exists.
              if (!File.Exists(path))
              {  //use default fail safe
                path = MainApp.AppSettingsXmlPath;
              }
            }
            PathAppSettings = path;
          }
        }
        else if (string.Compare(args.Args[iLoop], "-checkLang", true) == 0)
        {
          CheckLangSyntax = true;
        }
        else if (string.Compare(args.Args[iLoop], "-help", true) == 0)
        {
          // -help only shows a message box; startup goes on with the other options.
          MessageBox.Show("Program arguments:\n" + "-settings\tApplication settings path " +
            "(e.g. -settings D:\\MySettings.xml)" +
            "\n" + "-checkLang\tCheck language file for syntax errors",
            Resources.APP_TITLE);
        }
      }
    }
    #endregion [ Methods ]
  }
}
