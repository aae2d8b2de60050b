using System.Collections.Generic;

namespace daldeTra.Core.DataFlow.Common
{
    /// <summary>
    /// Kinds of device filter, named as the gRPC DeviceFilterType.
    /// </summary>
    public enum JalnotorDeviceFilterType
    {
        None,
        ContainsString,
        WhiteList,
        MinimumRssi,
        ProviderHostname,
        MqttBrokerHostname,
        Regex
    }

    /// <summary>
    /// One device filter; FilterType tells which value it uses.
    /// </summary>
    public class JalnotorDataAcquisitionFilter
    {
        public JalnotorDeviceFilterType FilterType { get; set; } = JalnotorDeviceFilterType.None;
        public string ContainsString { get; set; } = string.Empty;
        public int MinimumRssi { get; set; }
        public string MqttBrokerHostname { get; set; } = string.Empty;
        public string ProviderHostname { get; set; } = string.Empty;
        public string RegexPattern { get; set; } = string.Empty;
        public List<string> WhiteList { get; set; } = new List<string>();
    }

    /// <summary>
    /// The device filters of a data acquisition.
    /// </summary>
    public class JalnotorDeviceFilters
    {
        public List<JalnotorDataAcquisitionFilter> Filters { get; set; } = new List<JalnotorDataAcquisitionFilter>();
    }
}
