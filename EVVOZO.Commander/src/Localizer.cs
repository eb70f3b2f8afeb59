using EVVOZO.Commander.Main;
using EVVOZO.Commander.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;

namespace EVVOZO.Commander
{
  /// <summary>
  /// For loading languages files and strings
  /// </summary>
  public class Localizer
  {
    #region [ Enumerations ]

    /// <summary>
    /// Language info stored in xml coding format: ID-Name (e.g. EN - English)
    /// </summary>
    public class Language
    {
      #region [ Properties ]

      /// <summary>
      /// Language ID
      /// </summary>
      public string ID { get; set; }

      /// <summary>
      /// Language Name
      /// </summary>
      public string Name { get; set; }

      #endregion [ Properties ]

      #region [ Methods ]

      /// <summary>
      /// Default Constructor
      /// </summary>
      public Language() { }
      /// <summary>
      /// Constructor: 
      /// Creates a new instance of the Language class with 
      /// id and name.
      /// </summary>
      /// <param name="id">language id, e.g. "EN"</param>
      /// <param name="name">language name, e.g. "English"</param>
      public Language(string id, string name)
      {
        // LoadLanguageList always sets ID from the "id" attribute, so the setters of ActiveLangID
        // can compare it without a null check.
        ID = id; Name = name;
      }

      #endregion [ Methods ]
    }

    /// <summary>
    /// XML root nodes
    /// </summary>
    private const string NODE_ROOT = "/EVVOZO/";

    /// <summary>
    /// Defines the strings category
    /// </summary>
    public enum ViewGroup
    {
      /// <summary>
      /// Main window application title and footer strings only
      /// </summary>
      Application,
      /// <summary>
      /// Main window strings
      /// </summary>
      MainView,
      /// <summary>
      /// Terminal view window strings
      /// </summary>
      TerminalView,
      /// <summary>
      /// Dialog window strings
      /// </summary>
      Dialogs,
      /// <summary>
      /// Error text
      /// </summary>
      ErrorMsgs,
    };

    /// <summary>
    /// The main menu entries sub menu group
    /// </summary>
    public enum SubGroup
    {
      /// <summary>
      /// Main menu entries: Connection, Options, Log, View, Language
      /// </summary>
      Menu,
      /// <summary>
      /// Global strings used in whole application like Connect, Cancel, Skip, Close etc.
      /// </summary>
      Global,
      /// <summary>
      /// Footer text (bottom of application)
      /// </summary>
      Footer,
      /// <summary>
      /// Typical strings for GNSS status view (left side of main application)
      /// </summary>
      GnssStatus,
      /// <summary>
      /// Typical strings for location info view (right side of main application)
      /// </summary>
      LocationInfo,
      /// <summary>
      /// General settings dialog strings
      /// </summary>
      Settings,
      /// <summary>
      /// General terms like Origin, Difference etc.
      /// </summary>
      GeneralTerms,
      /// <summary>
      /// Licence agreement
      /// </summary>
      Licence,
      /// <summary>
      /// Port configuration (serial port, tcp port)
      /// </summary>
      PortConfig,
      /// <summary>
      /// Sky view strings
      /// </summary>
      SkyView,
      /// <summary>
      /// Forward port strings
      /// </summary>
      ForwardPort,
      /// <summary>
      /// Register demo (dongle)
      /// </summary>
      RegisterDemo,
      /// <summary>
      /// Save log file dialog strings
      /// </summary>
      SaveLogFile,
      /// <summary>
      /// Send command dialog strings
      /// </summary>
      SendCommandFile,
      /// <summary>
      /// Coordinate transformation
      /// </summary>
      CoordTransform,
      /// <summary>
      /// NTRIP client
      /// </summary>
      Ntrip,
      /// <summary>
      /// Cfg Board button
      /// </summary>
      BoardCfg,
      /// <summary>
      /// EPSG Download location selection group
      /// </summary>
      EpsgDownload,
    };

    #endregion [ Enumerations ]

    #region [ Members ]

    /// <summary>
    /// Dictionary for application strings
    /// </summary>
    private Dictionary<string, string> m_DictApp;
    /// <summary>
    /// Dictionary for main strings
    /// </summary>
    private Dictionary<string, string> m_DictMain;
    /// <summary>
    /// Dictionary for terminal view strings
    /// </summary>
    private Dictionary<string, string> m_DictTerminal;
    /// <summary>
    /// Dictionary for dialog strings
    /// </summary>
    private Dictionary<string, string> m_DictDialog;
    /// <summary>
    /// Dictionary for error text strings
    /// </summary>
    private Dictionary<string, string> m_DictError;

    /// <summary>
    /// The selected language.
    /// </summary>
    private Language m_Language = new Language("EN", "English");
    #endregion [ Members ]

    #region [ Public methods ]

    /// <summary>
    /// Load XML
    /// </summary>
    public bool LoadXML()
    {
      try
      {
        XmlDocument xmlDoc = new XmlDocument();
        // Any load or XPath failure ends in the catch; groups loaded before the failure keep their
        // new dictionaries.
        xmlDoc.Load(MainApp.LanguagesXmlPath);

        //load
        LoadLanguageList(xmlDoc);
        //go through group entries and load
        foreach (ViewGroup viewGroup in Enum.GetValues(typeof(ViewGroup)))
        {
          LoadViewGroup(xmlDoc, viewGroup);
        }
        return true;
      }
      catch (Exception ex)
      {
        // The stack trace is shown along with the message; no exception leaves this method.
        MessageBox.Show(ex.Message + "\n" + ex.StackTrace, Resources.APP_TITLE);
        return false;
      }
    }

    /// <summary>
    /// Each element under /EVVOZO/Languages with an "id" attribute becomes a language: the ID
    /// comes from the attribute and the name from the inner text. Without that node the list is
    /// empty, not null.
    /// </summary>
    private void LoadLanguageList(XmlDocument xmlDoc)
    {
      List<Language> languages = new List<Language>(2);
      XmlNode langRoot = xmlDoc.SelectSingleNode("/EVVOZO/Languages");
      if (langRoot != null)
      {
        foreach (XmlNode xmlNode in langRoot.ChildNodes)
        {
          if (xmlNode.NodeType == XmlNodeType.Element)
          {
            XmlAttributeCollection xmlAttrColl = xmlNode.Attributes;
            if (xmlAttrColl != null && xmlAttrColl["id"] != null)
            {
              Language lng = new Language();
              lng.Name = xmlNode.InnerText;
              lng.ID = xmlAttrColl["id"].Value;
              languages.Add(lng);
            }
          }
        }
      }
      // Until this runs LanguageList is null and both language setters do nothing.
      LanguageList = languages;
    }

    // Overwrites previously load languages.
    private void LoadViewGroup(XmlDocument xmlDoc, ViewGroup viewGroup)
    {
      // Each load replaces the group's dictionary instead of merging into it, so texts from an
      // earlier load are dropped. A group without a case stays null and is skipped.
      Dictionary<string, string> nodeDict = null;

      switch (viewGroup)
      {
        case ViewGroup.Application:
          m_DictApp = nodeDict = new Dictionary<string, string>(10);
          break;
        case ViewGroup.MainView:
          m_DictMain = nodeDict = new Dictionary<string, string>(10);
          break;
        case ViewGroup.TerminalView:
          m_DictTerminal = nodeDict = new Dictionary<string, string>(10);
          break;
        case ViewGroup.Dialogs:
          m_DictDialog = nodeDict = new Dictionary<string, string>(10);
          break;
        case ViewGroup.ErrorMsgs:
          m_DictError = nodeDict = new Dictionary<string, string>(10);
          break;
        default:
          break;
      }

      if (nodeDict != null)
      {
        foreach (SubGroup subGroup in Enum.GetValues(typeof(SubGroup)))
        {
          // Keys are the path of element names joined together. For
          // /EVVOZO/Dialogs/PortConfig/Baud/EN with text "Baud rate" the key is
          // "DialogsPortConfigBaudEN". This matches the key GetText builds only when the innermost
          // element is named with the language ID.
          string nodeName = viewGroup.ToString() + subGroup.ToString();
          XmlNode xmlNode = xmlDoc.SelectSingleNode(NODE_ROOT + viewGroup.ToString() + "/" + subGroup.ToString());
          if (xmlNode != null)
          {
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
              // Empty elements have no child nodes, so they add no key.
              if (node.NodeType == XmlNodeType.Element && node.HasChildNodes)
              {
                LoadSubList(node, nodeName + node.Name, nodeDict);
              }
            }
          }
        }
      }
    }

    private void LoadSubList(XmlNode xmlNode, string nodeName, Dictionary<string, string> dict)
    {
      // Element children extend the key path; text children store the value under the current
      // path. For a duplicate key the first value is kept and a message is shown.
      foreach (XmlNode node in xmlNode.ChildNodes)
      {
        if (node.NodeType == XmlNodeType.Element && node.HasChildNodes)
        {
          LoadSubList(node, nodeName + node.Name, dict);
        }
        else if (node.NodeType == XmlNodeType.Text)
        {
          if (dict.ContainsKey(nodeName))
            MessageBox.Show(Resources.ERR_DUP_LANG_KEY + " " + nodeName, Resources.APP_TITLE);
          else
            dict.Add(nodeName, node.InnerText);
        }
      }
    }

    /// <summary>
    /// An ID that is not in the list leaves the current language unchanged; the first match wins.
    /// </summary>
    public string ActiveLangID
    {
      get { return this.m_Language.ID; }
      set
      {
        if (this.LanguageList != null)
        {
          foreach (Language lng in this.LanguageList)
          {
            if (lng.ID.CompareTo(value) == 0)
            {
              this.m_Language = lng;
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Same lookup as ActiveLangID, but by display name.
    /// </summary>
    public string ActiveLanguage
    {
      get { return this.m_Language.Name; }
      set
      {
        if (this.LanguageList != null)
        {
          foreach (Language lng in this.LanguageList)
          {
            if (lng.Name.CompareTo(value) == 0)
            {
              this.m_Language = lng;
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Gets an IList with available languages
    /// </summary>
    public IList<Language> LanguageList { get; private set; }

    /// <summary>
    /// Returns the application language string for the given parameter
    /// </summary>
    /// <param name="subGroup">The view SubGroup enumeration entry</param>
    /// <param name="node"> xml attribute node to get exact text for</param>
    public string GetAppText(SubGroup subGroup, string node)
    {
      return GetText(ViewGroup.Application, subGroup, node);
    }

    /// <summary>
    /// Returns the main language string for the given parameters
    /// </summary>
    /// <param name="subGroup">The view SubGroup enumeration entry</param>
    /// <param name="node"> xml attribute node to get exact text for</param>
    public string GetMainText(SubGroup subGroup, string node)
    {
      return GetText(ViewGroup.MainView, subGroup, node);
    }

    /// <summary>
    /// Returns the terminal language string for the gievn parameter
    /// </summary>
    /// <param name="subGroup">The view SubGroup enumeration entry</param>
    /// <param name="node"> xml attribute node to get exact text for</param>
    public string GetTerminalText(SubGroup subGroup, string node)
    {
      return GetText(ViewGroup.TerminalView, subGroup, node);
    }

    /// <summary>
    /// Returns the dialog language string for the given parameters
    /// </summary>
    /// <param name="subGroup">The view SubGroup enumeration entry</param>
    /// <param name="node"> xml attribute node to get exact text for</param>
    public string GetDialogText(SubGroup subGroup, string node)
    {
      return GetText(ViewGroup.Dialogs, subGroup, node);
    }

    public string GetErrorText(SubGroup subGroup, string node)
    {
      return GetText(ViewGroup.ErrorMsgs, subGroup, node);
    }

    /// <summary>
    /// Returns the correct language string or the node if nothing found.
    /// </summary>
    private string GetText(ViewGroup viewGroup, SubGroup subGroup, string node)
    {
      string val;
      // GetDialogText(SubGroup.PortConfig, "Baud") with language EN looks up
      // "DialogsPortConfigBaudEN".
      string key = viewGroup.ToString() + subGroup.ToString() + node + this.m_Language.ID;

      switch (viewGroup)
      {
        case ViewGroup.Application:
          if (m_DictApp != null)
            if (m_DictApp.TryGetValue(key, out val))
              return TrimText(val);
          break;
        case ViewGroup.Dialogs:
          if (m_DictDialog != null)
            if (m_DictDialog.TryGetValue(key, out val))
              return TrimText(val);
          break;
        case ViewGroup.MainView:
          if (m_DictMain != null)
            if (m_DictMain.TryGetValue(key, out val))
              return TrimText(val);
          break;
        case ViewGroup.TerminalView:
          if (m_DictTerminal != null)
            if (m_DictTerminal.TryGetValue(key, out val))
              return TrimText(val);
          break;
        case ViewGroup.ErrorMsgs:
          if (m_DictError != null)
            if (m_DictError.TryGetValue(key, out val))
              return TrimText(val);
          break;
        default:
          break;
      }
      // was not found, remove language 2 lc chars from string end and first upper chars
      if (key.Length > 3)
      {
        // The fallback returns the key without the language ID, cut back to its last two
        // capitalised words. "DialogsPortConfigBaudEN" gives "ConfigBaud". Only the last two
        // characters are removed, so a longer language ID leaves characters behind. Index 0 is
        // never checked, so with fewer than two capitals after it the whole key is returned.
        key = key.Remove(key.Length - 2); // remove "EN"
        //find last but one upper case character
        int idx = key.Length - 1;
        int cnt = 0;
        while (idx > 0)
        {
          if (Char.IsUpper(key[idx]))
          {
            if (2 == (++cnt))
            {
              key = key.Remove(0, idx);
              break;
            }
          }
          --idx;
        }
      }
      return key;
    }

    /// <summary>
    /// The whole value is trimmed. Multi-line text also has each line trimmed and blank lines
    /// dropped, and the lines are joined with "\n". For example "  A \r\n\r\n  B " gives "A\nB".
    /// </summary>
    private string TrimText(string value)
    {
      string retVal = value.Trim();
      //check for multiline text and trim each line
      if (retVal.Contains("\n"))
      {
        string[] lines = retVal.Split(new char[] { '\n' });
        retVal = string.Empty;
        foreach (string line in lines)
        {
          if (!String.IsNullOrWhiteSpace(line)) //no white spaced allowed
          {
            if (retVal.Length > 0)
              retVal += "\n"; //new line only between valid lines
            retVal += line.Trim();//concatenate trimmed line
          }
        }
      }
      return retVal;
    }
    #endregion [ Public methods ]
  }
}
