/*
 * Keeps a PasswordBox and the NtripModel's CfgPassword in step both ways: typing writes to the
 * model, while model changes and the box becoming visible write back to the box.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace EVVOZO.Commander.Dialogs.Ntrip
{
    public partial class NtripDlg : Window
    {
        public NtripDlg()
        {
            InitializeComponent();
            // Only an NtripModel context is subscribed to; any other new value is ignored.
            DataContextChanged += (s, ev) => { if (ev.NewValue is NtripModel ntrip) ntrip.PropertyChanged += OnModelChanged; };
        }

        /// <summary>
        /// A selected profile replaces the model's password; the box shows it at once.
        /// </summary>
        private void OnModelChanged(object sender, PropertyChangedEventArgs ev)
        {
            // The inequality check skips rewriting the box with its own value, which would echo
            // back through OnPwdChanged.
            if (ev.PropertyName == "CfgPassword" && sender is NtripModel ntrip && PwdBox.Password != ntrip.CfgPassword)
            {
                PwdBox.Password = ntrip.CfgPassword;
            }
        }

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
        private void OnPwdIsVisible(object sender, DependencyPropertyChangedEventArgs ev)
        {
            if (DataContext is NtripModel ntrip)
            {
                // Acts only when visibility turns true, so a password changed while hidden appears
                // once shown.
                if (sender is PasswordBox pwd && ev.NewValue.Equals(true))
                {
                    pwd.Password = ntrip.CfgPassword;
                }
            }
        }
    }
}
