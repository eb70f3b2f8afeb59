using EVVOZO.Commander.Helper;
using EVVOZO.Commander.Main;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EVVOZO.Commander.Terminal
{
  /// <summary>
  /// Interaction logic for TerminalView.xaml
  /// </summary>
  public partial class TerminalView : UserControl
  {
    //- variables (private) -----------------------------------------------------------------------

    private int       m_AdvertWidth;
    private int       m_ContentWidth;
    private System.Timers.Timer m_AdvertTimer;
    private int       m_AdvertNr;
    private ScrollViewer m_ScrollViewer;

    //- constructor -------------------------------------------------------------------------------

    public TerminalView()
    {
      this.InitializeComponent();

      // Model reaches into MainApp.AppModel, which the designer does not build, so the wiring and
      // the advert timer are skipped there.
      if( !DesignerProperties.GetIsInDesignMode( this ) )
      {
        InitView();
      }
    }

    /// <summary>
    /// Reset values
    /// </summary>
    private void InitView()
    {
      this.DataContext = Model;


      // add event handlers

      this.Loaded += OnLoaded;
      this.SizeChanged += OnSizeChanged;

      ctlTermFlowDoc.PreviewMouseRightButtonDown += OnMouseDown;

      ctlCommandBox.KeyUp += OnCmdKeyUp;
      ctlCommandBox.PreviewKeyUp += OnCmdPreviewKeyUp;

      DataObject.AddCopyingHandler(ctlTermFlowDoc, OnCopy);

      //image adverts
      m_AdvertTimer = new System.Timers.Timer();
      // System.Timers.Timer raises Elapsed on a worker thread, so the handler must not touch the
      // image control directly.
      m_AdvertTimer.Elapsed += OnAdvertTimer;
      m_AdvertTimer.Interval = 2 * 60 * 1000; // 2 min

      // ShowNextAdvert increments before it loads, so starting at 1 shows image 02 first; the
      // cycle then runs 3, 4, 1, 2.
      m_AdvertNr = 1;
      ShowNextAdvert();
      m_AdvertTimer.Start();
    }


    /// <summary>
    /// Reference to view model
    /// </summary>
    public TerminalModel Model
    {
      get { return MainApp.AppModel.MainViewModel.TerminalModel; }
    }

    /// <summary>
    /// Set/resize advert image
    /// </summary>
    internal void ResizeAdvert()
    {
      ResizeAdvert(m_ContentWidth);
    }

    /// <summary>
    /// Set/resize advert image
    /// </summary>
    private void ResizeAdvert(int contentWidth)
    {
      if (Model.IsAdvertsVisible)
      {
        ctlAdvertBorder.Visibility = Visibility.Visible;
        ctlTermBorder.BorderThickness = new Thickness(0, 1, 1, 0);
        ctlAdvertBorder.BorderThickness = new Thickness(0, 1, 0, 0);

        // 0.5 for width < 500, decreasing down to 0.3 for wider views
        double factor;
        // Widths of 500 and up lower the factor by 0.01 per 100 px and stop at 0.3. For example,
        // 500 gives 0.5 (250 px advert), 1000 gives 0.45 (450 px), and 2500 and more give 0.3 (750
        // px at 2500). A width of 0 also takes this branch and yields an advert width of 0.
        if( contentWidth <= 0 || contentWidth >= 500 )
        {
          factor = 0.5 - (contentWidth - 500) / 10000.0;
          if( factor < 0.3 )
          {
            factor = 0.3;
          }
        }
        else
        {
          factor = 0.5;
        }
        var advertWidth = (int)(contentWidth * factor);

        // resize grid
        if( advertWidth != m_AdvertWidth )
        {
          m_AdvertWidth = advertWidth;

          var colDefs = ctlGridContent.ColumnDefinitions;
          // Column 0 gets a fixed pixel width and the star column 1 takes whatever remains for the
          // advert.
          colDefs[0].Width = new GridLength(contentWidth - m_AdvertWidth);
          colDefs[1].Width = new GridLength(1, GridUnitType.Star);
        }
      }
      else
      {
        var colDefs = ctlGridContent.ColumnDefinitions;
        colDefs[0].Width = new GridLength(1, GridUnitType.Star);
        colDefs[1].Width = new GridLength(0);

        m_AdvertWidth = 0;

        ctlAdvertBorder.Visibility = Visibility.Hidden;
        ctlTermBorder.BorderThickness = new Thickness(0, 1, 1, 0);
      }

      // Kept so the parameterless ResizeAdvert can reapply the layout, e.g. after IsAdvertsVisible
      // changes, without a new size event.
      m_ContentWidth = contentWidth;
    }


    /// <summary>
    /// Show next advert image
    /// </summary>
    private void ShowNextAdvert()
    {
      if (Model.IsAdvertsVisible)
      {
        if (++m_AdvertNr > 4)
        {
          m_AdvertNr = 1;
        }

        string lang = "en_";
        // With lang "en_" and number 3 this yields ".../advert_en_03.jpg"; the literal 0 works
        // because the number stays within 1..4.
        string path = String.Format("/EVVOZO-Commander;component/Adverts/advert_{0}0{1}.jpg", lang, m_AdvertNr);
        ctlAdvertImage.Source = new BitmapImage(new Uri(path, UriKind.Relative));
      }
    }

    /// <summary>
    /// Scroll viewer to end position
    /// </summary>
    internal void ScrollToEnd()
    {
      // The ScrollViewer is found once by following the first child down the visual tree and then
      // cached. If the template is not built yet, nothing is cached and the search runs again on
      // the next call.
      if (m_ScrollViewer == null)
      {
        DependencyObject dependencyObject = ctlTermFlowDoc;
        while (dependencyObject != null && m_ScrollViewer == null)
        {
          if (VisualTreeHelper.GetChildrenCount(dependencyObject) > 0)
          {
            dependencyObject = VisualTreeHelper.GetChild((Visual)dependencyObject, 0);
            m_ScrollViewer = dependencyObject as ScrollViewer;
          }
          else
          {
            dependencyObject = null;
          }
        }
      }

      if (m_ScrollViewer != null)
      {
        m_ScrollViewer.ScrollToEnd();
      }
    }

    //- event handlers (private) ------------------------------------------------------------------

    /// <summary>
    /// Callback view loaded event
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      Model.OnViewLoaded(this);
      // Detached after the first call because Loaded can fire again, so Model.OnViewLoaded runs
      // only on the first load.
      this.Loaded -= OnLoaded;
    }

    /// <summary>
    /// Callback size changed -> resize advert image
    /// </summary>
    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Height changes do not affect the column split.
      if (e.WidthChanged)
      {
        ResizeAdvert((int)e.NewSize.Width);
      }
    }

    /// <summary>
    /// Callback adverts timer -> show next advert
    /// </summary>
    private void OnAdvertTimer(Object source, System.Timers.ElapsedEventArgs e)
    {
      // ShowNextAdvert sets a WPF image source, which belongs to the UI thread, so it is handed to
      // Post instead of being called on this timer thread.
      MainApp.Current.Post(new Action(() => ShowNextAdvert()));
    }


    #region user command box

    /// <summary>
    /// Callback send device command
    /// </summary>
    private void OnCmdKeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        Model.SendDevCmd.Execute(sender);
      }
    }


    /// <summary>
    /// Callback send device command
    /// </summary>
    private void OnCmdPreviewKeyUp(object sender, KeyEventArgs e)
    {
      bool ctrl = ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control);
      bool shift = ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift);

      // Runs before OnCmdKeyUp. When the key combination maps to a stored command, the text is
      // replaced and the event marked handled. That also stops the bubbling KeyUp, so the command
      // is only filled in, not sent. F10 comes as a system key, as in the settings dialog.
      string cmd = MainApp.AppModel.GetUserCmd(ctrl, shift, e.Key == Key.System ? e.SystemKey : e.Key);
      if (cmd != null)
      {
        ((ComboBox)sender).Text = cmd;
        e.Handled = true;
      }
    }

    #endregion


    #region flow doc

    /// <summary>
    /// Callback document copy -> copy current selected text only
    /// </summary>
    private void OnCopy(object sender, DataObjectCopyingEventArgs e)
    {
      // Only plain text reaches the clipboard. The default copy is cancelled either way, so if no
      // text format is present the clipboard stays unchanged.
      if (e.DataObject.GetDataPresent(DataFormats.Text))
      {
        Clipboard.SetText((string)e.DataObject.GetData(DataFormats.Text));
      }
      e.CancelCommand();
    }

    /// <summary>
    /// Callback view mouse down -> select whole line
    /// </summary>
    private void OnMouseDown(object sender, MouseButtonEventArgs e)
    {
      TextSelection select = ctlTermFlowDoc.Selection;
      if (select.IsEmpty)
      {
        // An empty selection sits at the caret, so this picks the caret's line, not the one under
        // the mouse. On the last line GetLineStartPosition(1) is null and nothing is selected.
        var lineStart = select.Start.GetLineStartPosition(0);
        var lineEnd = select.Start.GetLineStartPosition(1);
        if (lineStart != null && lineEnd != null)
          ctlTermFlowDoc.Selection.Select(lineStart, lineEnd);
      }
    }

    #endregion


    #region logo

    /// <summary>
    /// Callback evvozo logo -> open website
    /// </summary>
    private void OnLogoMouseUp(object sender, MouseEventArgs e)
    {
      System.Diagnostics.Process.Start(EVVOZO.Commander.Properties.Resources.URL_EVVOZO);
    }

    #endregion


    #region status

    /// <summary>
    /// Callback status ntrip double click -> show ntrip dlg
    /// </summary>
    private void OnMouseDownNTRIP(object sender, MouseButtonEventArgs ev)
    {
      // ClickCount 2 limits this to the second press of a double click.
      if (ev.LeftButton == MouseButtonState.Pressed && ev.ClickCount == 2)
      {
        MainApp.AppModel.MainViewModel.OnShowNtripDlg.Execute(null);
      }
    }

    /// <summary>
    /// Callback status local reference double click -> show transform dlg
    /// </summary>
    private void OnMouseDownTransform(object sender, MouseButtonEventArgs ev)
    {
      if (ev.LeftButton == MouseButtonState.Pressed && ev.ClickCount == 2)
      {
        MainApp.AppModel.MainViewModel.OnShowTransformDlg.Execute(null);
      }
    }


    /// <summary>
    /// Callback status satelllite count double click -> show sky view
    /// </summary>
    private void OnMouseDownSatCount(object sender, MouseButtonEventArgs ev)
    {
      if (ev.LeftButton == MouseButtonState.Pressed && ev.ClickCount == 2)
      {
        MainApp.MainView.ShowSkyViewDlg(true);
      }
    }

    #endregion
  }
}
