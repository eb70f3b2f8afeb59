/*
 * Shows the general-terms dialog: the constructor creates two commands that open the terms and
 * policy URLs, then builds the policy text block from a localized string in which #HL# pairs mark
 * link text. Callers can fill the info block through SetInfoText, and OK ends the dialog with a
 * true DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Diagnostics;
using System.ComponentModel;
using EVVOZO.Commander.Main;

namespace EVVOZO.Commander
{
    /// <summary>
    /// GeneralTermsDlg.xaml 的交互逻辑
    /// </summary>
    public partial class GeneralTermsDlg : Window
    {
        private readonly RelayCmd m_CmdLinkTerms;
        private readonly RelayCmd m_CmdLinkPolicy;

        public GeneralTermsDlg()
        {
            InitializeComponent();
            // In the designer the constructor stops here, so the commands stay null and no
            // localized text is read.
            if( DesignerProperties.GetIsInDesignMode( this ) )
                return;

            // The commands must exist before UpdatePolicyText runs, because each generated
            // hyperlink stores the command reference when it is built.
            m_CmdLinkTerms  = new RelayCmd( OnLinkTerms );
            m_CmdLinkPolicy = new RelayCmd( OnLinkPolicy );
            UpdatePolicyText();
        }

        private void OnLinkEVVOZO( object sender, RoutedEventArgs e )
        {
            Process.Start( (string)( ( (Hyperlink)e.Source ).NavigateUri.ToString() ) );
        }

        private void OnLinkTerms( object arg )
        {
            Process.Start( EVVOZO.Commander.Properties.Resources.URL_EVVOZO_TERMS );
        }

        private void OnLinkPolicy( object arg )
        {
            Process.Start( EVVOZO.Commander.Properties.Resources.URL_EVVOZO_POLICY );
        }

        private void BtnOK_Click( object sender, RoutedEventArgs e )
        {
            this.DialogResult = true;
            Close();
        }

        private void UpdatePolicyText()
        {
            InlineCollection inlns = TxbPolicy.Inlines;
            inlns.Clear();
            // Counts hyperlinks across all lines: the first becomes the terms link, every later
            // one the policy link.
            int hlk = 0;

            string[] infos = MainApp.AppModel.LOC_DLG_GTERMS_POLICY.Split( '\n' );
            foreach( string inf in infos )
            {
                // A break goes before every line but the first; an empty first line still adds an
                // empty Run, so the count has already risen.
                if( inlns.Count > 0 )
                    inlns.Add( new LineBreak() );

                string info = inf.Trim();
                int p = info.IndexOf( "#HL#" );
                // A line without #HL#, or one starting with it (p == 0), is shown unchanged as
                // plain text, marker included.
                if( p <= 0 )
                {
                    inlns.Add( new Run( info ) );
                    continue;
                }

                inlns.Add( new Run( info.Substring( 0, p ) ) );
                info = info.Substring( p + "#HL#".Length );

                p = info.IndexOf( "#HL#" );
                // Without a closing marker the text after the opening one falls through as plain
                // text. Example: "See #HL#Terms#HL# here" yields Run "See ", link "Terms", Run "
                // here"; only the first pair per line becomes a link.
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

        public void SetInfoText( string info )
        {
            InlineCollection inlns = TxbInfo.Inlines;
            inlns.Clear();

            string[] infos = info.Split( '\n' );
            foreach( string inf in infos )
            {
                // Blank and whitespace-only lines are dropped and the rest trimmed; info must not
                // be null, since Split is called on it directly.
                if( 0 == inf.Trim().Length )
                    continue;

                if( inlns.Count > 0 )
                    inlns.Add( new LineBreak() );

                inlns.Add( new Run( inf.Trim() ) );
            }
        }
    }
}
