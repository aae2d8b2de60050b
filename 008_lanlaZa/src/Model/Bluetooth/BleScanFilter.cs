/*
 * Holds a scanner filter's type together with its parameters: a string, a whitelist dictionary and
 * an RSSI limit. The copy constructor duplicates the filter so the copy can be changed on its own.
 */
using System.Collections.Generic;

namespace lanlaZa.Model.Bluetooth
{
    /// <summary>
    /// Scanner filter. A new filter lets every device through (no_filter).
    /// </summary>
    public class BleScanFilter
    {
        public enum enuScanFilterType
        {
            no_filter = 0,
            contain_string,
            match_white_list,
            maximum_rssi,
            manufacturer_data_only
        }

        public enuScanFilterType filter_type = enuScanFilterType.no_filter;
        public string filter_local;
        public Dictionary<string, string> filters_white_list_accepted;
        public int maximum_rssi;

        public BleScanFilter()
        {
        }

        public BleScanFilter(BleScanFilter filter)
        {
            this.filter_type = filter.filter_type;
            this.filter_local = filter.filter_local;
            // The whitelist is copied into a new dictionary, so adding or removing entries on the
            // copy leaves the source untouched. A null whitelist stays null.
            this.filters_white_list_accepted = (filter.filters_white_list_accepted == null) ? null : new Dictionary<string, string>(filter.filters_white_list_accepted);
            this.maximum_rssi = filter.maximum_rssi;
        }
    }
}
