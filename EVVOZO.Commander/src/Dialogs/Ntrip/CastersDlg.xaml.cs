using System.Windows;

namespace EVVOZO.Commander.Dialogs.Ntrip
{
    /// <summary>
    /// Caster list of CastersModel, filtered by country; OK needs a selected caster.
    /// </summary>
    public partial class CastersDlg : Window
    {
        public CastersDlg()
        {
            InitializeComponent();
        }
    }
}
