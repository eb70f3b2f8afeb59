/*
 * Runs the demo-registration dialog: the constructor creates the terms and policy commands, then
 * fills the policy block from a localized string whose #HL# pairs become hyperlinks and the info
 * block from the localized demo text. OK requests a demo licence and closes only when
 * ShowLicenceHttpError returns false, while the register button closes at once; m_ResultButton
 * records which path closed the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CoreNET;
using EVVOZO.Commander.Main;

namespace EVVOZO.Commander
{

    /// <summary>
    /// RegisterDemoDlg.xaml 的交互逻辑
    /// </summary>
    public partial class RegisterDemoDlg : Window
    {
        RelayCmd m_CmdLinkTerms;
        RelayCmd m_CmdLinkPolicy;

        /// <summary>
        /// Stays 0 when the window closes any other way, 1 after the demo request path, 2 after the
        /// register-licence button.
        /// </summary>
        internal short m_ResultButton;

        public RegisterDemoDlg()
        {
            InitializeComponent();
            // In the designer construction stops here, leaving the commands null and the text
            // blocks as declared in XAML.
            if( System.ComponentModel.DesignerProperties.GetIsInDesignMode( this ) )
                return;

            m_CmdLinkTerms  = new RelayCmd( OnLinkTerms );
            m_CmdLinkPolicy = new RelayCmd( OnLinkPolicy );

            UpdatePolicyText();
            UpdateInfoText();
        }

        private void UpdatePolicyText()
        {
            InlineCollection inlns = TxbPolicy.Inlines;
            inlns.Clear();
            // Counts links across all lines: the first links to the terms URL, any later one to
            // the policy URL.
            int hlk = 0;

            string[] infos = MainApp.AppModel.LOC_DLG_GTERMS_POLICY.Split('\n');
            foreach( string inf in infos )
            {
                if( inlns.Count > 0 )
                    inlns.Add( new LineBreak() );

                string info = inf.Trim();
                int p = info.IndexOf( "#HL#" );
                // Lines lacking #HL#, or starting with it, are added unchanged, so a marker at
                // position 0 stays visible text.
                if( p <= 0 )
                {
                    inlns.Add( new Run( info ) );
                    continue;
                }

                inlns.Add( new Run( info.Substring( 0, p ) ) );
                info = info.Substring( p + "#HL#".Length );

                // Only the first #HL# pair in a line becomes a link; "a #HL#b#HL# c" gives Run "a
                // ", link "b", Run " c". With no closing marker the remainder is plain text.
                p = info.IndexOf( "#HL#" );
                if( p > 0 )
                {
                    string hlstr = info.Substring( 0, p );
                    info = info.Substring( p + "#HL#".Length );

                    hlk++;
                    Hyperlink hlink = new Hyperlink();
                    if( 1 == hlk )
                    {
                        hlink.NavigateUri = new Uri( EVVOZO.Commander.Properties.Resources.URL_EVVOZO_TERMS );
                        hlink.Command = m_CmdLinkTerms;
                    }
                    else
                    {
                        hlink.NavigateUri = new Uri( EVVOZO.Commander.Properties.Resources.URL_EVVOZO_POLICY );
                        hlink.Command = m_CmdLinkPolicy;
                    }
                    hlink.Inlines.Add( new Run( hlstr ) );
                    inlns.Add( hlink );
                }

                inlns.Add( new Run( info ) );
            }
        }

        private void UpdateInfoText()
        {
            InlineCollection inlns = TxbInfo.Inlines;
            inlns.Clear();

            string[] infos = MainApp.AppModel.LOC_DLG_DEMO_INFO.Split( '\n' );
            foreach( string inf in infos )
            {
                if( 0 == inf.Trim().Length )
                    continue;

                if( inlns.Count > 0 )
                    inlns.Add( new LineBreak() );

                inlns.Add( new Run( inf.Trim() ) );
            }
        }

        private void OnLinkTerms( object arg )
        {
            System.Diagnostics.Process.Start( EVVOZO.Commander.Properties.Resources.URL_EVVOZO_TERMS );
        }

        private void OnLinkPolicy( object arg )
        {
            System.Diagnostics.Process.Start( EVVOZO.Commander.Properties.Resources.URL_EVVOZO_POLICY );
        }

        private void BtnOK_Click( object sender, RoutedEventArgs e )
        {
            // The licence request runs synchronously in the click handler, so the wait cursor
            // covers the blocking call.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            LicInfo info = MainApp.AppModel.RequestDemoLicence();
            System.Windows.Input.Mouse.OverrideCursor = null;

            // When ShowLicenceHttpError returns true the dialog stays open and m_ResultButton
            // keeps its value.
            if( false == MainApp.Current.ShowLicenceHttpError( info ) )
            {
                m_ResultButton = 1;
                Close();
            }
        }

        private void BtnRegLic_Click( object sender, RoutedEventArgs e )
        {
            m_ResultButton = 2;
            Close();
        }
    }
}
