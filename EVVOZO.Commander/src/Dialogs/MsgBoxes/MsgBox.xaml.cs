/*
 * Application message box built from one window with three buttons. Their labels and visibility
 * are set from a MessageBoxButton choice, and BtnYes serves as both Yes and OK. ShowModal shows
 * the window modally and returns the MessageBoxResult stored by the button handler that closed it.
 */
using System.ComponentModel;
using System.Windows;

namespace EVVOZO.Commander.Dialogs.MsgBoxes
{
    public partial class MsgBox : Window
    {
        private readonly MessageBoxButton m_MsgButtons;
        private MessageBoxResult m_Result = MessageBoxResult.Cancel;

        public MsgBox(MessageBoxButton msgButtons)
        {
            InitializeComponent();
            // In the designer the button setup is skipped and m_MsgButtons keeps its default.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            var appModel = Main.MainApp.AppModel;
            m_MsgButtons = msgButtons;

            if (msgButtons == MessageBoxButton.OK)
            {
                BtnYes.Content = appModel.LOC_BUTTON_OK;
                BtnNo.Visibility = Visibility.Collapsed;
                BtnCancel.Visibility = Visibility.Collapsed;
            }
            else if (MessageBoxButton.OKCancel == msgButtons)
            {
                BtnYes.Content = appModel.LOC_BUTTON_OK;
                BtnNo.Visibility = Visibility.Collapsed;
                BtnCancel.Content = appModel.LOC_BUTTON_CANCEL;
            }
            else if (MessageBoxButton.YesNoCancel == msgButtons)
            {
                BtnYes.Content = appModel.LOC_BUTTON_YES;
                BtnNo.Content = appModel.LOC_BUTTON_NO;
                BtnCancel.Content = appModel.LOC_BUTTON_CANCEL;
            }
            else if (MessageBoxButton.YesNo == msgButtons)
            {
                BtnYes.Content = appModel.LOC_BUTTON_YES;
                BtnNo.Content = appModel.LOC_BUTTON_NO;
                BtnCancel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// m_Result is reset to Cancel before showing, so closing the window without a button, such
        /// as from the title bar, returns Cancel.
        /// </summary>
        public MessageBoxResult ShowModal(string title, string msgText, Window owner = null)
        {
            Owner = owner;
            Title = title;
            LblMsgText.Content = msgText;
            m_Result = MessageBoxResult.Cancel;
            ShowDialog();
            return m_Result;
        }

        private void OnBtnCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            m_Result = MessageBoxResult.Cancel;
            Close();
        }

        private void OnBtnYes(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            // With OK or OKCancel this button yields OK; with YesNo or YesNoCancel it yields Yes.
            m_Result = (m_MsgButtons == MessageBoxButton.OK || MessageBoxButton.OKCancel == m_MsgButtons)
                    ? MessageBoxResult.OK : MessageBoxResult.Yes;
            Close();
        }

        private void OnBtnNo(object sender, RoutedEventArgs e)
        {
            // No sets DialogResult true, just like Yes, so callers must read the returned
            // MessageBoxResult to tell the two apart.
            DialogResult = true;
            m_Result = MessageBoxResult.No;
            Close();
        }
    } // class
} //ns
