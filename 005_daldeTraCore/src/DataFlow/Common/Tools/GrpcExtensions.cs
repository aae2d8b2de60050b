using JalnotorCommon;
using JalnotorDataFlowBase;
using JalnotorDataFlowMaster;
using daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects;
using JalnotorSoftwareCommon.Log;
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace daldeTra.Core.DataFlow.Common.Tools
{
    /// <summary>
    /// Extensiones para manejo de conversiones de entre formatos grpc y formatos nativos
    /// </summary>
    public static class GrpcExtensions
    {
        /// <summary>
        /// Handy conversion from grpc to platform for DataFlowBase.JalnotorDeviceFilters
        /// </summary>
        /// <returns></returns>
        public static JalnotorDeviceFilters CreateInterroperableFilter(this JalnotorBaseAcquisitionRequest acquisitionRequest)
        {
            // Any exception while building the filters is logged and replaced by an empty filter
            // set, so callers never see a partial result.
            try
            {
                JalnotorDeviceFilters result = new JalnotorDeviceFilters();

                // A request without acquisition parameters or device filters still gets the broker
                // hostname step below.
                if(acquisitionRequest.AcquisitionParameters?.DeviceFilters != null)
                {
                    //from grpc to interroperable filters
                    foreach (DeviceFilter filter in acquisitionRequest.AcquisitionParameters.DeviceFilters)
                    {
                        // Filters that fail IsValid are dropped silently instead of rejecting the
                        // whole request.
                        if (filter.IsValid())
                        {
                            JalnotorDataAcquisitionFilter acqFilter = new JalnotorDataAcquisitionFilter
                            {
                                FilterType = filter.FilterType.ToInterroperable(),
                                ContainsString = filter.ContainsString,
                                MinimumRssi = filter.MinimumRssi,
                                MqttBrokerHostname = filter.MqttBrokerHostname,
                                ProviderHostname = filter.ProviderHostname,
                                RegexPattern = filter.RegexPattern
                            };
                            // The white list is copied entry by entry because the target list is
                            // created by the filter object itself.
                            acqFilter.WhiteList.AddRange(filter.WhiteList);
                            result.Filters.Add(acqFilter);
                        }
                    }
                }
                //establish a valid mqtt broker hostname
                if (!String.IsNullOrEmpty(acquisitionRequest.AcquisitionParameters?.Configuration?.SynovioConfiguration?.MqttBrokerConfiguration?.Hostname))
                {
                    // An explicit MqttBrokerHostname filter from the request wins over the
                    // configured broker hostname, so at most one is added here.
                    if(!result.Filters.Exists(f => f.FilterType == JalnotorDeviceFilterType.MqttBrokerHostname))
                    {
                        result.Filters.Add(new JalnotorDataAcquisitionFilter()
                        {
                            FilterType = JalnotorDeviceFilterType.MqttBrokerHostname,
                            MqttBrokerHostname = acquisitionRequest.AcquisitionParameters.Configuration.SynovioConfiguration.MqttBrokerConfiguration.Hostname
                        });
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                //log exc
                MultiLoggerHandler.Instance.AddLog(acquisitionRequest.BaseRequest.ClientId, new LogItem(new Exception(string.Format("[JalnotorDeviceFilter][{0}] EXCEPTION", MethodBase.GetCurrentMethod().Name), ex)));
                //return basic filter
                return new JalnotorDeviceFilters();
            }
        }
        /// <summary>
        /// this method verifies:
        /// * that the type of filter will have adecuate values within them
        /// </summary>
        /// <returns></returns>
        public static bool IsValid(this DeviceFilter filter)
        {
            // Each filter type is checked only on the field it uses; the other fields are ignored.
            switch (filter.FilterType)
            {
                case DeviceFilterType.None:
                    // None carries no value, so it is always accepted.
                    return true;
                case DeviceFilterType.ContainsString:
                    return !String.IsNullOrEmpty(filter.ContainsString);
                case DeviceFilterType.WhiteList:
                    // A white list that is present but empty passes this check.
                    return filter.WhiteList != null;
                case DeviceFilterType.MinimumRssi:
                    // Only strictly negative values pass, so a minimum RSSI of 0 or above is
                    // treated as invalid.
                    return filter.MinimumRssi < 0;
                case DeviceFilterType.ProviderHostname:
                    return !String.IsNullOrEmpty(filter.ProviderHostname);
                case DeviceFilterType.MqttBrokerHostname:
                    return !String.IsNullOrEmpty(filter.MqttBrokerHostname);
                case DeviceFilterType.Regex:
                    if (String.IsNullOrEmpty(filter.RegexPattern)) return false;
                    // The pattern is compiled once only to see whether it parses; the Regex object
                    // is discarded.
                    try
                    {
                        var r = new Regex(filter.RegexPattern);
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                default:
                    // Unknown types are accepted here and then map to None in ToInterroperable.
                    return true;
            }
        }
        /// <summary>
        /// this method converts from grpc filter value types to c# ToString readable form
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static string ToString(this DeviceFilter filter)
        {
            // Output starts with the type name, e.g. "MinimumRssi: -70".
            string result = string.Format("{0}: ", filter.FilterType);
            switch (filter.FilterType)
            {
                case DeviceFilterType.None:
                    return result += "None";
                case DeviceFilterType.ContainsString:
                    return result += filter.ContainsString;
                case DeviceFilterType.WhiteList:
                    // Each entry is followed by ";", so two entries give "WhiteList: a;b;" with a
                    // trailing separator.
                    foreach (string s in filter.WhiteList)
                        result += s + ";";
                    return result;
                case DeviceFilterType.MinimumRssi:
                    return result += string.Format("{0}", filter.MinimumRssi);
                case DeviceFilterType.ProviderHostname:
                    return result += filter.ProviderHostname;
                case DeviceFilterType.MqttBrokerHostname:
                    return result += filter.MqttBrokerHostname;
                case DeviceFilterType.Regex:
                    return result += filter.RegexPattern;
                default:
                    return result;
            }
        }
        /// <summary>
        /// Used almost initially, convert from Grpc filter to interroperable platform/server/client filter type
        /// </summary>
        /// <param name="filterType"></param>
        /// <returns></returns>
        public static JalnotorDeviceFilterType ToInterroperable(this DeviceFilterType filterType)
        {
            // The mapping is one to one by name; any value not listed falls back to None.
            switch (filterType)
            {
                case DeviceFilterType.None:
                    return JalnotorDeviceFilterType.None;
                case DeviceFilterType.ContainsString:
                    return JalnotorDeviceFilterType.ContainsString;
                case DeviceFilterType.WhiteList:
                    return JalnotorDeviceFilterType.WhiteList;
                case DeviceFilterType.MinimumRssi:
                    return JalnotorDeviceFilterType.MinimumRssi;
                case DeviceFilterType.ProviderHostname:
                    return JalnotorDeviceFilterType.ProviderHostname;
                case DeviceFilterType.MqttBrokerHostname:
                    return JalnotorDeviceFilterType.MqttBrokerHostname;
                case DeviceFilterType.Regex:
                    return JalnotorDeviceFilterType.Regex;
                default:
                    return JalnotorDeviceFilterType.None;
            }
        }
        /// <summary>
        /// Converts an interroperable filter type to its grpc equivalent, one to one by name
        /// </summary>
        public static DeviceFilterType ToGrpc(this JalnotorDeviceFilterType filterType)
        {
            switch (filterType)
            {
                case JalnotorDeviceFilterType.ContainsString: return DeviceFilterType.ContainsString;
                case JalnotorDeviceFilterType.WhiteList: return DeviceFilterType.WhiteList;
                case JalnotorDeviceFilterType.MinimumRssi: return DeviceFilterType.MinimumRssi;
                case JalnotorDeviceFilterType.ProviderHostname: return DeviceFilterType.ProviderHostname;
                case JalnotorDeviceFilterType.MqttBrokerHostname: return DeviceFilterType.MqttBrokerHostname;
                case JalnotorDeviceFilterType.Regex: return DeviceFilterType.Regex;
                default: return DeviceFilterType.None;
            }
        }
        /// <summary>
        /// Converts interroperable filters to grpc equivalent
        /// </summary>
        /// <param name="interroperableFilter"></param>
        /// <returns></returns>
        public static IEnumerable<DeviceFilter> ToGrpcFilters(this JalnotorDeviceFilters interroperableFilter)
        {
            // Every filter is converted; no validity check is made in this direction.
            List<DeviceFilter> result = new List<DeviceFilter>();
            foreach (JalnotorDataAcquisitionFilter filter in interroperableFilter.Filters)
            {
                DeviceFilter deviceFilter = new DeviceFilter
                {
                    FilterType = filter.FilterType.ToGrpc(),
                    ContainsString = filter.ContainsString,
                    MinimumRssi = filter.MinimumRssi,
                    MqttBrokerHostname = filter.MqttBrokerHostname,
                    ProviderHostname = filter.ProviderHostname,
                    RegexPattern = filter.RegexPattern
                };
                deviceFilter.WhiteList.AddRange(filter.WhiteList);
                result.Add(deviceFilter);
            }
            return result;
        }

        /// <summary>
        /// Establish a way to get an SynovioCommandRequest by its requestId
        /// </summary>
        public static SynovioCommandRequest GetSynovioCommandById(this JalnotorBaseCommandsRequest request, string requestId)
        {
            // Returns the first match, or null when no command has that id.
            return request.SynovioRequests.FirstOrDefault(req => req.CommandRequestId == requestId);
        }
        /// <summary>
        /// Establish a way to get an SynovioCommandRequest by the device ID : networkID/MacAddress
        /// </summary>
        public static List<SynovioCommandRequest> GetSynovioRequestsByDeviceId(this JalnotorBaseCommandsRequest request, string deviceId)
        {
            // The device id must match exactly "NetworkId/DestinationAddress", e.g. "12/4567"; no
            // trimming or case folding is done.
            return request.SynovioRequests.Where(req => deviceId == $"{req.NetworkId}/{req.DestinationAddress}").ToList();
        }
        /// <summary>
        /// Establish a way to get an SynovioCommandRequest by the device ID : networkID/MacAddress
        /// </summary>
        public static List<SynovioCommandRequest> GetSynovioRequestsByDeviceId(this JalnotorMasterCommandsRequest request, string deviceId)
        {
            return request.SynovioRequests.Where(req => deviceId == $"{req.NetworkId}/{req.DestinationAddress}").ToList();
        }
        /// <summary>
        /// Establish a way to get a BluetoothCommandArguments by its requestId
        /// </summary>
        public static BluetoothCommandArguments GetBluetoothCommandById(this JalnotorBaseCommandsRequest request, string requestId)
        {
            // Searches every Bluetooth request in order and returns the first command with the id,
            // or null.
            foreach(BluetoothCommandsRequest r in request.BluetoothRequests)
            {
                foreach(BluetoothCommandArguments arg in r.Commands)
                {
                    if (arg.CommandRequestId == requestId)
                        return arg;
                }
            }
            return null;
        }
        /// <summary>
        /// Establish a way to get a BluetoothCommandsRequest by the target MacAddress
        /// </summary>
        public static BluetoothCommandsRequest GetBluetoothRequestByDeviceId(this JalnotorBaseCommandsRequest request, string macAddress)
        {
            // Returns the first request for that MAC address, or null; the comparison is exact and
            // case sensitive.
            return request.BluetoothRequests.FirstOrDefault(req => req.TargetMacAddress == macAddress);
        }
        /// <summary>
        /// Establish a way to get a BluetoothCommandsRequest by the target MacAddress
        /// </summary>
        public static BluetoothCommandsRequest GetBluetoothRequestByDeviceId(this JalnotorMasterCommandsRequest request, string macAddress)
        {
            return request.BluetoothRequests.FirstOrDefault(req => req.TargetMacAddress == macAddress);
        }

        /// <summary>
        /// Checks if it's an telvovo command or just an _unformatted string_ Bluetooth
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static string GetCommandString(this BluetoothCommandArguments args)
        {
            // Telvovo commands are binary and are shown as hex; other commands are decoded as UTF-8
            // text.
            if (args.IsTelvovo)
                return GetHexString(args.Command);
            else
                return args.Command.ToStringUtf8();
        }
        /// <summary>
        /// Checks if it's an telvovo command or just an _unformatted string_
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static string GetCommandString(this SynovioCommandRequest request)
        {
            if(request.IsTelvovo)
                return GetHexString(request.Command);
            else
                return request.Command.ToStringUtf8();
        }

        /// <summary>
        /// Just a simple decoder from buytesString to Hex ASCII 
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static string GetHexString(ByteString bytes)
        {
            // Two hex characters per byte, e.g. bytes 0x0A 0xFF give "0AFF".
            StringBuilder builder = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                builder.AppendFormat("{0:X2}", b);
            }
            return builder.ToString();
        }

        /// <summary>
        /// convert ConnectorStatus (grpc) to ConnectorStatus (API Object) enum
        /// </summary>
        /// <param name="grpcStatus"></param>
        /// <returns></returns>
        public static daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects.ConnectorStatus ToApiObject(this JalnotorCommon.ConnectorStatus grpcStatus)
        {
            // Values not listed map to Unknown rather than throwing.
            switch (grpcStatus)
            {
                case JalnotorCommon.ConnectorStatus.Unknown: return daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects.ConnectorStatus.Unknown;
                case JalnotorCommon.ConnectorStatus.SendingCommands: return daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects.ConnectorStatus.SendingCommands;
                case JalnotorCommon.ConnectorStatus.Pending: return daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects.ConnectorStatus.Pending;
                case JalnotorCommon.ConnectorStatus.AcquiringData: return daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects.ConnectorStatus.AcquiringData;
                default: return daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects.ConnectorStatus.Unknown;
            }
        }
    }
}
