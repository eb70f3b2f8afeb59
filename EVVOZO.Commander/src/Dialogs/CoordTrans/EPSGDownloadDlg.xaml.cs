/*
 * Code-behind for a window whose preview-input handler lets through only text that parses as an
 * unsigned integer, beeping on anything else.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Media;

namespace EVVOZO.Commander.Dialogs.CoordTrans
{
    public partial class EPSGDownloadDlg : Window
    {
        public EPSGDownloadDlg() => InitializeComponent();

        private void OnPreviewNumeric(object sender, TextCompositionEventArgs ev)
        {
            // Each composition is checked alone, so "7" passes while "-" or "." fails and is
            // swallowed.
            if (!uint.TryParse(ev.Text, out uint _))
            {
                ev.Handled = true;
                SystemSounds.Beep.Play();
            }
        }
    }
}
