using System.Windows;

namespace EVVOZO.Commander.Dialogs.About
{
    /// <summary>
    /// Shows the program name, version and copyright of the MainAppModel set as DataContext.
    /// </summary>
    public partial class AboutDlg : Window
    {
        public AboutDlg()
        {
            InitializeComponent();
        }
    }
}
