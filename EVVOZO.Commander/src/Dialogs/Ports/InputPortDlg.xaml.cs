using EVVOZO.Commander.Main;
using System.Windows;

namespace EVVOZO.Commander.Dialogs.Ports
{
    /// <summary>
    /// Input connection dialog for InputPortModel: Save and Connect/Disconnect close it with true,
    /// the caller then applies the model's Action.
    /// </summary>
    public partial class InputPortDlg : Window
    {
        public InputPortDlg()
        {
            InitializeComponent();
            BtnCancel.Content = MainApp.AppModel.LOC_BUTTON_CANCEL;
        }

        private InputPortModel Model => (InputPortModel)DataContext;

        private void OnSave(object sender, RoutedEventArgs e)
        {
            Model.Save();
            DialogResult = true;
        }

        private void OnConnect(object sender, RoutedEventArgs e)
        {
            Model.Connect();
            DialogResult = true;
        }
    }
}
