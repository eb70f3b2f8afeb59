/*
 * Backs the configuration window, which sets how a background Windows service reads its input: a
 * serial port with its line settings, or a log file to replay. On construction the window loads
 * the XML settings, fills the port and line-setting lists, and restores the last choice from a
 * dash-separated serial string. The radio buttons change the input type in the in-memory settings
 * at once. Connect saves everything and sends a custom command to the service, starting the
 * service first if it is stopped. Closing the window saves again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

namespace GnssLocCfg
{
	/// <summary>
	/// A serial port entry for the port list. Two entries are equal when they share the same
	/// non-null Name, so an entry with a null Name never equals anything.
	/// </summary>
	internal class PortInfo
	{
		public string Name { get; set; }
		public string Description { get; set; }

		public override bool Equals(object rhs)
		{
			PortInfo other = rhs as PortInfo;
			return (other != null && Name != null && other.Name == Name);
		}
		public override int GetHashCode()
		{
			if (Name != null)
				return Name.GetHashCode();
			return base.GetHashCode();
		}
	}

	public partial class MainWindow : Window
	{
		private Sources.AppSettings m_Settings = new Sources.AppSettings();
		private List<PortInfo> m_PortList;

		public MainWindow()
		{
			InitializeComponent();
			InitControls();
		}
		private void InitControls()
		{
			AssemblyName appName = Assembly.GetExecutingAssembly().GetName();
			// The version number is appended directly to the resource text, so any separator must
			// come from the resource.
			lblAppName.Content = Properties.Resources.APP_NAME + appName.Version.ToString();

			// Settings must be loaded before any property is read, or every getter falls back to
			// its default.
			m_Settings.Load(false);

			grpSerial.IsEnabled = (m_Settings.InputType == Sources.AppSettings.ConnectType.Serial);
			radSerial.IsChecked = grpSerial.IsEnabled;

			grpFile.IsEnabled = (m_Settings.InputType == Sources.AppSettings.ConnectType.File);
			radFile.IsChecked = grpFile.IsEnabled;

			m_PortList = new List<PortInfo>();
			ReadPortList();
			coxPort.ItemsSource = m_PortList;

			coxBaud.ItemsSource = new string[] {
				"9600", "115200", "",
				"4800", "9600", "19200", "38400", "57600", "115200", "230400", "460800", "921600"
			};
			coxData.ItemsSource = new string[] { "7", "8" };
			coxStop.ItemsSource = GetStopBitsList();
			coxParity.ItemsSource = GetParityList();

			// The stored format is "port-baud-parityIndex-dataBits-stopIndex", for example
			// "COM3-115200-0-8-0". Splitting an empty string still yields one empty element, so
			// the port lookup runs but matches nothing.
			string[] SerialArgs = m_Settings.InputSerial.Split('-');
			if (SerialArgs.Length >= 1)
			{
				string portName = SerialArgs[0].Trim();
				for (int i = 0; i < m_PortList.Count; i++)
				{
					if (m_PortList[i].Name == portName)
					{
						coxPort.SelectedIndex = i;
						break;
					}
				}
			}
			if (SerialArgs.Length >= 2)
				coxBaud.Text = SerialArgs[1].Trim();
			// A stored value that matches no entry leaves SelectedIndex at -1, and the first entry
			// is then used.
			if (coxBaud.SelectedIndex < 0)
				coxBaud.SelectedIndex = 0;

			if (SerialArgs.Length >= 3)
			{
				int par;
				// Parity and stop bits are stored as list indices, not as text. A non-numeric
				// field falls back to index 0.
				coxParity.SelectedIndex = int.TryParse(SerialArgs[2], out par) ? par : 0;
			}
			if (coxParity.SelectedIndex < 0)
				coxParity.SelectedIndex = 0;

			if (SerialArgs.Length >= 4)
				coxData.Text = SerialArgs[3].Trim();
			if (coxData.SelectedIndex < 0)
				coxData.SelectedIndex = 1;

			if (SerialArgs.Length >= 5)
			{
				int stop;
				coxStop.SelectedIndex = int.TryParse(SerialArgs[4], out stop) ? stop : 0;
			}
			if (coxStop.SelectedIndex < 0)
				coxStop.SelectedIndex = 0;

			txtSimuPath.Text = m_Settings.InputSimuPath;
		}
		private void OnClosing(object sender, CancelEventArgs ev)
		{
			m_Settings.Save();
		}
		private void OnRadSerialChecked(object sender, RoutedEventArgs ev)
		{
			grpSerial.IsEnabled = true;
			grpFile.IsEnabled = false;
			m_Settings.InputType = Sources.AppSettings.ConnectType.Serial;
		}
		private void OnRadFileChecked(object sender, RoutedEventArgs ev)
		{
			grpFile.IsEnabled = true;
			grpSerial.IsEnabled = false;
			m_Settings.InputType = Sources.AppSettings.ConnectType.File;
		}
		private void OnHttpLink(object sender, RoutedEventArgs ev)
		{
			Process.Start(Properties.Resources.URL_FENRANOR_GNSS);
		}
		private void OnPortsReload(object sender, RoutedEventArgs ev)
		{
			ReadPortList();
			// ReadPortList refills the same list instance that is bound as ItemsSource. A plain
			// List sends no change notifications, so the combo box has to be refreshed by hand.
			coxPort.Items.Refresh();
			MessageBox.Show(Properties.Resources.INF_PORTS_RELOADED,
				Properties.Resources.APP_TITLE, MessageBoxButton.OK, MessageBoxImage.Information);
		}
		private void OnSimuPath(object sender, RoutedEventArgs ev)
		{
			OpenFileDialog dlg = new OpenFileDialog() { Filter = Properties.Resources.FILTER_LOG };
			try
			{
				// An empty or malformed path can make GetDirectoryName fail. The exception is
				// ignored and the dialog opens in its default folder.
				string dirPath = Path.GetDirectoryName(txtSimuPath.Text);
				if (dirPath != null)
					dlg.InitialDirectory = dirPath;
			}
			catch(Exception) { }

			bool? result = dlg.ShowDialog();
			if (result.HasValue && result.Value)
				txtSimuPath.Text = dlg.FileName;
		}
		/// <summary>
		/// ServiceController.ExecuteCommand accepts custom command codes from 128 to 255. This code
		/// stops the reader and the next value, 129, starts it.
		/// </summary>
		private static int SVC_CMD_STOP_READER = 128;
		private static int SVC_CMD_START_READER = SVC_CMD_STOP_READER + 1;

		private void OnDisconnect(object sender, RoutedEventArgs ev)
		{
			if (ExecuteServiceCmd(SVC_CMD_STOP_READER))
			{
				MessageBox.Show(Properties.Resources.INF_DISCONNECTED,
					Properties.Resources.APP_TITLE, MessageBoxButton.OK, MessageBoxImage.Information);
			}
		}
		private void OnConnect(object sender, RoutedEventArgs ev)
		{
			PortInfo port = coxPort.SelectedItem as PortInfo;
			// If no port is selected, the serial string is stored empty and the rest of the line
			// settings are lost.
			m_Settings.InputSerial = (port != null) ?
				port.Name + "-" + coxBaud.Text +
				"-" + coxParity.SelectedIndex.ToString() + "-" + coxData.Text + "-" + coxStop.SelectedIndex.ToString() : "";
			m_Settings.InputSimuPath = txtSimuPath.Text;
			// The settings are saved before the start command is sent, so the settings file on
			// disk already holds the current choice when the service receives the command.
			m_Settings.Save();

			if (m_Settings.InputType != Sources.AppSettings.ConnectType.Invalid)
			{
				if (ExecuteServiceCmd(SVC_CMD_START_READER))
				{
					MessageBox.Show((m_Settings.InputType == Sources.AppSettings.ConnectType.File) ?
						Properties.Resources.INF_SIMU_STARTED : Properties.Resources.INF_SERIAL_STARTED,
						Properties.Resources.APP_TITLE, MessageBoxButton.OK, MessageBoxImage.Information);
				}
			}
		}
		/// <summary>
		/// Returns true only when the command was sent. A service that is stopped is started first,
		/// and WaitForStatus has no timeout, so this blocks until the service is Running. Any other
		/// state, such as paused or pending, returns false with no message. Errors such as a
		/// missing service or denied access are shown in a message box. The wait cursor is cleared
		/// in all cases.
		/// </summary>
		private bool ExecuteServiceCmd(int cmdId)
		{
			bool ret = false;
			this.Cursor = Cursors.Wait;
			try
			{
				using (ServiceController svc = new ServiceController("FenraNor.GnssLocation"))
				{
					if (svc != null)
					{
						if (svc.Status == ServiceControllerStatus.Stopped)
						{
							svc.Start();
							svc.WaitForStatus(ServiceControllerStatus.Running);
						}
						if (svc.Status == ServiceControllerStatus.Running)
						{
							svc.ExecuteCommand(cmdId);
							ret = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(Properties.Resources.ERR_SERVICE_ACCESS + "\n" + ex.Message,
					Properties.Resources.APP_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally
			{
				this.Cursor = null;
			}
			return ret;
		}
		private void ReadPortList()
		{
			string[] ports = SerialPort.GetPortNames();
			for (int i = 0; i < ports.Length; i++)
			{
				// Single-digit names are padded, for example COM3 to COM03, so that the string
				// sort puts COM2 before COM10. The padding is removed again after sorting.
				for (int j = 1; j < 10; j++)
				{
					if (ports[i] == "COM" + j.ToString())
					{
						ports[i] = "COM0" + j.ToString();
						break;
					}
				}
			}
			m_PortList.Clear();
			Array.Sort(ports, StringComparer.InvariantCulture);
			for (int i = 0; i < ports.Length; i++)
			{
				for (int j = 1; j < 10; j++)
				{
					if (ports[i] == "COM0" + j.ToString())
					{
						ports[i] = "COM" + j.ToString();
						break;
					}
				}
				PortInfo info = new PortInfo() { Name = ports[i], Description = string.Empty };
				m_PortList.Add(info);
			}
			try
			{
				using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(
					"SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'"))
				{
					foreach (System.Management.ManagementBaseObject item in
						searcher.Get())
					{
						// A caption such as "USB Serial Device (COM3)" is matched by searching for
						// "COM3)". Including the closing bracket keeps COM1 from matching
						// "(COM10)". The bracketed name is removed to leave "USB Serial Device".
						// Only the first matching caption is kept for each port. If the query
						// fails, all descriptions stay empty.
						string desc = item["Caption"].ToString().Trim();
						foreach (PortInfo info in m_PortList)
						{
							if (info.Description.Length == 0 && desc.Contains(info.Name + ")"))
							{
								info.Description = desc.Replace("(" + info.Name + ")", string.Empty).Trim();
								break;
							}
						}
					}
				}
			}
			catch (Exception) { }
		}
		/// <summary>
		/// The position in this list is what gets stored, so index 1 means OnePointFive. This is
		/// not the numeric StopBits value.
		/// </summary>
		private string[] GetStopBitsList()
		{
			string[] names = new string[3];
			names[0] = StopBits.One.ToString();
			names[1] = StopBits.OnePointFive.ToString();
			names[2] = StopBits.Two.ToString();
			return names;
		}
		private string[] GetParityList()
		{
			int i = 0;
			string[] names = new string[5];
			// Enum.GetNames returns names in order of value, so for Parity each list index equals
			// the enum value (None = 0 up to Space = 4).
			foreach (string item in Enum.GetNames(typeof(Parity)))
			{
				if (i < 5)
					names[i++] = item;
				else
					break;
			}
			return names;
		}
	}
}
