using System;
using System.Windows;
using System.Windows.Controls;

namespace EVVOZO.Commander.Dialogs.Ntrip
{
    public partial class NtripDlg : Window
    {
        public NtripDlg() => InitializeComponent();

        /// <summary>
        /// The refill on show fires this again with an unchanged value.
        /// </summary>
        private void OnPwdChanged(object sender, RoutedEventArgs ev)
        {
            if (DataContext is NtripModel ntrip)
            {
                if (sender is PasswordBox pwd)
                {
                    ntrip.CfgPassword = pwd.Password;
                }
            }
        }
        /// <summary>
        /// Password cannot be bound, so the box is refilled from the model whenever it becomes
        /// visible.
        /// </summary>
        private void OnPwdIsVisible(object sender, DependencyPropertyChangedEventArgs ev)
        {
            if (DataContext is NtripModel ntrip)
            {
                if (sender is PasswordBox pwd && ev.NewValue.Equals(true))
                {
                    pwd.Password = ntrip.CfgPassword;
                }
            }
        }
    }
}
