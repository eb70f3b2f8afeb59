using System;
using System.Windows;
using EVVOZO.Commander.Main;

namespace EVVOZO.Commander.Dialogs.SkyView
{
    /// <summary>
    /// Modeless satellite list of SkyViewModel, opened by MainView.ShowSkyViewDlg.
    /// </summary>
    public partial class SkyViewDlg : Window
    {
        public SkyViewDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stops the model's GSV updates and lets MainView drop this closed window, so the next
        /// open builds a new one.
        /// </summary>
        private void OnClosed(object sender, EventArgs ev)
        {
            (DataContext as SkyViewModel)?.Close();
            MainApp.MainView.ShowSkyViewDlg(false);
        }
    }
}
