/*
 * Modal dialog for entering command inputs held in a BoardsCfgModel DataContext. OK closes it with
 * a true result only when every input has a value; otherwise it shows an error and stays open.
 * Cancel closes it with a false result.
 */
using System.Windows;

namespace EVVOZO.Commander.Dialogs.BoardConfig
{
    /// <summary>
    /// Interaction logic for CmdInputDlg.xaml
    /// </summary>
    public partial class CmdInputDlg : Window
    {
        public CmdInputDlg()
        {
            InitializeComponent();
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            // If DataContext is not a BoardsCfgModel, OK does nothing and the dialog stays open.
            if (DataContext is BoardsCfgModel model)
            {
                if (!CheckRequired(model))
                {
                    Main.MainApp.ShowErrorMsg(model.LOC_ERRMSG_DATA_REQUIRED, null);
                    return;
                }
                this.DialogResult = true;
                this.Close();
            }
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private bool CheckRequired(BoardsCfgModel model)
        {
            foreach (var item in model.CmdInputList)
            {
                // Whitespace-only values count as missing. An empty list passes.
                if (string.IsNullOrWhiteSpace(item.Value))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
