using System;
using System.ComponentModel;
using System.Windows;
using EVVOZO.Commander.Dialogs.SkyView;
using EVVOZO.Commander.Settings;
using EVVOZO.Commander.Sources.Main.View;

namespace EVVOZO.Commander.Main
{
  /// <summary>
  /// Interaction logic for MainView.xaml
  /// </summary>
  public partial class MainView : Window
  {
    //---------------------------------------------------------------------
    #region Member

    private bool m_IsTinyMode;
    /// <summary>
    /// Both views are created on first use and kept, so switching back shows the same instance with
    /// its state.
    /// </summary>
    private MainViewFull     m_ViewFull;         // Hauptansicht
    private MainViewTiny     m_ViewTiny;         // Tiny-Ansicht
    private SkyViewDlg       m_SkyView;          // SkyView (SVG) Sky Viewer

      #endregion  // Member



      //---------------------------------------------------------------------
      #region Life-Cycle

      /// <summary>
      /// Constructor of class.
      /// </summary>
    public MainView ( )
    {
      InitializeComponent ( );

      // Stop here in the designer, since everything below reads MainApp.AppModel.
      if ( DesignerProperties.GetIsInDesignMode ( this ) )
        return;

      // Setzt alle Property von Klasse Model
      ShowFullSize ( );
      // ShowFullSize has already run with m_IsTinyMode false, so no tiny-view position is saved at
      // start-up.
      Loaded          += OnLoaded;
      Closing         += OnClosing;
      ContentRendered += OnContentRendered;
      DataContext      = Model;
    }
    #endregion  // Life-Cycle

    //---------------------------------------------------------------------
    #region Properties
      /// <summary>
      /// Model instance of app.
      /// </summary>
    private MainViewModel Model
    {
      get  { return MainApp.AppModel.MainViewModel;  }
    }

    #endregion  // Properties



    //---------------------------------------------------------------------
    #region Methods

    //-----------------------------------------------------------
    // Model und Root-Control wird auf die Größe des Client gesetzt
    /// <summary>
    /// change view to full size (ein/aus Tiny-Modus)
    /// </summary>
    public void ShowFullSize ( )
    {
      AppSettings set = MainApp.AppModel.Settings;

      // aktuelle Fensterposition für die Tiny-Ansicht merken
      if ( m_IsTinyMode )
        set.TinyViewPosition =  new Point ( Left, Top );

      // Model and View erstmal die größe des Desktop überlassen
      double width  = Math.Min ( 1250, SystemParameters.PrimaryScreenWidth );
      // The starting size is 1250 x 750, capped to the primary screen: a 1024 x 768 screen gives
      // 1024 x 750.
      double height = Math.Min ( 750, SystemParameters.PrimaryScreenHeight );

      // Total Minimize nicht aktiviert
      m_IsTinyMode = false;
      MinWidth     = 600;
      Width        = width;
      MinHeight    = 34;
      Height       = height;
      ResizeMode   = ResizeMode.CanResizeWithGrip;
      Topmost = false;

      // gespeicherte Fensterposition hernehmen falls vorhanden 
      if ( set.HasMainViewPosition )
      {
        Point pos = MainApp.AppModel.Settings.MainViewPosition;
        // A saved coordinate at or beyond the primary screen's width or height falls back to 0.
        // Smaller values, negative ones included, are used as saved.
        Left =  pos.X < SystemParameters.PrimaryScreenWidth  ? pos.X : 0;
        Top  =  pos.Y < SystemParameters.PrimaryScreenHeight ? pos.Y : 0;
      }

      // ermittelt das Grafik-Root-Element fuer die Breite in Customer-Modus
      if ( null == m_ViewFull )
        m_ViewFull = new MainViewFull ( );

      ctrlContent.Content = m_ViewFull;
      InvalidateVisual ( );
    }

    //-----------------------------------------------------------
    // Model und Root-Control wird auf Tiny-Zustand umgeschaltet:
    // App-Includes werden entladen und Mimimized-Window gesetzt
    public void ShowTinySize ( )
    {
      // aktuellen Zustand merken
      if ( WindowState == WindowState.Maximized )
        RestoreWindow ( true );

      AppSettings set = MainApp.AppModel.Settings;

      // aktuelle Fensterposition für die Vollbild-Ansicht merken
      if ( !m_IsTinyMode )
        set.MainViewPosition =  new Point ( Left, Top );

      // ermittelt das Grafik-Root-Element fuer die Breite im Customimer-Modus
      if ( null == m_ViewTiny )
      {
        m_ViewTiny           = new MainViewTiny ( );
        ctrlContent.Content  = m_ViewTiny;
      }
      else
        ctrlContent.Content = m_ViewTiny;

      m_IsTinyMode  = true;

      // Position und Breite / Höhe muss am Ende stehen, da der SubViewer auf Groesse reagiert !!!
      // centred for the tiny width set below, not the full view's width
      Left          = (SystemParameters.PrimaryScreenWidth - 1005) / 2;
      Top           = 0;
      Width         = 1005;
      Height        = 34;
      MinHeight     = Height;
      ResizeMode    = ResizeMode.NoResize;
      // The tiny bar stays on top only when TinyAppModal is set; ShowFullSize always clears
      // Topmost.
      Topmost       = set.TinyAppModal;

      // gespeicherte Fensterposition hernehmen falls vorhanden 
      if ( set.HasTinyViewPosition )
      {
        Point pos = MainApp.AppModel.Settings.TinyViewPosition;
        // A saved tiny position replaces the centred default, without the screen check used for
        // the full view.
        Left      = pos.X;
        Top       = pos.Y;
      }

      ctrlContent.InvalidateVisual ( );
      InvalidateVisual ( );
    }

    //-----------------------------------------------------------
    public bool RestoreWindow ( bool switchToTiny )
    {
      // Window maximieren und im Vollbild-Modus schalten ?
      bool result = false;
      
      // im Tiny-Mode ?
      if ( m_IsTinyMode )
        ShowFullSize ( );
      else
      {
        // Voll-Bild maximieren ?
        if ( WindowState != WindowState.Maximized )
        {
          // True only when this call maximised the window.
          WindowState = WindowState.Maximized;
          result      = true;
        }
        else
        {
          WindowState = WindowState.Normal;
          // A MinHeight of 34 lets ShowTinySize drop the window to its 34-pixel bar after leaving
          // Maximized; a plain restore keeps at least 400.
          MinHeight   = switchToTiny ? 34 : 400;
        }
      }

      InvalidateVisual ( );

      return result;
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// wechselt zwischen Normal-/MaximizedWindow wenn der Tiny-
    /// Viewer nicht gerade angezeigt wird
    /// </summary>
    public void SwitchWindowSize ( )
    {
      if ( m_IsTinyMode )
        return;

      // Ignored in tiny mode, where the window has a fixed size.
      Model.OnSysRestore.Execute ( null );
    }

    //---------------------------------------------------------------------
    public void ShowPdfView ( bool left )
    {
      // Ignored in tiny mode or before the full view exists.
      if ( m_IsTinyMode || null == m_ViewFull )
        return;

      m_ViewFull.ShowPdfView ( left );
    }

    //---------------------------------------------------------------------
    public void HidePdfView ( )
    {
      if ( m_IsTinyMode || null == m_ViewFull )
        return;

      m_ViewFull.HidePdfView ( );
    }

    #endregion    // Methods



    //---------------------------------------------------------------------
    #region Handler

    //-----------------------------------------------------------
    // Window wurde geladen
    /// <summary>
    /// OnLoaded-Handler for window loading.
    /// </summary>
    void OnLoaded (object sender, RoutedEventArgs e)
    {
      Model.OnViewLoaded ( );
    }

    //-----------------------------------------------------------
    // Window soll geschlossen werden
    /// <summary>
    /// OnClosing-Handler for window closing.
    /// </summary>
    void OnClosing (object sender, CancelEventArgs e)
    {
      AppSettings set = MainApp.AppModel.Settings;

      // aktuelle Fensterposition merken
      if ( m_IsTinyMode )
        set.TinyViewPosition =  new Point ( Left, Top );
      else
      {
        // Only the shown view's position is saved here, since the other view's position was saved
        // when switching away from it. The maximised flag is only updated in full view.
        set.MainViewPosition =  new Point ( Left, Top );
        set.MainViewMaximized = WindowState.Maximized == WindowState;
      }

      set.ActiveLanguage = Model.Localizer.ActiveLangID;

      // Model auch schliessen
      Model.Close ( );
    }

    //-----------------------------------------------------------
    // Window-Content wurde gerendert --> gesetzte Fensterposition
    // anlegen da FloatingMessageBox ansonsten im falschen Monitor landet
    /// <summary>
    /// OnContentRendered-Handler for content rendering.
    /// </summary>
    void OnContentRendered (object sender, EventArgs e)
    {
      // Runs once, so saved positions are reapplied only on the first render.
      ContentRendered -= OnContentRendered;
      AppSettings set = MainApp.AppModel.Settings;

      if ( m_IsTinyMode && set.HasTinyViewPosition )
      {
        // aktuelle Fensterposition fuer die Tiny-Ansicht setzen
      Point pos = MainApp.AppModel.Settings.TinyViewPosition;
        Left      = pos.X;
        Top       = pos.Y;
      }
      else if ( !m_IsTinyMode && set.HasMainViewPosition )
      {
        // aktuelle Fensterposition fuer die Vollbild-Ansicht setzen
        Point pos = MainApp.AppModel.Settings.MainViewPosition;
        // Here the saved full-view position is applied as stored, without the primary-screen check
        // used in ShowFullSize.
        Left      = pos.X;
        Top       = pos.Y;
      }

      // Maximised after positioning, so the window maximises on the monitor that holds the saved
      // position. The flag is read whatever the current mode.
      if (MainApp.AppModel.Settings.MainViewMaximized)
        WindowState = WindowState.Maximized;
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// zeigt den SkyView/SVG-Viewer oder gibt die Referenz darauf frei
    /// </summary>
    /// <param name="show"></param>
    internal void ShowSkyViewDlg ( bool show )
    {
      // Viewer anzeigen ?
      if ( show )
      {
        // Created once and reused. A closed WPF window cannot be shown again, so
        // ShowSkyViewDlg(false) has to drop the reference when the dialog closes, letting the next
        // show build a new one.
        if ( null == m_SkyView )
        {
          SkyViewModel model  = new SkyViewModel ( );
          // Owned by the main window, so it stays above it and minimises with it.
          m_SkyView           = new SkyViewDlg ( )
          {
            Owner      = MainApp.Current.MainWindow,
            DataContext = model
          };
        }

        m_SkyView.Show ( );
      }
      // Viewer-Referenz freigeben
      else
        m_SkyView = null;
    }
    #endregion    // Handler
  }
}
