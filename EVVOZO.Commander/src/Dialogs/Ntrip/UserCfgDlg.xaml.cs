/*
 * Modal prompt for a configuration profile name, labelled with texts from NtripModel. ShowModal
 * fills in the name box, and CfgName returns the trimmed entry after the dialog closes.
 */
using System.ComponentModel;
using System.Windows;

namespace EVVOZO.Commander.Dialogs.Ntrip
{
    /// <summary>
    /// Interaction logic for UserCfgDlg.xaml
    /// </summary>
    public partial class UserCfgDlg : Window
    {
        private MessageBoxResult m_Result = MessageBoxResult.Cancel;

        public UserCfgDlg(NtripModel model)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            DataContext = model;
        }

        public string CfgName
        {
            get { return TxbName.Text.Trim(); }
        }

        /// <summary>
        /// Needs DataContext to be an NtripModel, which the constructor sets outside design mode. A
        /// blank or whitespace name starts as an empty box. The result returned is whatever the
        /// button handlers stored, starting from Cancel.
        /// </summary>
        public MessageBoxResult ShowModal(string cfgName, Window owner = null)
        {
            NtripModel model = DataContext as NtripModel;
            Owner = owner;
            Title = model.LOC_CFG_PROFILE;
            LblName.Content = model.LOC_CFG_NAME;
            // clear
            TxbName.Text = string.IsNullOrWhiteSpace(cfgName) ? string.Empty : cfgName;
            ShowDialog();
            return m_Result;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            m_Result = MessageBoxResult.Cancel;
            Close();
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            m_Result = MessageBoxResult.OK;
            Close();
        }
    }
}
