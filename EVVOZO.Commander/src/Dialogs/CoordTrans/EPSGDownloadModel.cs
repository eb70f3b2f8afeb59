/*
 * Backs a dialog that takes an EPSG code typed by the user, fetches that coordinate system through
 * a RefSystemsMgr and writes the manager's systems back to disk. The constructor loads the stored
 * systems from MainApp.EPSGSystemsPath into the manager, and a successful fetch saves to the same
 * path, so the load has to come before any download. The OK command drives the flow. It runs the
 * download and closes the window with a true result only on success; otherwise an error message is
 * shown and the dialog stays open. The remaining members supply localized texts for the view's
 * bindings.
 */
using CoreNET;
using EVVOZO.Commander.Main;

namespace EVVOZO.Commander.Dialogs.CoordTrans
{
    /// <summary>
    /// Interface zum Herunterladen und Speichern von Koordinatensystemen von EPSG.io
    /// </summary>
    public class EPSGDownloadModel : BaseModel
    {
        /// <summary>
        /// Koordinatensystemmanager
        /// </summary>
        private RefSystemsMgr m_RefSysMgr = new RefSystemsMgr();

        #region Construction

        /// <summary>
        /// Localizer is assigned first because the LOC_ text properties read through it; the
        /// EpsgIdent value starts empty.
        /// </summary>
        public EPSGDownloadModel()
        {
            this.Localizer = MainApp.AppModel.Localizer;

            AddValueProperty("EpsgIdent", string.Empty);

            OnOK = new RelayCmd(DoOnOK);

            // The manager is filled from the same path that DownloadEpsg later passes to
            // SaveSystems, so the file is written back where it was read from.
            m_RefSysMgr.LoadSystems(MainApp.EPSGSystemsPath);
        }

        public override void Close()
        {
            // nothing to dispose
        }

        #endregion // Construction

        #region Commands

        public RelayCmd OnOK { get; private set; }

        private void DoOnOK(object arg)
        {
            var wndPopup = arg as System.Windows.Window;
            // The && short-circuits: without a Window argument no download is attempted. After a
            // failed download the window stays open so the code can be corrected.
            if (wndPopup != null && DownloadEpsg())
            {
                wndPopup.DialogResult = true;
                wndPopup.Close();
            }
        }

        #endregion // Commands

        #region Helpers

        /// <summary>
        /// Returns true only after a successful fetch and save. EpsgIdent must parse as an unsigned
        /// integer above zero: "123" proceeds, while "0", "-5" or "abc" show the invalid-EPSG
        /// message and return false.
        /// </summary>
        private bool DownloadEpsg()
        {
            uint epsgCode;
            if (uint.TryParse(EpsgIdent, out epsgCode) && epsgCode > 0)
            {
                // The wait cursor covers the blocking fetch and is cleared right after it, before
                // any message box appears.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                var err = m_RefSysMgr.FetchByEPSG(epsgCode);
                System.Windows.Input.Mouse.OverrideCursor = null;

                // A nonzero result is an error code. Its text comes from ErrorMsg.GetErrorText,
                // and nothing is saved in that case.
                if (err != 0)
                {
                    MainApp.ShowErrorMsg(ErrorMsg.GetErrorText(err), null);
                    return false;
                }

                m_RefSysMgr.SaveSystems(MainApp.EPSGSystemsPath);
                return true;
            }

            MainApp.ShowErrorMsg(LOC_ERRMSG_INVALID_EPSG, null);
            return false;
        }

        #endregion // Helpers

        #region Properties

        public string EpsgIdent
        {
            get { return GetStringProperty("EpsgIdent", string.Empty); }
            set { SetValueProperty("EpsgIdent", value); }
        }

        #endregion // Properties

        #region Text Bindings

        /// <summary>
        /// Text zum Schlüssel im Download-Formular lesen
        /// </summary>
        /// <param name="node">Schlüsselwort</param>
        /// <returns>Text aus Sprachdatei</returns>
        private string GetTransformText(string node)
        {
            return this.Localizer.GetDialogText(Localizer.SubGroup.EpsgDownload, node);
        }

        /// <summary>
        /// Text zum Schlüssel in globalen Schaltfläche-Texten lesen
        /// </summary>
        /// <param name="node">Schlüsselwort</param>
        /// <returns>Text aus Sprachdatei</returns>
        private string GetButtonText(string node)
        {
            return this.Localizer.GetAppText(Localizer.SubGroup.Global, node);
        }

        /// <summary>
        /// Text zum Schlüssel in globalen Fehlertexten lesen
        /// </summary>
        /// <param name="node">Schlüsselwort</param>
        /// <returns>Text aus Sprachdatei</returns>
        private string GetErrorText(string node)
        {
            return this.Localizer.GetErrorText(Localizer.SubGroup.Global, node);
        }

        // Fixed Text Bindings

        public string LOC_DLG_TITLE { get { return GetTransformText("Title"); } }
        public string LOC_EPSG_ID { get { return GetTransformText("EpsgId"); } }
        public string LOC_BTN_DOWNLOAD { get { return GetButtonText("ButtonsDownload"); } }
        public string LOC_ERRMSG_INVALID_EPSG { get { return GetErrorText("InvalidEPSG"); } }

        #endregion // Text Bindings
    }
}
