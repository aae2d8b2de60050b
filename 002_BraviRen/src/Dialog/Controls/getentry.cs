using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using JalnotorSoftwareCommon;
using JalnotorSoftwareCommon.Icons;
using JalnotorSoftwareCommon.Interfaces;
using System;
using System.Collections.Generic;
namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Generic Dialog wihch unut an unkown number of Label, each label with a textbox associated 
    /// in order to get all user entries value
    /// </summary>
    public partial class GetEntry : System.Windows.Controls.UserControl, IUserControlBase, IDialogInterface
	{
		/// <summary>
		/// Builds one labelled text box per expected entry; values are read back in the same order
		/// the rows were added.
		/// </summary>
		public GetEntry()
		{
			InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// LOCALISATION INUTILE
        /// </summary>

        public void initializeInternalComponents() { }
        public void localizeComponents() { }
        /// <summary>
        /// Add N LabelizedTexbox component for each string
        /// </summary>
        /// <param name="entriesName"> List of each String</param>
        public void addExpectedEntries(List<string> entriesName)
        {
            // Adds one row per name, in list order. Earlier rows are kept, so a second call
            // appends instead of replacing.
            System.Collections.Generic.IEnumerator<string> entries = entriesName.GetEnumerator();
            while (entries.MoveNext())
            {
                LabelizedTextbox ltbNewEntries = new LabelizedTextbox();
                ltbNewEntries.setDisplayLabel(entries.Current);
                ltbNewEntries.Margin = new Thickness(10);
                this.stackedEntries.Children.Add(ltbNewEntries);
            }
        }
        /// <summary>
        /// Add N LabelizedTexbox component for each string
        /// </summary>
        /// <param name="entriesName"> List of each String</param>
        /// <param name="values"> List of each value associated with each String</param>
        public void addExpectedEntries(List<string> entriesName, List<string> values)
        {
            // Only complete name/value pairs become rows. With 3 names and 2 values, 2 rows are
            // added and the third name is dropped.
            int iMin = Math.Min(entriesName.Count, values.Count);
            for (int i = 0; i < iMin; i++)
            {
                string strDisplayLabel = entriesName[i];
                string strValue = values[i];

                LabelizedTextbox ltbNewEntries = new LabelizedTextbox();
                ltbNewEntries.setDisplayLabel(strDisplayLabel);
                ltbNewEntries.setValue(strValue);
                ltbNewEntries.Margin = new Thickness(10);
                this.stackedEntries.Children.Add(ltbNewEntries);
            }
        }
        /// <summary>
        /// Return all values set by the user in the control identified by getUserEntry() function
        /// </summary>
        /// <returns>An array of string containing all user entries</returns>
        public List<string> getUserEntries()
        {
            List<string> userEntriesList = new List<string>();
            // Children other than LabelizedTextbox are skipped, so the result has one value per
            // added row, in display order.
            foreach (UIElement ui in this.stackedEntries.Children)
            {
                if (ui is LabelizedTextbox)
                {
                    LabelizedTextbox ltbTexbox = ui as LabelizedTextbox;
                    userEntriesList.Add(ltbTexbox.getValue());
                }
            }
            return userEntriesList;
        }
        public object getValues()
        {
            return this.getUserEntries();
        }

        public void setValues(object values)
        {
            // The list is taken as labels: rows are appended with no value set and existing rows
            // are not cleared. Any other type is ignored.
            if (values is List<string>)
            {
                this.addExpectedEntries(values as List<string>);
            }
        }
        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public void onNotifyUpdate(object target)
        {
            // The payload is the same list getValues returns. The target argument is not used.
            List<string> userEntries = this.getUserEntries();
            if (null != evObjectUpdated)
            {
                evObjectUpdated(this, userEntries);

            }
        }
    }
}
