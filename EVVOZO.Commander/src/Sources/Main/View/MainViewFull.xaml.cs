/*
 * A user control that lays a terminal view and a tabbed PDF panel side by side in a three-column
 * grid, with a splitter in the middle column. The PDF panel can sit left or right of the terminal
 * or be collapsed, and m_PdfViewPos records which. Each PDF tab holds a WebBrowser that is pointed
 * at a file picked in an open dialog. m_IsPdfLoaded decides whether showing the panel prompts for
 * a file. The header's first TextBlock and the Button, StackPanel, TabItem parent chain are what
 * the tab handlers use to find their tab.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using EVVOZO.Commander.Main;
using EVVOZO.Commander.Properties;

namespace EVVOZO.Commander.Sources.Main.View
{
    /// <summary>
    /// Main application view.
    /// </summary>
    public partial class MainViewFull : UserControl
    {
        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MainViewFull()
        {
            InitializeComponent();

            // Stopp for designer.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // The view model is read from the application model on every access. HidePdfView runs
            // only when that model exists. Because m_PdfViewPos starts as RIGHT, this first call
            // really zeroes the columns and leaves the panel hidden.
            DataContext = Model;

            if (DataContext != null)
                HidePdfView();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the view model instance.
        /// </summary>
        private MainViewModel Model
        {
            get { return MainApp.AppModel.MainViewModel; }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Window Heading mouse down event. Double click changes the view state, single click drags the window.
        /// </summary>
        private void OnHeadingMouseDown(object sender, MouseButtonEventArgs e)
        {
            MainView mainView = MainApp.MainView;
            // The double-click test comes first, so a double click with any button toggles the
            // window size, and only a single left click drags.
            if (e.ClickCount >= 2)
                mainView.SwitchWindowSize();
            else if (e.ChangedButton == MouseButton.Left)
                mainView.DragMove();
        }

        /// <summary>
        /// The flag is OR-ed, so a cancelled dialog never clears an earlier load.
        /// </summary>
        private void OpenPdfFile(object sender, RoutedEventArgs e)
        {
            int itemCount = ctlTabCtrlPDF.Items.Count;
            // With a single tab, that tab is the target. Otherwise it is found through the header:
            // Button, then StackPanel, then TabItem. A file opened here counts as loaded, so the
            // next show does not ask again.
            if (1 == itemCount)
            {
                m_IsPdfLoaded |= LoadPdfFile(ctlTabCtrlPDF.Items.GetItemAt(0) as TabItem);
            }
            else
            {
                Button openButton = sender as Button;
                StackPanel tabHeader = openButton.Parent as StackPanel;
                m_IsPdfLoaded |= LoadPdfFile(tabHeader.Parent as TabItem);
            }
        }

        /// <summary>
        /// The header built here follows the same shape the other handlers expect: the title
        /// TextBlock at child index 0, with the buttons as direct children of the StackPanel.
        /// </summary>
        private void AddNewPdfTab(object sender, RoutedEventArgs e)
        {
            TabItem tabItem = new TabItem();

            StackPanel tabHeader = new StackPanel { Orientation = Orientation.Horizontal };
            {
                // This must stay the first child, because LoadPdfFile and ClosePdfTab rename the
                // tab through Children[0].
                TextBlock title = new TextBlock { Text = "PDF", Margin = new Thickness(0, 0, 5, 0) };
                tabHeader.Children.Add(title);

                Image image = new Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/EVVOZO-Commander;component/Images/img_open_doc_12.png", UriKind.Relative)) };
                Button openButton = new Button { Style = Resources["BtnIconNoBorder"] as Style, Content = image };
                openButton.Click += OpenPdfFile;
                tabHeader.Children.Add(openButton);

                image = new Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/EVVOZO-Commander;component/Images/img_add_view_12_black.png", UriKind.Relative)) };
                Button addButton = new Button { Style = Resources["BtnIconNoBorder"] as Style, Content = image };
                addButton.Click += AddNewPdfTab;
                tabHeader.Children.Add(addButton);

                image = new Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/EVVOZO-Commander;component/Images/img_close_tab_12.png", UriKind.Relative)) };
                Button closeButton = new Button { Style = Resources["BtnIconNoBorder"] as Style, Content = image };
                closeButton.Click += ClosePdfTab;
                tabHeader.Children.Add(closeButton);
            }

            // LoadPdfFile and ClosePdfTab cast Content to WebBrowser, so every tab needs one.
            tabItem.Content = new WebBrowser();
            tabItem.Header = tabHeader;
            tabItem.IsSelected = true;
            ctlTabCtrlPDF.Items.Add(tabItem);
            // The dialog opens straight away for the new tab. Its result is not stored in
            // m_IsPdfLoaded.
            LoadPdfFile(tabItem);
        }

        private void ClosePdfTab(object sender, RoutedEventArgs e)
        {
            int itemCount = ctlTabCtrlPDF.Items.Count;
            // The last tab is never removed. Instead it is reset to the "PDF" title and a blank
            // page, the loaded flag is cleared and the panel is hidden, so the next ShowPdfView
            // prompts for a file again.
            if (1 == itemCount)
            {
                TabItem item = ctlTabCtrlPDF.Items.GetItemAt(0) as TabItem;
                (((item.Header as StackPanel).Children[0]) as TextBlock).Text = "PDF";
                (item.Content as WebBrowser).Navigate(new Uri("about:blank"));

                m_IsPdfLoaded = false;
                HidePdfView();
            }
            else
            {
                Button closeButton = sender as Button;
                StackPanel tabHeader = closeButton.Parent as StackPanel;
                // The tab is found through the clicked button's parents and removed from the
                // control.
                ctlTabCtrlPDF.Items.Remove(tabHeader.Parent);
            }
        }

        #endregion Events

        #region Public Methods

        /// <summary>
        /// The layout changes only when the panel is hidden or on the other side. For example,
        /// left=true while RIGHT puts the PDF panel in column 0 at 0.25* and the terminal in column
        /// 2 at 0.75*, a one-to-three split with a 5-pixel splitter between them.
        /// </summary>
        public void ShowPdfView(bool left)
        {
            if (PdfViewPos.HIDDEN == m_PdfViewPos || PdfViewPos.RIGHT == m_PdfViewPos && left || PdfViewPos.LEFT == m_PdfViewPos && !left)
            {
                ColumnDefinitionCollection columns = ctlContentGrid.ColumnDefinitions;
                Grid.SetColumn(ctlTerminalView, left ? 2 : 0);
                Grid.SetColumn(ctlPanelPDF, left ? 0 : 2);
                columns[1].Width = new GridLength(5);
                columns[left ? 0 : 2].Width = new GridLength(0.25, GridUnitType.Star);
                columns[left ? 2 : 0].Width = new GridLength(0.75, GridUnitType.Star);
                ctlSplitterPDF.Visibility = System.Windows.Visibility.Visible;
                ctlPanelPDF.Visibility = System.Windows.Visibility.Visible;
                m_PdfViewPos = left ? PdfViewPos.LEFT : PdfViewPos.RIGHT;
            }

            // When no file is loaded, the first tab is used and the user is prompted. A cancel
            // leaves the flag false, so the next call asks again.
            if (!m_IsPdfLoaded)
            {
                m_IsPdfLoaded = LoadPdfFile(ctlTabCtrlPDF.Items.GetItemAt(0) as TabItem);
            }
        }

        public void HidePdfView()
        {
            // Only the splitter column and the PDF column are set to zero. The terminal column
            // keeps its star width and so fills the grid.
            if (PdfViewPos.HIDDEN != m_PdfViewPos)
            {
                ColumnDefinitionCollection columns = ctlContentGrid.ColumnDefinitions;
                GridLength zeroWidth = new GridLength(0);
                columns[1].Width = zeroWidth;
                columns[PdfViewPos.LEFT == m_PdfViewPos ? 0 : 2].Width = zeroWidth;
                m_PdfViewPos = PdfViewPos.HIDDEN;
                ctlPanelPDF.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns true only when the user confirms the dialog. The tab title becomes the file name
        /// without its extension, so "report.pdf" shows as "report", and the browser navigates to
        /// the full path. On cancel the tab is left untouched.
        /// </summary>
        private bool LoadPdfFile(TabItem tabItem)
        {
            OpenFileDialog openDlg = new OpenFileDialog { Filter = EVVOZO.Commander.Properties.Resources.FILTER_PDF };
            bool? result = openDlg.ShowDialog();

            if (result.HasValue && result.Value)
            {
                (((tabItem.Header as StackPanel).Children[0]) as TextBlock).Text = System.IO.Path.GetFileNameWithoutExtension(openDlg.FileName);
                (tabItem.Content as WebBrowser).Navigate(openDlg.FileName);
                return true;
            }

            return false;
        }

        #endregion Public Methods

        #region Private Members

        private enum PdfViewPos { LEFT, RIGHT, HIDDEN };
        private bool m_IsPdfLoaded = false;
        /// <summary>
        /// This starts as RIGHT rather than HIDDEN, so the constructor's HidePdfView call gets past
        /// its guard and collapses the panel.
        /// </summary>
        private PdfViewPos m_PdfViewPos = PdfViewPos.RIGHT;

        #endregion Private Members
    }
}
