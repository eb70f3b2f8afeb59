using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace EVVOZO.Commander.Dialogs.CoordTrans
{
    /// <summary>
    /// Dialog that does coordinate scaling calcs
    /// </summary>
    public partial class CoordTransDlg : Window
    {
        /// <summary>
        /// Default cons
        /// </summary>
        public CoordTransDlg()
        {
            InitializeComponent();
        }

        #region NumberEntry

        /// <summary>
        /// All four entry fields in the XAML share this handler; the sender cast tells NumFormat
        /// which box raised the input.
        /// </summary>
        void OnPreviewDecimal(object sender, TextCompositionEventArgs ev) => NumFormat.OnDecimalPreview(sender as TextBox, ev);

        #endregion
    }
}
