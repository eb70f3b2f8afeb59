using EVVOZO.Commander.Main;
using System.Windows;

namespace EVVOZO.Commander
{
    /// <summary>
    /// Dialog for SaveLogFileModel: OK closes it with true, the caller starts the log.
    /// </summary>
    public partial class SaveLogFileDlg : Window
    {
        public SaveLogFileDlg()
        {
            InitializeComponent();
            BtnCancel.Content = MainApp.AppModel.LOC_BUTTON_CANCEL;
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
