using System.Windows;

namespace EVVOZO.Commander.Dialogs.Ports
{
    /// <summary>
    /// Output forwarding settings of ForwardPortModel: position to the location provider with the
    /// chosen height, NMEA to a serial port.
    /// </summary>
    public partial class ForwardPortDlg : Window
    {
        public ForwardPortDlg()
        {
            InitializeComponent();
        }
    }
}
