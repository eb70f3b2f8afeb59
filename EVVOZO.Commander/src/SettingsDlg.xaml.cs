using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVVOZO.Commander
{
    /// <summary>
    /// Settings dialog for SettingsModel. The function key boxes capture the pressed key combination.
    /// </summary>
    public partial class SettingsDlg : Window
    {
        public SettingsDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The box's Tag holds the key number 1..6. Modifier keys alone are ignored; the model keeps
        /// only combinations with Ctrl or Shift.
        /// </summary>
        private void OnFunctionKeyDown(object sender, KeyEventArgs ev)
        {
            Key key = (ev.Key == Key.System) ? ev.SystemKey : ev.Key;
            if (key == Key.Tab || key == Key.Escape || key == Key.Enter)
                return;
            ev.Handled = true;
            if (key == Key.LeftCtrl || key == Key.RightCtrl || key == Key.LeftShift || key == Key.RightShift ||
                key == Key.LeftAlt || key == Key.RightAlt)
                return;
            if (DataContext is SettingsModel model && sender is TextBox box && int.TryParse(box.Tag as string, out int nr))
            {
                ModifierKeys mods = Keyboard.Modifiers;
                model.SetFunctionKey(nr, (mods & ModifierKeys.Control) != 0, (mods & ModifierKeys.Shift) != 0, key);
            }
        }
    }
}
