/*
 * Keeps satellite counts and a satellite list for a sky view up to date from GSV data delivered by
 * the NMEA IPC client. The constructor subscribes to the client's GSV event and Close
 * unsubscribes; each event is posted through MainApp.Current.Post and then applied, with a null
 * GSV clearing the view.
 */
using static EVVOZO.Commander.Localizer;
using EVVOZO.Commander.Main;
using System;

namespace EVVOZO.Commander.Dialogs.SkyView
{
    public class SkyViewModel : BaseModel
    {
        //===========================================
        // constructor

        public SkyViewModel()
        {
            Localizer = MainApp.AppModel.Localizer;

            // Counts are kept as strings and start at "0" until the first GSV arrives.
            AddValueProperty("UsedSatCount", "0");
            AddValueProperty("SatsInView", "0");
            Satellites = new ObservableSatList();

            // The event keeps a reference to this model until Close removes the handler, so Close
            // has to run when the dialog goes away.
            MainApp.AppModel.MainViewModel.IpcNMEAClient.OnGSVCompleteEvent += OnIpcGSVComplete;
        }

        //============================================
        // close

        public override void Close()
        {
            MainApp.AppModel.MainViewModel.IpcNMEAClient.OnGSVCompleteEvent -= OnIpcGSVComplete;
        }

        //=========================================
        // properties


        public ObservableSatList Satellites { get; private set; }

        public string UsedSatCount
        {
            get { return GetStringProperty("UsedSatCount", string.Empty); }
            set { SetValueProperty("UsedSatCount", value); }
        }

        public string SatsInView
        {
            get { return GetStringProperty("SatsInView", string.Empty); }
            set { SetValueProperty("SatsInView", value); }
        }

        //===================================
        // actions

        private void OnIpcGSVComplete(CoreNET.GSVString gsv)
        {
            // The handler does no work itself; the update is handed to MainApp.Current.Post with
            // the received GSV captured in the lambda.
            MainApp.Current.Post(new Action(() => OnGSVComplete(gsv)));
        }

        private void OnGSVComplete(CoreNET.GSVString gsv)
        {
            // A null GSV resets both counts to "0" and empties the list instead of keeping stale
            // values.
            if (gsv == null)
            {
                SatsInView = "0";
                UsedSatCount = "0";
                Satellites.ClearSatellites();
                return;
            }

            SatsInView = gsv.SatellitesInView.ToString();
            UsedSatCount = gsv.SatellitesInUse.ToString();
            Satellites.SetSatellites(gsv);
        }


        //===========================================
        // dialog text

        private string GetText(string node)
        {
            return Localizer.GetDialogText(SubGroup.SkyView, node);
        }

        public string LOC_DLG_TITLE { get { return GetText("Title"); } }
        public string LOC_SATS_ID { get { return GetText("Id"); } }
        public string LOC_SATS_SNR { get { return GetText("SNR"); } }
        public string LOC_SATS_ELEV { get { return GetText("Elevation"); } }
        public string LOC_SATS_AZIM { get { return GetText("Azimut"); } }
        public string LOC_SATS_GNSS { get { return GetText("GNSS"); } }
        public string LOC_SATS_SYS { get { return GetText("System"); } }
        public string LOC_SATS_USED { get { return GetText("Used"); } }
        public string LOC_SATS_IN_USE { get { return GetText("InUse"); } }
        public string LOC_SATS_IN_VIEW { get { return GetText("InView"); } }
    }
}
