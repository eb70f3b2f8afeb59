/*
 * Maps application settings onto an XML document held by the base class. Each property reads or
 * writes one node, addressed by a slash path built from the constants, and converts between the
 * node's text and a typed value. Getters fall back to a default when a node is missing or its text
 * can't be used, and some clamp or normalise the result. Enumerations are stored as single
 * characters or enum names, serial and TCP/IP modes as their own serialized strings, and passwords
 * as Base64. The NTRIP configuration list and the command history are replaced whole on each
 * write: the setter deletes the list node and rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml;
using EVVOZO.Commander.Terminal;
using EVVOZO.Commander.Dialogs.Ntrip;
using EVVOZO.Commander.Main;
using CoreNET;

namespace EVVOZO.Commander.Settings
{
    /// <summary>
    /// Keeps no settings in fields of its own. Every get reads the document again and every set
    /// changes it at once, so the next get sees a value that was just set.
    /// </summary>
    public class AppSettings : SettingsBase
    {
        #region constants

        /// <summary>
        /// Absolute paths below the root element, built by concatenation. For example,
        /// NODE_CONN_IN_SIMU_PATH becomes /settings/connections/input/simu/path.
        /// </summary>
        private const string NODE_ROOT = "/settings";
        // Connections => Input
        private const string NODE_CONNECTIONS = NODE_ROOT + "/connections";
        private const string NODE_CONN_INPUT = NODE_CONNECTIONS + "/input";
        private const string NODE_CONN_IN_TYPE = NODE_CONN_INPUT + "/type";
        private const string NODE_CONN_IN_SERIAL = NODE_CONN_INPUT + "/serial";
        private const string NODE_CONN_IN_TCPIP = NODE_CONN_INPUT + "/tcpip";
        private const string NODE_CONN_IN_SIMU = NODE_CONN_INPUT + "/simu";
        private const string NODE_CONN_IN_SIMU_PATH = NODE_CONN_IN_SIMU + "/path";
        private const string NODE_CONN_IN_SIMU_SPEED = NODE_CONN_IN_SIMU + "/speed";
        private const string NODE_CONN_IN_SIMU_REPLAY = NODE_CONN_IN_SIMU + "/replay";
        // Connections => Output
        private const string NODE_CONN_OUTPUT = NODE_CONNECTIONS + "/output";
        private const string NODE_CONN_OUT_PROVIDER = NODE_CONN_OUTPUT + "/provider";
        private const string NODE_CONN_OUT_PROV_USE = NODE_CONN_OUT_PROVIDER + "/active";
        private const string NODE_CONN_OUT_PROV_HEIGHT = NODE_CONN_OUT_PROVIDER + "/height";
        private const string NODE_CONN_OUT_VIRTUAL = NODE_CONN_OUTPUT + "/virtual";
        private const string NODE_CONN_OUT_VPORT_USE = NODE_CONN_OUT_VIRTUAL + "/active";
        private const string NODE_CONN_OUT_VPORT_NAME = NODE_CONN_OUT_VIRTUAL + "/name";
        private const string NODE_CONN_OUT_GGAONLY = NODE_CONN_OUT_VIRTUAL + "/gga-only";
        // Connections => Logging
        private const string NODE_CONN_LOGGING = NODE_CONNECTIONS + "/logging";
        private const string NODE_CONN_LOG_RAWDATA = NODE_CONN_LOGGING + "/rawdata";
        // Configurations
        private const string NODE_CONFIG = NODE_ROOT + "/configuration";
        private const string NODE_LANGUAGE = NODE_CONFIG + "/language";
        private const string NODE_MAIN_VIEW = NODE_CONFIG + "/main-view";
        private const string NODE_VIEW_POS_TOP = NODE_MAIN_VIEW + "/top";
        private const string NODE_VIEW_POS_LEFT = NODE_MAIN_VIEW + "/left";
        private const string NODE_VIEW_MAXIMIZED = NODE_MAIN_VIEW + "/full";
        private const string NODE_TINY_VIEW = NODE_CONFIG + "/tiny-view";
        private const string NODE_TINY_POS_TOP = NODE_TINY_VIEW + "/top";
        private const string NODE_TINY_POS_LEFT = NODE_TINY_VIEW + "/left";
        private const string NODE_TINY_APP_MODAL = NODE_TINY_VIEW + "/modal";
        private const string NODE_CFG_TERM = NODE_CONFIG + "/terminal";
        private const string NODE_CFG_TERM_GGA = NODE_CFG_TERM + "/gga";
        private const string NODE_CFG_TERM_GSA = NODE_CFG_TERM + "/gsa";
        private const string NODE_CFG_TERM_GST = NODE_CFG_TERM + "/gst";
        private const string NODE_CFG_TERM_RMC = NODE_CFG_TERM + "/rmc";
        /// <summary>
        /// A relative suffix, appended to each sentence node. For example, the GGA colour lives at
        /// /settings/configuration/terminal/gga/color.
        /// </summary>
        private const string NODE_CFG_COLOR = "/color";
        private const string NODE_CFG_COMMANDS = NODE_CONFIG + "/commands";
        private const string NODE_CFG_CMD_CRLF = NODE_CFG_COMMANDS + "/crlf";
        private const string NODE_CFG_CMD_SEARCH = NODE_CFG_COMMANDS + "/auto-search";
        private const string NODE_CFG_CMD_HISTORY = NODE_CFG_COMMANDS + "/history";
        private const string NODE_BUGFIXING = NODE_ROOT + "/bugfixing";
        private const string NODE_BUGFIX_LOG = NODE_BUGFIXING + "/logfile";
        // Transformations
        private const string NODE_TRANSFORM = NODE_ROOT + "/transform";
        private const string NODE_TRANS_ONLINE = NODE_TRANSFORM + "/online";
        private const string NODE_TRANS_LOCAL = NODE_TRANSFORM + "/local";
        private const string NODE_TRANS_LOCAL_USE = NODE_TRANS_LOCAL + "/active";
        private const string NODE_TRANS_LOCAL_NAME = NODE_TRANS_LOCAL + "/name";
        private const string NODE_TRANS_LOCAL_COUNTRY = NODE_TRANS_LOCAL + "/country";
        private const string NODE_TRANS_OFFSET = NODE_TRANSFORM + "/offset";
        private const string NODE_TRANS_OFFSET_USE = NODE_TRANS_OFFSET + "/active";
        private const string NODE_TRANS_OFFSET_NORTHING = NODE_TRANS_OFFSET + "/northing";
        private const string NODE_TRANS_OFFSET_EASTING = NODE_TRANS_OFFSET + "/easting";
        private const string NODE_TRANS_OFFSET_HEIGHT = NODE_TRANS_OFFSET + "/height";
        private const string NODE_TRANS_ANTENNA_HEIGHT = NODE_TRANSFORM + "/antenna";
        private const string NODE_TRANS_GEOID = NODE_TRANSFORM + "/geoid";
        private const string NODE_TRANS_GEOID_USE = NODE_TRANS_GEOID + "/active";
        private const string NODE_TRANS_GEOID_PATH = NODE_TRANS_GEOID + "/path";
        // NTRIP configuration
        private const string NODE_NTRIP = NODE_ROOT + "/ntrip";
        private const string NODE_NTRIP_FORWARD = NODE_NTRIP + "/forward";
        private const string NODE_NTRIP_FWD_TYPE = NODE_NTRIP_FORWARD + "/type";
        private const string NODE_NTRIP_FWD_MODE = NODE_NTRIP_FORWARD + "/mode";
        private const string NODE_NTRIP_SERVICE = NODE_NTRIP + "/service";
        // NTRIP automata
        private const string NODE_NTRIP_AUTOMATE = NODE_NTRIP + "/automate";
        /// <summary>
        /// These automation nodes hang directly off /settings/ntrip. A flag and a value are
        /// appended to each, giving for example /settings/ntrip/stop-fixpos/active and
        /// /settings/ntrip/stop-fixpos/time.
        /// </summary>
        private const string NODE_NTRIP_AUTOMATE_CONNECT = NODE_NTRIP + "/auto-connect";
        private const string NODE_NTRIP_AUTOMATE_STOPFIX = NODE_NTRIP + "/stop-fixpos";
        private const string NODE_NTRIP_AUTOMATE_RCTIME = NODE_NTRIP + "/reconnect-time";
        private const string NODE_NTRIP_AUTOMATE_RCDIST = NODE_NTRIP + "/reconnect-dist";
        private const string NODE_NTRIP_CFGLIST = NODE_NTRIP + "/user-cfglist";
        // For single value
        // Command input options
        private const string NODE_CMD_FILE = NODE_ROOT + "/command-file";
        // functionary keys
        private const string NODE_CFG_FUNC_KEYS = NODE_CFG_TERM + "/function-keys";
        // For node nmaes
        private const string NODE_CFG_FUNC_KEY_DEF = "/key";
        /// <summary>
        /// Leaf names with a leading slash. They are appended to the service path for the single
        /// NTRIP service. With the slash stripped by Substring(1), they also name the child
        /// elements of each entry in the NTRIP configuration list.
        /// </summary>
        private const string NODE_CFG_FUNC_KEY_CMD = "/command";
        private const string NODE_NTRIP_CFGNAME = "/name";
        private const string NODE_NTRIP_SERVER = "/server";
        private const string NODE_NTRIP_PORT = "/port";
        private const string NODE_NTRIP_MOUNT = "/mountpoint";
        private const string NODE_NTRIP_USER = "/user";
        private const string NODE_NTRIP_PWD = "/password";
        // For automate processing
        private const string NODE_GLOBAL_ACTIVE = "/active";
        private const string NODE_GLOBAL_TIME = "/time";
        private const string NODE_GLOBAL_DIST = "/distance";

        #endregion constants

        #region public settings

        public string ActiveLanguage 
        {
            // Falls back to an empty string when no language node exists yet.
            get { return GetStringValue(NODE_LANGUAGE, string.Empty); }
            set { SetStringValue(NODE_LANGUAGE, value); }
        }
        /// <summary>
        /// Checks only the left node. A document with a left value but no top value still reports
        /// true, and the top coordinate then reads as 0.
        /// </summary>
        public bool HasMainViewPosition => GetXmlNode(NODE_VIEW_POS_LEFT) != null;
        public Point MainViewPosition 
        {
            get 
            {
                int left = GetIntValue(NODE_VIEW_POS_LEFT, 0);
                int top = GetIntValue(NODE_VIEW_POS_TOP, 0);
                // Negative coordinates are clamped to 0. For example, stored left -8 and top 40
                // give (0, 40), and missing nodes also give 0.
                return new Point((left < 0) ? 0 : left, (top < 0) ? 0 : top);
            }
            set 
            {
                // The cast drops the fraction of the WPF coordinate, so an X of 120.7 is stored as
                // 120.
                SetIntValue(NODE_VIEW_POS_LEFT, (int)value.X);
                SetIntValue(NODE_VIEW_POS_TOP, (int)value.Y);
            }
        }
        public bool MainViewMaximized
        {
            // Defaults to true, so the main view starts maximized when the node is absent.
            get { return GetBooleanValue(NODE_VIEW_MAXIMIZED, true); }
            set { SetBooleanValue(NODE_VIEW_MAXIMIZED, value); }
        }

        public bool HasTinyViewPosition => GetXmlNode(NODE_TINY_POS_LEFT) != null;
        public Point TinyViewPosition
        {
            get
            {
                int left = GetIntValue(NODE_TINY_POS_LEFT, 0);
                int top = GetIntValue(NODE_TINY_POS_TOP, 0);
                // Same clamping as the main view: negative or missing coordinates become 0.
                return new Point((left < 0) ? 0 : left, (top < 0) ? 0 : top);
            }
            set
            {
                SetIntValue(NODE_TINY_POS_LEFT, (int)value.X);
                SetIntValue(NODE_TINY_POS_TOP, (int)value.Y);
            }
        }

        /// <summary>
        /// Persisted as one character: 'i' for Input, 's' for Serial, 'o' for Offline.
        /// </summary>
        public NtripModel.ForwardType NtripForwardType
        {
            get 
            {
                // input, offline, serial
                char mode = GetCharValue(NODE_NTRIP_FWD_TYPE, 'o');
                // A missing node yields the default 'o'. Any character other than 'i' or 's' also
                // maps to Offline.
                if (mode == 'i')
                {
                    return NtripModel.ForwardType.Input;
                }
                else if (mode == 's')
                {
                    return NtripModel.ForwardType.Serial;
                }
                else
                {
                    return NtripModel.ForwardType.Offline;
                }
            }
            set 
            {
                char type;
                if (value == NtripModel.ForwardType.Input)
                {
                    type = 'i';
                }
                else if (value == NtripModel.ForwardType.Serial)
                {
                    type = 's';
                }
                else
                {
                    // Any value other than Input or Serial is written as 'o', so reading it back
                    // gives Offline.
                    type = 'o';
                }
                SetCharValue(NODE_NTRIP_FWD_TYPE, type);
            }
        }

        public SerialMode NtripForwardMode
        {
            get
            {
                // A missing or empty node leaves a default-constructed SerialMode. Otherwise the
                // stored text is parsed by SerialMode's own Deserialize, which pairs with the
                // Serialize call in the setter.
                string strData = GetStringValue(NODE_NTRIP_FWD_MODE, string.Empty);
                SerialMode data = new SerialMode();
                if (strData.Length > 0)
                {
                    data.Deserialize(strData);
                }
                return data;
            }
            set
            {
                SetStringValue(NODE_NTRIP_FWD_MODE, value.Serialize());
            }
        }

        public string NtripServer
        {
            get
            {
                return GetStringValue(NODE_NTRIP_SERVICE + NODE_NTRIP_SERVER, string.Empty);
            }
            set
            {
                // The value is trimmed before it is stored, so callers must pass a non-null
                // string. The node is /settings/ntrip/service/server.
                SetStringValue(NODE_NTRIP_SERVICE + NODE_NTRIP_SERVER, value.Trim());
            }
        }
        
        public string NtripPort
        {
            get
            {
                return GetStringValue(NODE_NTRIP_SERVICE + NODE_NTRIP_PORT, string.Empty);
            }
            set
            {
                SetStringValue(NODE_NTRIP_SERVICE + NODE_NTRIP_PORT, value.Trim());
            }
        }
        
        public string NtripMount
        {
            get
            {
                return GetStringValue(NODE_NTRIP_SERVICE + NODE_NTRIP_MOUNT, string.Empty);
            }
            set
            {
                SetStringValue(NODE_NTRIP_SERVICE + NODE_NTRIP_MOUNT, value.Trim());
            }
        }
        
        public string NtripUser
        {
            get
            {
                return GetStringValue(NODE_NTRIP_SERVICE + NODE_NTRIP_USER, string.Empty);
            }
            set
            {
                SetStringValue(NODE_NTRIP_SERVICE + NODE_NTRIP_USER, value.Trim());
            }
        }
        
        /// <summary>
        /// Stored as Base64 of the password's ASCII bytes. The getter trims the text and decodes
        /// it. Convert.FromBase64String throws FormatException if the node holds text that isn't
        /// valid Base64.
        /// </summary>
        public string NtripPassword
        {
            get
            {
                string pwdSerial = GetStringValue(NODE_NTRIP_SERVICE + NODE_NTRIP_PWD, string.Empty).Trim();
                if (pwdSerial.Length > 0)
                {
                    // Encoding.ASCII turns non-ASCII characters into '?' when encoding, so such
                    // characters don't survive a round trip.
                    return Encoding.ASCII.GetString(Convert.FromBase64String(pwdSerial));
                }
                return string.Empty;
            }
            set
            {
                string pwd = value.Trim();
                // A whitespace-only password is stored as empty text; otherwise the trimmed text
                // is Base64-encoded.
                SetStringValue(NODE_NTRIP_SERVICE + NODE_NTRIP_PWD, 
                    (pwd.Length == 0) ? string.Empty : 
                    Convert.ToBase64String(Encoding.ASCII.GetBytes(pwd)));
            }
        }

        /// <summary>
        /// The getter builds a new list on every call. Editing the returned list changes nothing
        /// until it is assigned back through the setter.
        /// </summary>
        public IList<NtripCfg> NtripCfgList
        {
            get
            {
                List<NtripCfg> list = new List<NtripCfg>();
                XmlNode nodes = GetXmlNode(NODE_NTRIP_CFGLIST);
                if (nodes != null && nodes.HasChildNodes)
                {
                    // Reads every child of the list node in document order, whatever its element
                    // name.
                    foreach (XmlNode node in nodes.ChildNodes)
                    {
                        NtripCfg cfg = new NtripCfg("");
                        // Substring(1) strips the leading slash, turning "/name" into "name", so
                        // the lookup is relative to the current entry. A missing child gives an
                        // empty string.
                        XmlNode xNode = node.SelectSingleNode(NODE_NTRIP_CFGNAME.Substring(1));
                        cfg.Name = (xNode != null) ? xNode.InnerText.Trim() : string.Empty;
                        xNode = node.SelectSingleNode(NODE_NTRIP_SERVER.Substring(1));
                        cfg.Server = (xNode != null) ? xNode.InnerText.Trim() : string.Empty;
                        xNode = node.SelectSingleNode(NODE_NTRIP_PORT.Substring(1));
                        cfg.Port = (xNode != null) ? xNode.InnerText.Trim() : string.Empty;
                        xNode = node.SelectSingleNode(NODE_NTRIP_MOUNT.Substring(1));
                        cfg.Mountpoint = (xNode != null) ? xNode.InnerText.Trim() : string.Empty;
                        xNode = node.SelectSingleNode(NODE_NTRIP_USER.Substring(1));
                        cfg.User = (xNode != null) ? xNode.InnerText.Trim() : string.Empty;
                        xNode = node.SelectSingleNode(NODE_NTRIP_PWD.Substring(1));
                        // Uses the same Base64/ASCII decoding as NtripPassword. A missing or
                        // whitespace-only password node gives an empty string.
                        cfg.Password = string.IsNullOrWhiteSpace((xNode != null) ? xNode.InnerText : null) ? string.Empty 
                            : Encoding.ASCII.GetString(Convert.FromBase64String(xNode.InnerText.Trim()));
                        // Entries without a name are skipped. A blank-named entry written by the
                        // setter therefore disappears on the next read.
                        if (cfg.Name.Length > 0) // name must given
                        {
                            list.Add(cfg);
                        }
                    }
                }
                return list;
            }
            set 
            {
                // Removes the old list first, so the stored entries end up exactly in the order of
                // the assigned sequence.
                RemoveXmlNode(NODE_NTRIP_CFGLIST);
                XmlNode nodes = GetNewXmlNode(NODE_NTRIP_CFGLIST);
                // If the new list node can't be created, nothing is written, and the previous list
                // has already been removed.
                if (nodes != null)
                {
                    foreach (NtripCfg cfg in value)
                    {
                        // Each entry becomes a "config" element with six children in a fixed
                        // order: name, server, port, mountpoint, user, password. Name, Server,
                        // Port, Mountpoint and User must be non-null because Trim is called on
                        // them.
                        XmlNode node = nodes.AppendChild(m_XmlDoc.CreateElement("config"));
                        if (node != null)
                        {
                            XmlNode xNode = node.AppendChild(m_XmlDoc.CreateElement(NODE_NTRIP_CFGNAME.Substring(1)));
                            if (xNode != null)
                            {
                                xNode.InnerText = cfg.Name.Trim();   // name must given
                            }
                            xNode = node.AppendChild(m_XmlDoc.CreateElement(NODE_NTRIP_SERVER.Substring(1)));
                            if (xNode != null)
                            {
                                xNode.InnerText = cfg.Server.Trim();
                            }
                            xNode = node.AppendChild(m_XmlDoc.CreateElement(NODE_NTRIP_PORT.Substring(1)));
                            if (xNode != null)
                            {
                                xNode.InnerText = cfg.Port.Trim();
                            }
                            xNode = node.AppendChild(m_XmlDoc.CreateElement(NODE_NTRIP_MOUNT.Substring(1)));
                            if (xNode != null)
                            {
                                xNode.InnerText = cfg.Mountpoint.Trim();
                            }
                            xNode = node.AppendChild(m_XmlDoc.CreateElement(NODE_NTRIP_USER.Substring(1)));
                            if (xNode != null)
                            {
                                xNode.InnerText = cfg.User.Trim();
                            }
                            xNode = node.AppendChild(m_XmlDoc.CreateElement(NODE_NTRIP_PWD.Substring(1)));
                            if (xNode != null)
                            {
                                // A null or whitespace password is stored as empty text. Otherwise
                                // the trimmed password is Base64-encoded, mirroring the decoding
                                // in the getter.
                                xNode.InnerText = string.IsNullOrWhiteSpace(cfg.Password) ? string.Empty : 
                                    Convert.ToBase64String(Encoding.ASCII.GetBytes(cfg.Password.Trim()));
                            }
                        }
                    }
                }
            }
        }

        public bool NtripAutoConnect
        {
            // Stored directly at /settings/ntrip/auto-connect, with no separate flag node.
            get { return GetBooleanValue(NODE_NTRIP_AUTOMATE_CONNECT, false); }
            set { SetBooleanValue(NODE_NTRIP_AUTOMATE_CONNECT, value); }
        }

        public bool NtripAutoStopFix
        {
            get { return GetBooleanValue(NODE_NTRIP_AUTOMATE_STOPFIX + NODE_GLOBAL_ACTIVE, false); }
            set { SetBooleanValue(NODE_NTRIP_AUTOMATE_STOPFIX + NODE_GLOBAL_ACTIVE, value); }
        }

        public ushort NtripAutoStopFixValue
        {
            // An unsigned 16-bit value (0 to 65535) under the "time" suffix. It is 0 when absent.
            get { return GetUInt16Value(NODE_NTRIP_AUTOMATE_STOPFIX + NODE_GLOBAL_TIME, 0); }
            set { SetUInt16Value(NODE_NTRIP_AUTOMATE_STOPFIX + NODE_GLOBAL_TIME, value); }
        }

        public bool NtripReconnectTime
        {
            get { return GetBooleanValue(NODE_NTRIP_AUTOMATE_RCTIME + NODE_GLOBAL_ACTIVE, false); }
            set { SetBooleanValue(NODE_NTRIP_AUTOMATE_RCTIME + NODE_GLOBAL_ACTIVE, value); }
        }

        public ushort NtripReconnectTimeValue
        {
            get { return GetUInt16Value(NODE_NTRIP_AUTOMATE_RCTIME + NODE_GLOBAL_TIME, 0); }
            set { SetUInt16Value(NODE_NTRIP_AUTOMATE_RCTIME + NODE_GLOBAL_TIME, value); }
        }

        public bool NtripReconnectDist
        {
            get { return GetBooleanValue(NODE_NTRIP_AUTOMATE_RCDIST + NODE_GLOBAL_ACTIVE, false); }
            set { SetBooleanValue(NODE_NTRIP_AUTOMATE_RCDIST + NODE_GLOBAL_ACTIVE, value); }
        }

        public ushort NtripReconnectDistValue
        {
            // The distance threshold is stored under the "distance" suffix, not "time".
            get { return GetUInt16Value(NODE_NTRIP_AUTOMATE_RCDIST + NODE_GLOBAL_DIST, 0); }
            set { SetUInt16Value(NODE_NTRIP_AUTOMATE_RCDIST + NODE_GLOBAL_DIST, value); }
        }

        /// <summary>
        /// Persisted as one character: 'c' for Serial, 't' for TcpIp, 'f' for File.
        /// </summary>
        public TerminalModel.ConnectType TerminalInputType
        {
            get 
            {
                // possible values: c = com port; t = tcpip; f = file 
                char type = GetCharValue(NODE_CONN_IN_TYPE, 'o');
                // The missing-node default 'o' matches none of the cases, so an unset input type
                // reads as Invalid, as does any unknown character.
                if (type == 'c')
                {
                    return TerminalModel.ConnectType.Serial;
                }
                else if (type == 't')
                {
                    return TerminalModel.ConnectType.TcpIp;
                }
                else if (type == 'f')
                {
                    return TerminalModel.ConnectType.File;
                }
                else
                {
                    return TerminalModel.ConnectType.Invalid;
                }
            }
            set 
            {
                char type;
                if (value == TerminalModel.ConnectType.Serial)
                {
                    type = 'c';
                }
                else if (value == TerminalModel.ConnectType.TcpIp)
                {
                    type = 't';
                }
                else if (value == TerminalModel.ConnectType.File)
                {
                    type = 'f';
                }
                else
                {
                    // Invalid, or any other value, is written as 'o', which reads back as Invalid.
                    type = 'o';
                }
                SetCharValue(NODE_CONN_IN_TYPE, type);
            }
        }
       
        public SerialMode TerminalInputSerial 
        {
            get 
            {
                string strData = GetStringValue(NODE_CONN_IN_SERIAL, string.Empty);
                SerialMode data = new SerialMode();
                if (strData.Length > 0)
                {
                    data.Deserialize(strData);
                }
                return data;
            }
            set 
            {
                SetStringValue(NODE_CONN_IN_SERIAL, value.Serialize());
            }
        }
        
        public TcpIpMode TerminalInputTcpIp
        {
            get
            {
                string strData = GetStringValue(NODE_CONN_IN_TCPIP, string.Empty);
                TcpIpMode data = new TcpIpMode();
                if (strData.Length > 0)
                {
                    data.Deserialize(strData);
                }
                // A zero timeout is replaced by 2000, whether it comes from a missing node or from
                // a stored zero. Callers never see 0 here, even after assigning a mode with
                // timeout 0.
                if (data.ConnectTimeout == 0)
                {
                    data.ConnectTimeout = 2000;
                }
                return data;
            }
            set
            {
                SetStringValue(NODE_CONN_IN_TCPIP, value.Serialize());
            }
        }

        public string TerminalInputSimuPath
        {
            get { return GetStringValue(NODE_CONN_IN_SIMU_PATH, string.Empty); }
            set { SetStringValue(NODE_CONN_IN_SIMU_PATH, value.Trim()); }
        }
        
        public int TerminalInputSimuSpeed
        {
            get 
            { 
                int speed = GetIntValue(NODE_CONN_IN_SIMU_SPEED, 10);
                // Only 1 to 100 inclusive is accepted. A stored 0 or 250 reads as 10, and a
                // missing node also gives 10.
                if (speed >= 1 && speed <= 100) return speed;
                return 10;
            }
            set 
            {
                // The setter applies the same range check, so an out-of-range value such as 150 is
                // stored as 10, not clamped to 100.
                int speed = (value >= 1 && value <= 100) ? value : 10;
                SetIntValue(NODE_CONN_IN_SIMU_SPEED, speed); 
            }
        }
        
        public bool TerminalInputSimuReplay 
        {
            get { return GetBooleanValue(NODE_CONN_IN_SIMU_REPLAY, false); }
            set { SetBooleanValue(NODE_CONN_IN_SIMU_REPLAY, value); }
        }
        
        public bool NmeaOutputProviderUse
        {
            get { return GetBooleanValue(NODE_CONN_OUT_PROV_USE, false); }
            set { SetBooleanValue(NODE_CONN_OUT_PROV_USE, value); }
        }
        
        public ForwardHeight NmeaOutputProviderHeight
        {
            get
            {
                // Stored as the enum member's name. Enum.TryParse also accepts numeric text. A
                // missing or unparsable value falls back to Ellipsoidal.
                if (Enum.TryParse<ForwardHeight>(GetStringValue(NODE_CONN_OUT_PROV_HEIGHT, string.Empty), out ForwardHeight data))
                {
                    return data;
                }
                return ForwardHeight.Ellipsoidal;
            }
            set { SetStringValue(NODE_CONN_OUT_PROV_HEIGHT, value.ToString()); }
        }
        
        public bool NmeaOutputVPortUse
        {
            get { return GetBooleanValue(NODE_CONN_OUT_VPORT_USE, false); }
            set { SetBooleanValue(NODE_CONN_OUT_VPORT_USE, value); }
        }
        
        public string NmeaOutputVPortName
        {
            get { return GetStringValue(NODE_CONN_OUT_VPORT_NAME, string.Empty); }
            set { SetStringValue(NODE_CONN_OUT_VPORT_NAME, value.Trim()); }
        }
        
        public bool NmeaOutputGGAOnly
        {
            get { return GetBooleanValue(NODE_CONN_OUT_GGAONLY, false); }
            set { SetBooleanValue(NODE_CONN_OUT_GGAONLY, value); }
        }
        
        public string RawDataLogPath
        {
            get { return GetStringValue(NODE_CONN_LOG_RAWDATA, string.Empty); }
            set { SetStringValue(NODE_CONN_LOG_RAWDATA, value); }
        }

        public string GGAColor
        {
            // The colour text is stored and returned unchanged; its format is left to the caller.
            // An empty string means no colour is stored.
            get { return GetStringValue(NODE_CFG_TERM_GGA + NODE_CFG_COLOR, string.Empty); }
            set { SetStringValue(NODE_CFG_TERM_GGA + NODE_CFG_COLOR, value); }
        }
        
        public string GSAColor
        {
            get { return GetStringValue(NODE_CFG_TERM_GSA + NODE_CFG_COLOR, string.Empty); }
            set { SetStringValue(NODE_CFG_TERM_GSA + NODE_CFG_COLOR, value); }
        }
        
        public string GSTColor
        {
            get { return GetStringValue(NODE_CFG_TERM_GST + NODE_CFG_COLOR, string.Empty); }
            set { SetStringValue(NODE_CFG_TERM_GST + NODE_CFG_COLOR, value); }
        }
        
        public string RMCColor
        {
            get { return GetStringValue(NODE_CFG_TERM_RMC + NODE_CFG_COLOR, string.Empty); }
            set { SetStringValue(NODE_CFG_TERM_RMC + NODE_CFG_COLOR, value); }
        }
        
        /// <summary>
        /// Only the characters 'c', 'l' and 'b' are persisted, never these numeric values.
        /// </summary>
        public enum CmdCrLf
        {
            CrOnly = 0x00,
            LfOnly = 0x01,
            CrAndLf = 0x02,
        }

        public CmdCrLf CommandCrLf
        {
            get
            {
                // The default 'b', and any character other than 'l' or 'c', read as CrAndLf.
                char val = GetCharValue(NODE_CFG_CMD_CRLF, 'b');
                if (val == 'l')
                {
                    return CmdCrLf.LfOnly;
                }
                else if (val == 'c')
                {
                    return CmdCrLf.CrOnly;
                }
                return CmdCrLf.CrAndLf;
            }
            set
            {
                if (value == CmdCrLf.CrOnly)
                {
                    SetCharValue(NODE_CFG_CMD_CRLF, 'c');
                }
                else if (value == CmdCrLf.LfOnly)
                {
                    SetCharValue(NODE_CFG_CMD_CRLF, 'l');
                }
                else
                {
                    SetCharValue(NODE_CFG_CMD_CRLF, 'b');
                }
            }
        }
        
        public bool CommandAutoSearch
        {
            // Defaults to true when the node is absent.
            get { return GetBooleanValue(NODE_CFG_CMD_SEARCH, true); }
            set { SetBooleanValue(NODE_CFG_CMD_SEARCH, value); }
        }

        public RTCMFixModes TransformOnlineMode
        {
            get 
            {
                // Stored as the enum name, like NmeaOutputProviderHeight. A missing or unparsable
                // value falls back to Off.
                if (Enum.TryParse<RTCMFixModes>(
                    GetStringValue(NODE_TRANS_ONLINE, string.Empty), out RTCMFixModes data))
                {
                    return data;
                }
                return RTCMFixModes.Off;
            }
            set { SetStringValue(NODE_TRANS_ONLINE, value.ToString()); }
        }
        
        public bool UseTransformLocal
        {
            get { return GetBooleanValue(NODE_TRANS_LOCAL_USE, false); }
            set { SetBooleanValue(NODE_TRANS_LOCAL_USE, value); }
        }
        
        public string TransformLocalSystem
        {
            get { return GetStringValue(NODE_TRANS_LOCAL_NAME, string.Empty); }
            set { SetStringValue(NODE_TRANS_LOCAL_NAME, value); }
        }
        
        public string TransformLocalCountry
        {
            get { return GetStringValue(NODE_TRANS_LOCAL_COUNTRY, string.Empty); }
            set { SetStringValue(NODE_TRANS_LOCAL_COUNTRY, value); }
        }
        
        public bool UseTransformOffset
        {
            get { return GetBooleanValue(NODE_TRANS_OFFSET_USE, false); }
            set { SetBooleanValue(NODE_TRANS_OFFSET_USE, value); }
        }
        
        public int TransformOffsetNorthing
        {
            // Stored as plain integers that default to 0. No unit or scaling is applied here.
            get { return GetIntValue(NODE_TRANS_OFFSET_NORTHING, 0); }
            set { SetIntValue(NODE_TRANS_OFFSET_NORTHING, value); }
        }
        
        public int TransformOffsetEasting
        {
            get { return GetIntValue(NODE_TRANS_OFFSET_EASTING, 0); }
            set { SetIntValue(NODE_TRANS_OFFSET_EASTING, value); }
        }
        
        public int TransformOffsetHeight
        {
            get { return GetIntValue(NODE_TRANS_OFFSET_HEIGHT, 0); }
            set { SetIntValue(NODE_TRANS_OFFSET_HEIGHT, value); }
        }
        
        public int TransformAntennaHeight
        {
            get { return GetIntValue(NODE_TRANS_ANTENNA_HEIGHT, 0); }
            set { SetIntValue(NODE_TRANS_ANTENNA_HEIGHT, value); }
        }
        
        public bool UseGeoidFile
        {
            get { return GetBooleanValue(NODE_TRANS_GEOID_USE, false); }
            set { SetBooleanValue(NODE_TRANS_GEOID_USE, value); }
        }
        
        public string GeoidFilePath
        {
            get { return GetStringValue(NODE_TRANS_GEOID_PATH, string.Empty); }
            set { SetStringValue(NODE_TRANS_GEOID_PATH, value); }
        }
        
        public bool WriteTraceLog
        {
            get { return GetBooleanValue(NODE_BUGFIX_LOG, false); }
            set { SetBooleanValue(NODE_BUGFIX_LOG, value); }
        }
        
        public bool TinyAppModal
        {
            // Defaults to true when the node is absent.
            get { return GetBooleanValue(NODE_TINY_APP_MODAL, true); }
            set { SetBooleanValue(NODE_TINY_APP_MODAL, value); }
        }

        /// <summary>
        /// Returns the command for function key index inx and sets funcKey to its key text. Both
        /// are null unless both nodes exist. An index of 0 reads
        /// /settings/configuration/terminal/function-keys/F1. There is no range check, so index 9
        /// reads F10, which SetFunctionKey never writes.
        /// </summary>
        public string GetFunctionKey(byte inx, out string funcKey)
        {
            funcKey = null;
            string node = NODE_CFG_FUNC_KEYS + string.Format("/F{0}", inx + 1);
            // Passing null as the default tells an absent node apart from one holding an empty
            // command, which counts as set.
            string funcCmd = GetStringValue(node + NODE_CFG_FUNC_KEY_CMD, null);
            if (funcCmd != null) // function key command must be set at least (can be empty)
            {
                funcKey = GetStringValue(node + NODE_CFG_FUNC_KEY_DEF, null);
                // If the key node is missing, the command is discarded, so the caller gets null
                // back and funcKey stays null.
                if (funcKey == null)  // corresponding function key must be set
                {
                    funcCmd = null;
                }
            }

            return funcCmd;
        }

        public void SetFunctionKey(byte inx, string funcKey, string funcCmd)
        {
            // Only indices 0 to 5 are written, to F1 through F6. Any other index is ignored
            // without error.
            if (inx >= 0 && inx < 6)
            {
                string node = NODE_CFG_FUNC_KEYS + string.Format("/F{0}", inx + 1);
                SetStringValue(node + NODE_CFG_FUNC_KEY_DEF, funcKey);
                SetStringValue(node + NODE_CFG_FUNC_KEY_CMD, funcCmd);
            }
        }
        
        /// <summary>
        /// Returns the trimmed text of every child in document order, ignoring element names. A
        /// missing or empty history gives a new empty list.
        /// </summary>
        public IList<string> GetCommandHistory()
        {
            XmlNode node = GetXmlNode(NODE_CFG_CMD_HISTORY);
            if (node != null && node.HasChildNodes)
            {
                List<string> list = new List<string>(node.ChildNodes.Count);
                foreach (XmlNode cmd in node.ChildNodes)
                {
                    list.Add(cmd.InnerText.Trim());
                }
                return list;
            }
            else
            {
                return new List<string>();
            }
        }

        public void SetCommandHistory(IList<string> list)
        {
            // The whole history is deleted before rewriting. If GetNewXmlNode returns null,
            // nothing is written and the old entries stay deleted.
            RemoveXmlNode(NODE_CFG_CMD_HISTORY);
            XmlNode node = GetNewXmlNode(NODE_CFG_CMD_HISTORY);
            if (node != null)
            {
                int i = 0;
                foreach (string cmd in list)
                {
                    // ++i runs before formatting, so entries are named Cmd1, Cmd2, and so on. The
                    // getter relies only on their order, not on these names.
                    SetStringValue(string.Format("{0}/Cmd{1}", NODE_CFG_CMD_HISTORY, ++i), cmd);
                }
            }
        }
        
        public string CommandFile
        {
            get { return GetStringValue(NODE_CMD_FILE, string.Empty); }
            set { SetStringValue(NODE_CMD_FILE, value); }
        }

        public override bool Load(string configPath, bool showErrMsg)
        {
            string cfgPath = configPath;
            // Null or empty paths fall back to the application's default settings path. A
            // whitespace-only path is passed through unchanged to the base loader.
            if (string.IsNullOrEmpty(cfgPath))
            {
                cfgPath = MainApp.AppSettingsXmlPath;
            }
            return base.Load(cfgPath, showErrMsg);
        }

        #endregion public settings
    }
}
