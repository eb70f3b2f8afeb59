/*
 * Keeps application settings in an XML document and reads and writes typed values by XPath.
 * SettingsBase holds the document. Its getters return a caller default when a node is missing or
 * cannot be parsed, and its setters create any missing elements along the path before writing
 * text. AppSettings maps the connection input type, the serial string and the replay file path to
 * nodes under /settings/connections/input, and loads and saves at MainApp.SettingsXmlPath. Changes
 * live only in memory until Save is called.
 */
using System;
using System.Globalization;
using System.Xml;

namespace GnssLocCfg.Sources
{
	public class SettingsBase
	{
		protected XmlDocument m_XmlDoc;

		public SettingsBase()
		{
			m_XmlDoc = new XmlDocument();
		}
		/// <summary>
		/// Uses the invariant culture, so "1.5" parses the same in every locale. Unparseable text
		/// gives 0.0, not a caller default.
		/// </summary>
		internal Double ParseDouble(string fmtValue)
		{
			System.IFormatProvider iProvider = CultureInfo.InvariantCulture.NumberFormat;
			Double val;
			if (!Double.TryParse(fmtValue, NumberStyles.Any, iProvider, out val))
				val = 0.0;
			return val;
		}
		internal string FormatDouble(Double value, int precision)
		{
			// The precision sets the number of zeros after the point. For example, precision 3
			// builds "{0:0.000}", which turns 1.23456 into "1.235". A precision of zero or less
			// rounds to a whole number.
			string fmtStr = "{0:0";
			if (precision > 0)
				fmtStr += '.' + (new string('0', precision));

			System.IFormatProvider iProvider = CultureInfo.InvariantCulture.NumberFormat;
			return String.Format(iProvider, fmtStr + '}', value);
		}
		public virtual bool Load(string configPath, bool showErrMsg)
		{
			try
			{
				m_XmlDoc.Load(configPath);
			}
			catch (Exception ex)
			{
				if (showErrMsg)
					System.Windows.MessageBox.Show(ex.Message, Properties.Resources.APP_TITLE);
			}
			// After a failed load, or a file with no content, the document is empty. It gets an
			// XML declaration so that later setters can add a root element after it, and false is
			// returned.
			if (m_XmlDoc.FirstChild == null)
			{
				XmlDeclaration xmldecl = m_XmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
				m_XmlDoc.AppendChild(xmldecl);
				return false;
			}
			return true;
		}
		public virtual void Save(string configPath)
		{
			try
			{
				m_XmlDoc.Save(configPath);
			}
			catch (Exception ex)
			{
				System.Windows.MessageBox.Show(ex.Message, Properties.Resources.APP_TITLE);
			}
		}
		/// <summary>
		/// Walks a path such as "/settings/connections/input/type", skipping empty segments. The
		/// first segment must match the document element; if there is no root yet, it is created.
		/// If the existing root has another name, null is returned and the setter writes nothing.
		/// Each later segment reuses the first child with that name, or appends a new one.
		/// </summary>
		protected XmlNode GetNewXmlNode(string xPath)
		{
			XmlNode node = null;
			foreach (string segment in xPath.Split('/'))
			{
				if (segment.Length > 0)
				{
					if (node == null)
					{
						node = m_XmlDoc.DocumentElement;
						if (node == null)
							node = m_XmlDoc.AppendChild(m_XmlDoc.CreateElement(segment));
						else if (node.Name != segment)
							return null;
					}
					else
					{
						XmlNode childNode = node.SelectSingleNode(segment);
						if (childNode == null)
							childNode = node.AppendChild(m_XmlDoc.CreateElement(segment));
						node = childNode;
					}
				}
			}
			return node;
		}
		protected XmlNode GetXmlNode(string path)
		{
			return m_XmlDoc.SelectSingleNode(path);
		}
		protected void RemoveXmlNode(string path)
		{
			// RemoveAll clears the node's children and attributes but leaves the element itself in
			// place.
			XmlNode node = m_XmlDoc.SelectSingleNode(path);
			if(node != null)
				node.RemoveAll();
		}
		protected bool GetBooleanValue(string nodeName, bool defaultValue)
		{
			bool value = defaultValue;
			XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
			if (node != null)
			{
				if (!Boolean.TryParse(node.InnerText.Trim(), out value))
					value = defaultValue;
			}
			return value;
		}
		protected void SetBooleanValue(string nodeName, bool value)
		{
			XmlNode node = GetNewXmlNode(nodeName);
			if (node != null)
				node.InnerText = value.ToString();
		}
		protected void SetDoubleValue(string nodeName, double value, int precision)
		{
			XmlNode node = GetNewXmlNode(nodeName);
			if (node != null)
				node.InnerText = FormatDouble(value, precision);
		}
		protected double GetDoubleValue(string nodeName, double defaultValue)
		{
			Double value = defaultValue;
			XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
			if (node != null)
				value = ParseDouble(node.InnerText);
			return value;
		}
		protected char GetCharValue(string nodeName, char defaultValue)
		{
			char value = defaultValue;
			XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
			// Only the first character is returned, and the text is not trimmed first.
			if (node != null && node.InnerText.Length > 0)
				value = node.InnerText[0];
			return value;
		}
		protected void SetCharValue(string nodeName, char value)
		{
			XmlNode node = GetNewXmlNode(nodeName);
			if (node != null)
				node.InnerText = value.ToString();
		}
		protected string GetStringValue(string nodeName, string defaultValue)
		{
			string value = defaultValue;
			XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
			if (node != null)
			{
				value = node.InnerText.Trim();
				// Repeatedly collapses runs of spaces, so "a   b" becomes "a b". Then one space
				// after each newline is removed.
				while (value.IndexOf("  ") > 0)
					value = value.Replace("  ", " ");
				if (value.IndexOf('\n') > 0)
					value = value.Replace("\n ", "\n");
			}
			return value;
		}
		protected void SetStringValue(string nodeName, string value)
		{
			XmlNode node = GetNewXmlNode(nodeName);
			if (node != null)
				node.InnerText = (value == null) ? string.Empty : value.Trim();
		}
		protected UInt16 GetUInt16Value(string nodeName, UInt16 defaultValue)
		{
			UInt16 value = defaultValue;
			XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
			if (node != null)
			{
				if (!UInt16.TryParse(node.InnerText, out value))
					value = defaultValue;
			}
			return value;
		}
		protected void SetUInt16Value(string nodeName, UInt16 value)
		{
			XmlNode node = GetNewXmlNode(nodeName);
			if (node != null)
				node.InnerText = value.ToString();
		}
		protected UInt32 GetUInt32Value(string nodeName, UInt32 defaultValue)
		{
			UInt32 value = defaultValue;
			XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
			if (node != null)
			{
				if (!UInt32.TryParse(node.InnerText, out value))
					value = defaultValue;
			}
			return value;
		}
		protected void SetUInt32Value(string nodeName, UInt32 value)
		{
			XmlNode node = GetNewXmlNode(nodeName);
			if (node != null)
				node.InnerText = value.ToString();
		}
		protected Int32 GetIntValue(string nodeName, Int32 defaultValue)
		{
			Int32 value = defaultValue;
			XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
			if (node != null)
			{
				if (!Int32.TryParse(node.InnerText, out value))
					value = defaultValue;
			}
			return value;
		}
		protected void SetIntValue(string nodeName, Int32 value)
		{
			XmlNode node = GetNewXmlNode(nodeName);
			if (node != null)
				node.InnerText = value.ToString();
		}
	}

	public class AppSettings : SettingsBase
	{
		public enum ConnectType { Invalid = 0, Serial, File, TcpIp }

		private const string NODE_ROOT = "/settings";
		private const string NODE_CONNECTIONS = NODE_ROOT + "/connections";
		private const string NODE_CONN_INPUT = NODE_CONNECTIONS + "/input";
		private const string NODE_CONN_IN_TYPE = NODE_CONN_INPUT + "/type";
		private const string NODE_CONN_IN_SERIAL = NODE_CONN_INPUT + "/serial";
		private const string NODE_CONN_IN_SIMU = NODE_CONN_INPUT + "/simu";
		private const string NODE_CONN_IN_SIMU_PATH = NODE_CONN_IN_SIMU + "/path";

		public ConnectType InputType
		{
			get
			{
				// A missing or empty type node falls back to 'o', which maps to Invalid like any
				// other unknown letter.
				char cid = GetCharValue(NODE_CONN_IN_TYPE, 'o');
				switch (cid)
				{
					case 'c':
						return ConnectType.Serial;
					case 't':
						return ConnectType.TcpIp;
					case 'f':
						return ConnectType.File;
					default:
						return ConnectType.Invalid;
				}
			}
			set
			{
				char cid;
				switch (value)
				{
					case ConnectType.Serial:
						cid = 'c';
						break;
					case ConnectType.TcpIp:
						cid = 't';
						break;
					case ConnectType.File:
						cid = 'f';
						break;
					default:
						// Invalid is written as 'o', which reads back as Invalid.
						cid = 'o';
						break;
				}
				SetCharValue(NODE_CONN_IN_TYPE, cid);
			}
		}
		public string InputSerial
		{
			get { return GetStringValue(NODE_CONN_IN_SERIAL, string.Empty); }
			set { SetStringValue(NODE_CONN_IN_SERIAL, value); }
		}
		public string InputSimuPath
		{
			get { return GetStringValue(NODE_CONN_IN_SIMU_PATH, string.Empty); }
			set { SetStringValue(NODE_CONN_IN_SIMU_PATH, value.Trim()); }
		}
		public bool Load(bool showErrMsg)
		{
			return Load(MainApp.SettingsXmlPath, showErrMsg);
		}
		public void Save()
		{
			Save(MainApp.SettingsXmlPath);
		}
	}
}
