/*
 * Code-behind for the compact main view. It binds the view to the terminal model and handles mouse
 * input: dragging the heading moves the main window, double-clicking the antenna area opens the
 * transform dialog, and double-clicking the satellite list opens the sky view dialog.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EVVOZO.Commander.Main;

namespace EVVOZO.Commander.Sources.Main.View
{
    /// <summary>
    /// Interaction logic for MainViewTiny.xaml
    /// </summary>
    public partial class MainViewTiny : UserControl
    {
        public MainViewTiny()
        {
            InitializeComponent();
            // In the designer it returns early, before MainApp.AppModel is read, so no DataContext
            // is set there.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            this.DataContext = MainApp.AppModel.MainViewModel.TerminalModel;
        }

        private void OnHeadingMouseDown(object sender, MouseButtonEventArgs e)
        {
            MainView view = MainApp.MainView;
            // Only the first press of a left click starts a drag (DragMove needs the left button).
            // DragMove does not return until the mouse button is released.
            if (e.ClickCount == 1 && e.ChangedButton == MouseButton.Left)
            {
                view.DragMove();
            }
        }

        private void OnMouseDownAntenna(object sender, MouseButtonEventArgs ev)
        {
            // Runs the command only on the second click of a left double-click.
            if (ev.LeftButton == MouseButtonState.Pressed)
            {
                if (ev.ClickCount == 2)
                {
                    MainApp.AppModel.MainViewModel.OnShowTransformDlg.Execute(null);
                }
            }
        }

        private void OnMouseDownSatList(object sender, MouseButtonEventArgs ev)
        {
            if (ev.LeftButton == MouseButtonState.Pressed)
            {
                // Passes true to ShowSkyViewDlg on a left double-click.
                if (ev.ClickCount == 2)
                {
                    MainApp.MainView.ShowSkyViewDlg(true);
                }
            }
        }
    }
}
