/*
 * Base for XML-backed settings: one XmlDocument is loaded from or saved to a file, and subclasses
 * read and write values by XPath through typed getters and setters. Getters return the given
 * default when the node is missing or its text does not parse. Setters go through GetNewXmlNode,
 * which creates any missing elements along the path below the root. Load and Save report errors in
 * a message box rather than throwing.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Windows;

using CoreNET;
using static EVVOZO.Commander.NumFormat;

using EVVOZO.Commander.Properties;

namespace EVVOZO.Commander.Settings
{
    public class SettingsBase
    {
        protected XmlDocument m_XmlDoc;

        public SettingsBase()
        {
            m_XmlDoc = new XmlDocument();
        }

        /// <summary>
        /// If the document is still empty after loading, an XML declaration is added so later
        /// setters can build on it, and false is returned. Load errors are shown only when
        /// showErrMsg is set.
        /// </summary>
        public virtual bool Load(string configPath, bool showErrMsg)
        {
            try
            {
                m_XmlDoc.Load(configPath);
            }
            catch (Exception e)
            {
                if (showErrMsg)
                {
                    MessageBox.Show(e.Message, Resources.APP_TITLE);
                }
            }
            if (m_XmlDoc.FirstChild == null)
            {
                XmlDeclaration decl = m_XmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                m_XmlDoc.AppendChild(decl);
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
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.APP_TITLE);
            }
        }

        /// <summary>
        /// Walks the slash-separated path, skipping empty segments so a leading "/" works. The
        /// first segment must match the document root, or the root is created if there is none.
        /// Each later segment is found as a child or appended. For "/Settings/Com/Port" under root
        /// Settings, it creates Com and Port as needed. A root name mismatch or an empty path
        /// returns null, and setters then write nothing.
        /// </summary>
        protected XmlNode GetNewXmlNode(string xPath)
        {
            XmlNode parent = null;

            string[] nodeNames = xPath.Split('/');
            foreach (string nName in nodeNames)
            {
                if (nName.Length > 0)
                {
                    if (parent == null)
                    {
                        parent  = m_XmlDoc.DocumentElement;
                        if (parent == null)
                        {
                            parent = m_XmlDoc.AppendChild(m_XmlDoc.CreateElement(nName));
                        }
                        else
                        if (parent.Name != nName)
                        {
                            return null;
                        }
                    }
                    else
                    {
                        XmlNode child = parent.SelectSingleNode(nName);
                        if (child == null)
                        {
                            child = parent.AppendChild(m_XmlDoc.CreateElement(nName));
                        }
                        parent = child;
                    }
                }
            }

            return parent;
        }

        protected XmlNode GetXmlNode(string path)
        {
            return m_XmlDoc.SelectSingleNode(path);
        }

        protected void RemoveXmlNode(string path)
        {
            XmlNode node = m_XmlDoc.SelectSingleNode(path);
            // RemoveAll clears the node's children and attributes but leaves the element in place.
            node?.RemoveAll();
        }

        protected bool GetBooleanValue(string nodeName, bool defaultValue)
        {
            bool result = defaultValue;

            XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
            // TryParse sets the out value to false on failure, so the default has to be restored
            // here.
            if ((node != null) && (!bool.TryParse(node.InnerText.Trim(), out result)))
            {
                result = defaultValue;
            }

            return result;
        }

        protected void SetBooleanValue(string nodeName, bool value)
        {
            XmlNode node = GetNewXmlNode(nodeName);
            if (node != null)
            {
                node.InnerText = value.ToString();
            }
        }

        protected void SetDoubleValue(string nodeName, double value, int precision)
        {
            XmlNode node = GetNewXmlNode(nodeName);
            if (node != null)
            {
                // Writes the value as text through FormatDouble with the given precision.
                node.InnerText = FormatDouble(value, precision);
            }
        }

        protected double GetDoubleValue(string nodeName, double defaultValue)
        {
            double result = defaultValue;
            XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
            // An empty or malformed number keeps the default, as in the other getters.
            if ((node != null) && (!Double.TryParse(node.InnerText, NumberStyles.Any, NumFmtProvider, out result)))
            {
                result = defaultValue;
            }

            return result;
        }

        protected char GetCharValue(string nodeName, char defaultValue)
        {
            char result = defaultValue;

            XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
            // Takes the first character without trimming, so a leading space becomes the value;
            // empty text keeps the default.
            if ((node != null) && (node.InnerText.Length > 0))
            {
                result = node.InnerText[0];
            }

            return result;
        }

        protected void SetCharValue(string nodeName, char value)
        {
            XmlNode node = GetNewXmlNode(nodeName);
            if (node != null)
            {
                node.InnerText = value.ToString();
            }
        }

        protected string GetStringValue(string nodeName, string defaultValue)
        {
            string result = defaultValue;

            XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
            if (node != null)
            {
                // A node that is present but empty yields an empty string, not the default.
                result = node.InnerText.Trim();
            }

            return result;
        }

        protected void SetStringValue(string nodeName, string value)
        {
            XmlNode node = GetNewXmlNode(nodeName);
            if (node != null)
            {
                // Null is stored as empty text; other values are trimmed.
                node.InnerText = value == null ? string.Empty : value.Trim();
            }
        }

        protected ushort GetUInt16Value(string nodeName, ushort defaultValue)
        {
            ushort result = defaultValue;

            XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
            // Leading and trailing white space is accepted, but out-of-range text such as "70000"
            // fails and the default is restored.
            if ((node != null) && (!ushort.TryParse(node.InnerText, out result)))
            {
                result = defaultValue;
            }

            return result;
        }

        protected void SetUInt16Value(string nodeName, ushort value)
        {
            XmlNode node = GetNewXmlNode(nodeName);
            if (node != null)
            {
                node.InnerText = value.ToString();
            }
        }

        protected uint GetUInt32Value(string nodeName, uint defaultValue)
        {
            uint result = defaultValue;

            XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
            // Overflowing or negative text fails to parse and the default is restored.
            if ((node != null) && (!uint.TryParse(node.InnerText, out result)))
            {
                result = defaultValue;
            }

            return result;
        }

        protected void SetUInt32Value(string nodeName, uint value)
        {
            XmlNode node = GetNewXmlNode(nodeName);
            if (node != null)
            {
                node.InnerText = value.ToString();
            }
        }

        protected int GetIntValue(string nodeName, int defaultValue)
        {
            int result = defaultValue;

            XmlNode node = m_XmlDoc.SelectSingleNode(nodeName);
            // TryParse sets the out value to 0 on failure, which is why the default is restored.
            if ((node != null) && (!int.TryParse(node.InnerText, out result)))
            {
                result = defaultValue;
            }

            return result;
        }

        protected void SetIntValue(string nodeName, int value)
        {
            XmlNode node = GetNewXmlNode(nodeName);
            if (node != null)
            {
                node.InnerText = value.ToString();
            }
        }
    }
}
