/*
 * Backs a dialog that picks the file raw log data is written to and can show a timestamped form of
 * its name. The path starts from the raw-data log path in the application settings. The SelectFile
 * command replaces that path through a save-file dialog. Picking a file and toggling AddTimeToFile
 * both rebuild NameWithTimestamp. All three values live in named properties registered with the
 * base model in the constructor, so the typed properties only read and write those entries.
 */
using Microsoft.Win32;
using EVVOZO.Commander.Main;
using EVVOZO.Commander.Properties;
using System;
using System.IO;

namespace EVVOZO.Commander
{
    public class SaveLogFileModel : BaseModel
    {
        public SaveLogFileModel()
        {
            AddValueProperty(nameof(SelectedFile), string.Empty);
            AddValueProperty(nameof(NameWithTimestamp), string.Empty);
            AddValueProperty(nameof(AddTimeToFile), false);

            SelectFile = new RelayCmd(DoSelectFile);

            // Localization stuff
            MainAppModel main = MainApp.AppModel;
            Localizer = main.Localizer;

            string path = main.Settings.RawDataLogPath;
            // A blank or whitespace-only setting keeps the empty default, so the dialog starts
            // with no path.
            if (!string.IsNullOrWhiteSpace(path)) SelectedFile = path;
        }

        /// <summary>
        /// Nothing is persisted here; the chosen path is not written back to the settings by this
        /// class.
        /// </summary>
        public override void Close()
        { }

        public RelayCmd SelectFile { get; private set; }

        private void DoSelectFile(object arg)
        {
            SaveFileDialog dlgFile = new SaveFileDialog
            {
                Filter = Resources.FILTER_LOG
            };
            // Opens the dialog in the folder of the current path. If that path cannot be parsed,
            // the exception is swallowed and the dialog uses its own default folder.
            try
            {
                if (!string.IsNullOrWhiteSpace(SelectedFile))
                {
                    string path = Path.GetDirectoryName(SelectedFile);
                    if (path != null) dlgFile.InitialDirectory = path;
                }
            }
            catch (Exception) { }

            // ShowDialog returns a nullable bool, and a cancelled dialog counts as false, which
            // leaves the path and the timestamped name unchanged.
            if (dlgFile.ShowDialog().GetValueOrDefault())
            {
                SelectedFile = dlgFile.FileName;
                UpdateFileName();
            }
        }

        // Filename -----------------------------------------------------------

        public string SelectedFile
        {
            get { return GetStringProperty(nameof(SelectedFile)); }
            set { SetValueProperty(nameof(SelectedFile), value); }
        }

        public string NameWithTimestamp
        {
            get { return GetStringProperty(nameof(NameWithTimestamp)); }
            set { SetValueProperty(nameof(NameWithTimestamp), value); }
        }

        public bool AddTimeToFile
        {
            get { return GetStatusProperty(nameof(AddTimeToFile)); }
            set
            {
                SetValueProperty(nameof(AddTimeToFile), value);
                UpdateFileName();
            }
        }

        /// <summary>
        /// The timestamp is taken when this runs, on a file pick or a checkbox change, not when
        /// logging starts. The name stays empty when the flag is off or the path has no file name,
        /// such as a path ending in a separator.
        /// </summary>
        private void UpdateFileName()
        {
            string name = string.Empty;
            if (AddTimeToFile)
            {
                string file = SelectedFile;
                string fileName = Path.GetFileNameWithoutExtension(file);
                if (fileName.Length > 0)
                {
                    string ext = Path.GetExtension(file);
                    DateTime now = DateTime.Now;
                    // Month, day, hour, minute and second are padded to two digits and the whole
                    // name is bracketed: gps.txt at 9:05:07 on day 3 of month 4 gives
                    // [gps-<year>-04-03-09-05-07.txt].
                    name = $"[{fileName}-{now.Year}-{now.Month:d2}-{now.Day:d2}-{now.Hour:d2}-{now.Minute:d2}-{now.Second:d2}{ext}]";
                }
            }
            NameWithTimestamp = name;
        }

        #region Localization

        private string GetLogFileText(string node)
        {
            return Localizer.GetDialogText(Localizer.SubGroup.SaveLogFile, node);
        }

        public string LOC_DLG_TITLE => GetLogFileText("Title");

        public string LOC_GRP_PATH => GetLogFileText("PathTitle");

        public string LOC_ADD_TIME => GetLogFileText("PathAddTime");

        public string LOC_BTN_OK => MainApp.AppModel.LOC_BUTTON_OK;

        #endregion Localization
    }
}
