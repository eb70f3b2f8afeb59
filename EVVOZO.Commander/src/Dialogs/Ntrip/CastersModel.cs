/*
 * Backs the NTRIP caster picker. The constructor loads all casters once from NtripTable, sorts
 * them with CasterCmp and collects their distinct countries in first-seen order. Assigning Country
 * refills the bound Casters collection with that country's entries and clears SelectedCaster. OK
 * closes the dialog only when a caster is selected, and the initial country is Deutschland when
 * present, otherwise the first in the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using CoreNET;
using EVVOZO.Commander.Main;

namespace EVVOZO.Commander.Dialogs.Ntrip
{
    internal class CasterCmp : IComparer<NtripCaster>
    {
        /// <summary>
        /// A null on either side compares equal, so sorting never calls CompareTo on null; all
        /// other pairs use NtripCaster's own ordering.
        /// </summary>
        public int Compare(NtripCaster c1, NtripCaster c2)
        {
            if (null == c1 || null == c2)
                return 0;
            return c1.CompareTo(c2);
        }
    }

    public class CastersModel : BaseModel
    {
        /// <summary>
        /// Holds the full sorted list from the table, while Casters holds only the filtered subset
        /// on show.
        /// </summary>
        private List<NtripCaster> m_AllCasters;

        public CastersModel()
        {
            Localizer = MainApp.AppModel.Localizer;
            AddProperties();
            AddCommands();
            m_AllCasters = null;
            Casters = new ObservableCollection<NtripCaster>();
            Countries = new List<string>(20);
            FetchCasters();
        }

        public override void Close()
        {
        }

        private void AddProperties()
        {
            AddValueProperty("Country", string.Empty);
        }

        private void AddCommands()
        {
            OnCancel = new RelayCmd(DoOnCancel);
            OnOK = new RelayCmd(DoOnOK);
        }

        public RelayCmd OnCancel { get; private set; }
        private void DoOnCancel(object arg)
        {
            if (arg is Window dlg)
            {
                dlg.DialogResult = false;
                dlg.Close();
            }
        }

        public RelayCmd OnOK { get; private set; }
        /// <summary>
        /// Without a selected caster the click does nothing and the dialog stays open.
        /// </summary>
        private void DoOnOK(object arg)
        {
            if (arg is Window dlg && null != SelectedCaster)
            {
                dlg.DialogResult = true;
                dlg.Close();
            }
        }

        /// <summary>
        /// If LoadCasters returns null, both Countries and Country stay empty, so this path never
        /// asks FilterCasters to walk the null list.
        /// </summary>
        private void FetchCasters()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Countries.Clear();
            using (NtripTable table = new NtripTable())
            {
                m_AllCasters = table.LoadCasters();
                if (null != m_AllCasters)
                {
                    m_AllCasters.Sort(new CasterCmp());
                    // Because the list is already sorted, Countries follows the order in which
                    // each country first appears in it.
                    foreach (var c in m_AllCasters)
                    {
                        if (!Countries.Contains(c.Country))
                            Countries.Add(c.Country);
                    }
                }
            }
            Mouse.OverrideCursor = null;
            // select initial country
            Country = string.Empty;
            SelectedCaster = null;
            if (Countries.Count > 0)
            {
                if (Countries.Contains("Deutschland"))
                    Country = "Deutschland";
                else
                    Country = Countries[0];
            }
        }

        /// <summary>
        /// An empty or whitespace country leaves Casters empty. Country matching uses exact,
        /// case-sensitive string equality.
        /// </summary>
        private void FilterCasters(string country)
        {
            Casters.Clear();
            SelectedCaster = null;
            if (!string.IsNullOrWhiteSpace(country))
            {
                foreach (var c in m_AllCasters)
                {
                    if (c.Country.Equals(country))
                        Casters.Add(c);
                }
            }
        }

        public List<string> Countries { get; private set; }
        public ObservableCollection<NtripCaster> Casters { get; private set; }

        public string Country
        {
            get { return GetStringProperty("Country", string.Empty); }
            set
            {
                if (SetValueProperty("Country", value))
                    FilterCasters(value);
            }
        }
        /// <summary>
        /// A plain property with no change notification; FilterCasters resets it to null for each
        /// new country.
        /// </summary>
        public NtripCaster SelectedCaster { get; set; }
        // TEXT ACCORDING TO LANGUAGE
        private string GetNtripText(string node)
        {
            return Localizer.GetDialogText(Localizer.SubGroup.Ntrip, node);
        }

        /// <summary>
        /// Button captions come from the global application texts, not from the Ntrip dialog group.
        /// </summary>
        private string GetButtonText(string node)
        {
            return Localizer.GetAppText(Localizer.SubGroup.Global, node);
        }

        public string LOC_DLG_TITLE
        {
            get { return GetNtripText("CastersTitle"); }
        }

        public string LOC_NAME
        {
            get { return GetNtripText("CastersName"); }
        }

        public string LOC_IP
        {
            get { return GetNtripText("CastersIP"); }
        }

        public string LOC_PORT
        {
            get { return GetNtripText("CastersPort"); }
        }

        public string LOC_INFO
        {
            get { return GetNtripText("CastersInfo"); }
        }
        public string LOC_BTN_OK
        {
            get { return GetButtonText("ButtonsOK"); }
        }
        public string LOC_BTN_CANCEL
        {
            get { return GetButtonText("ButtonsCancel"); }
        }
    }
}
