using System.Windows;

namespace EVVOZO.Commander.Dialogs.Licence
{
    /// <summary>
    /// Licence state and the order form of LicenceModel; the order button passes this window to
    /// OnOrder.
    /// </summary>
    public partial class LicenceDlg : Window
    {
        public LicenceDlg()
        {
            InitializeComponent();
        }
    }
}
