/*
 * Shows a list of frame items as rows in a grid, using one of four display modes. Each call to
 * update clears and refills the observable row collection bound to the grid, and keeps the
 * incoming items for getFrameCustomItems. Payload mode builds rows from the wrapper's output and
 * stores no raw items. The other modes filter or group items by their last-information flag.
 */
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon.Model.Themes;
using ZalriTix.TorbeRa.CustomFrames.Syntax;
using ZalriTix.TorbeRa.CustomFrames.Wrapper;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace BraviRen.Components.Hardware.Configuration
{
    /// <summary>
    /// Logique d'interaction pour UIFrameCustom.xaml
    /// </summary>
    public partial class UIFrameCustom : UserControl, IUserTheme, IUserControlBase, INotifyPropertyChanged
    {
        public enum DisplayType { raw, developper, shortened, payload}
        /// <summary>
        /// Set as the grid's DataContext in initializeInternalComponents, so rows added or cleared
        /// here change the grid.
        /// </summary>
        public ObservableCollection<UiDisplayFcItem> DisplayFcItems = new ObservableCollection<UiDisplayFcItem>();
        /// <summary>
        /// getFrameCustomItems returns this list itself, so later updates change what callers hold.
        /// </summary>
        private List<FrameCustomItem> m_rawValues = new List<FrameCustomItem>();
        public UIFrameCustom()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void initializeInternalComponents()
        {
            // Must run after InitializeComponent, which creates gridDisplayData.
            this.gridDisplayData.DataContext = this.DisplayFcItems;
        }

        public void localizeComponents()
        {
        }

        public void updateUserTheme(UserTheme theme)
        {
        }

        public void updateUserTheme(UITheme uitheme)
        {
        }
        public List<FrameCustomItem> getFrameCustomItems()
        {
            return this.m_rawValues;
        }

        public void update(List<FrameCustomItem> items, DisplayType type = DisplayType.raw)
        {
            // In developper mode, collects the hex values of several items until an item flagged
            // isLastInformation closes the group.
            string temp = string.Empty;
            // Row indexes start at 0 and increase only when a row is added.
            int idx = 0;
            // Both collections are cleared first, so rows and raw items from earlier calls never
            // remain.
            DisplayFcItems.Clear();
            m_rawValues.Clear();
            if (type.Equals(DisplayType.payload))
            {
                // The value is written as two uppercase hex digits, with no 0x prefix.
                foreach(PayloadFrameCustomItem item in OutputPayloadWrapper.wrap(items)){
                    DisplayFcItems.Add(new UiDisplayFcItem
                    {
                        Index = idx++,
                        Name = item.DisplayLabel,
                        Value = item.DisplayedValue.ToString("X2"),
                    });
                }
            }
            else
            {
                foreach (FrameCustomItem item in items)
                {
                    bool isDisplayed = false;
                    // Shortened mode shows only items that close a group, while raw mode shows
                    // every item.
                    if (type.Equals(DisplayType.shortened) && item.isLastInformation)
                    {
                        isDisplayed = true;
                    }
                    else if (type.Equals(DisplayType.raw))
                    {
                        isDisplayed = true;
                    }
                    else if (type.Equals(DisplayType.developper))
                    {
                        isDisplayed = false;
                        // Values 0x01, 0x0a and a closing 0xff produce one row named
                        // "0x01\t0x0a\t0xff\t", with the closing item's metadata as its value.
                        temp += "0x" + item.value.ToString("x2") + "\t";
                        if (item.isLastInformation)
                        {
                            string valueData = string.Empty;
                            foreach (string data in item.metadata)
                            {
                                valueData += data + "\t\t";
                            }
                            DisplayFcItems.Add(new UiDisplayFcItem
                            {
                                Index = idx++,
                                Name = temp,
                                Value = valueData,
                            });
                            // Items after the last closing item stay in temp and never become a
                            // row.
                            temp = string.Empty;
                        }
                    }
                    if (isDisplayed)
                    {
                        DisplayFcItems.Add(new UiDisplayFcItem
                        {
                            Index = idx++,
                            Name = item.description,
                            Value = "0x" + item.value.ToString("x2"),
                        });
                    }
                    // In every non-payload mode, each item is kept here, whether or not it became
                    // a row.
                    m_rawValues.Add(item);
                }
            }
        }
    }
}
