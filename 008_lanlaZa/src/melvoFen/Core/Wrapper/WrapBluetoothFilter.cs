/*
 * Converts a Bluetooth scan filter in both directions between its gRPC message form and the core
 * BleScanFilter. Each method starts from the target's no-filter value. For ContainString,
 * MatchWhiteList, MaximumRssi or ManufacturerDataOnly, it sets the matching type and the one field
 * that type uses; any other type falls through to the no-filter default.
 */
using System;
using System.Collections.Generic;
using lanlaZa.Model.Bluetooth;

namespace melvoFen.Core.Wrapper
{
    public class WrapBluetoothFilter
    {
        public static BleScanFilter getFromGrpcObject(JalnotorBluetooth.JalnotorBluetoothFilter filter)
        {
            var conversionFilter = new BleScanFilter();
            // Fields unrelated to the chosen type keep their defaults, and no_filter is returned
            // for NoMatchNoMaximum or any unhandled gRPC type.
            conversionFilter.filter_type = BleScanFilter.enuScanFilterType.no_filter;

            if (filter.FilterType.Equals(JalnotorBluetooth.JalnotorBluetoothFilter.Types.FilterType.ContainString))
            {
                conversionFilter.filter_local = filter.FilterMatchString;
                conversionFilter.filter_type = BleScanFilter.enuScanFilterType.contain_string;
            }
            else if (filter.FilterType.Equals(JalnotorBluetooth.JalnotorBluetoothFilter.Types.FilterType.MatchWhiteList))
            {
                // The dictionary is used as a set: only keys matter, values are empty, and a
                // repeated entry is kept once, so a list AA, BB, AA becomes two entries.
                conversionFilter.filters_white_list_accepted = new Dictionary<string, string>();
                foreach (string filterItem in filter.FilterWhiteList)
                {
                    if (!conversionFilter.filters_white_list_accepted.ContainsKey(filterItem))
                    {
                        conversionFilter.filters_white_list_accepted.Add(filterItem, string.Empty);
                    }
                }
                conversionFilter.filter_type = BleScanFilter.enuScanFilterType.match_white_list;
            }
            else if (filter.FilterType.Equals(JalnotorBluetooth.JalnotorBluetoothFilter.Types.FilterType.MaximumRssi))
            {
                conversionFilter.maximum_rssi = filter.FilterMaximumRssi;
                conversionFilter.filter_type = BleScanFilter.enuScanFilterType.maximum_rssi;
            }
            else if (filter.FilterType.Equals(JalnotorBluetooth.JalnotorBluetoothFilter.Types.FilterType.ManufacturerDataOnly))
            {
                // FilterOnlyManufacturerId from the message is not read; the type alone selects
                // this mode.
                conversionFilter.filter_type = BleScanFilter.enuScanFilterType.manufacturer_data_only;
            }
            return conversionFilter;
        }

        public static JalnotorBluetooth.JalnotorBluetoothFilter getFromCoreObject(BleScanFilter filter)
        {
            var conversionFilter = new JalnotorBluetooth.JalnotorBluetoothFilter();
            // Starting from the no-match, no-maximum type means unhandled core types map to it.
            conversionFilter.FilterType = JalnotorBluetooth.JalnotorBluetoothFilter.Types.FilterType.NoMatchNoMaximum;

            if (filter.filter_type.Equals(BleScanFilter.enuScanFilterType.contain_string))
            {
                conversionFilter.FilterType = JalnotorBluetooth.JalnotorBluetoothFilter.Types.FilterType.ContainString;
                conversionFilter.FilterMatchString = filter.filter_local;
            }
            else if (filter.filter_type.Equals(BleScanFilter.enuScanFilterType.match_white_list))
            {
                conversionFilter.FilterType = JalnotorBluetooth.JalnotorBluetoothFilter.Types.FilterType.MatchWhiteList;

                // Only the dictionary keys are sent; the string values are dropped.
                foreach (KeyValuePair<string, string> filterItem in filter.filters_white_list_accepted)
                {
                    conversionFilter.FilterWhiteList.Add(filterItem.Key);
                }
            }
            else if (filter.filter_type.Equals(BleScanFilter.enuScanFilterType.maximum_rssi))
            {
                conversionFilter.FilterType = JalnotorBluetooth.JalnotorBluetoothFilter.Types.FilterType.MaximumRssi;
                conversionFilter.FilterMaximumRssi = filter.maximum_rssi;
            }
            else if (filter.filter_type.Equals(BleScanFilter.enuScanFilterType.manufacturer_data_only))
            {
                conversionFilter.FilterType = JalnotorBluetooth.JalnotorBluetoothFilter.Types.FilterType.ManufacturerDataOnly;
                // The flag is always set to true for this type rather than copied, and the reverse
                // conversion ignores it.
                conversionFilter.FilterOnlyManufacturerId = true;
            }
            return conversionFilter;
        }
    }
}
