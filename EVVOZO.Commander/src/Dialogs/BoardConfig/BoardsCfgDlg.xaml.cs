using System;
using System.Windows;
using System.ComponentModel;

namespace EVVOZO.Commander.Dialogs.BoardConfig
{
    /// <summary>
    /// Interaction logic for BoardsCfgDlg.xaml
    /// </summary>
    public partial class BoardsCfgDlg : Window
    {
        public BoardsCfgDlg()
        {
            InitializeComponent();
        }

        #region Private Methods

        /// <summary>
        /// Only a BoardsCfgModel DataContext is closed; a null or other DataContext leaves nothing
        /// to close.
        /// </summary>
        void OnClosing(object sender, CancelEventArgs ev)
        {
            (DataContext as BoardsCfgModel)?.Close();
        }

        #endregion
    }

    /// <summary>
    /// Simple class that supports a command in the results list view
    /// Must support INotifyPropertyChanged so a re-skin will show up when sent
    /// </summary>
    public class CmdConfigData : INotifyPropertyChanged
    {
        #region Properties

        public CoreNET.DeviceCommand Command { get; set; }    // the command we are keeping track of
        public bool CmdSent { get; set; }                     // true if the command is sent to the boards
        /// <summary>
        /// These setters raise no PropertyChanged, so assigning them directly won't redraw the
        /// list; go through UpdateAttributes.
        /// </summary>
        public System.Windows.Media.Brush TextColor {get; set;} // Color the text when needed
        public FontStyle FontStyle { get; set; }
        public FontWeight FontWeight { get; set; }
        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A method to force a refresh of text properties when needed via OnPropertyChanged
        /// </summary>
        public void UpdateAttributes(System.Windows.Media.Brush color, FontStyle fontStyle, FontWeight fontWeight)
        {
            TextColor = color;
            FontStyle = fontStyle;
            FontWeight = fontWeight;

            // Raise the changed event - not sure why, but need both 
            // for a visual update
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TextColor"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FontStyle"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FontWeight"));
        }

        // Command Title 
        public string CmdTitle => Command?.CmdTitle ?? "";

        // update the title to the UI
        public void UpdateCmdTitle(string title)
        {
            // Without a Command the title has nowhere to be kept, so nothing is stored or raised
            // and CmdTitle stays empty.
            if (Command != null)
            {
                Command.CmdTitle = title;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CmdTitle"));
            }
        }

        #endregion
        #region Object Overrides

        // true if this object is equal to rhs (comparedTo object)
        public override bool Equals (object rhs)
        {
           // Equality follows the Command, so two entries for the same command match in lists;
           // entries with no Command never match, even themselves.
           return  rhs is CmdConfigData cmdConfigData &&
                    Command != null && cmdConfigData.Command == Command;
        }

        // Return the hash code
        public override int GetHashCode () => Command != null ? Command.GetHashCode () : base.GetHashCode ();
        #endregion
    }
}
