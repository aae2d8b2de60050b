/*
 * Checks the data-flow layer between API objects and gRPC messages. Device filters on an
 * acquisition request are validated, converted to interoperable filters and converted back.
 * Service status, logs and detected devices from gRPC become API responses, and the devices also
 * survive a JSON round trip.
 */
using System.Linq;
using JalnotorCommon;
using JalnotorDataFlowBase;
using daldeTra.Core.DataFlow.Common;
using daldeTra.Core.DataFlow.Common.Tools;
using daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects;
using Xunit;
using Master = daldeTra.Core.DataFlow.DataFlowMaster.Models.ApiCallObjects;

namespace Jalnotor.Tests.DaldeTraCore
{
    public class DataFlowTests
    {
        [Fact]
        public void FiltersAreValidatedAndConvertedBothWays()
        {
            JalnotorBaseAcquisitionRequest request = new JalnotorBaseAcquisitionRequest
            {
                BaseRequest = new JalnotorInputBaseRequest { ClientId = "c" },
                AcquisitionParameters = new JalnotorAcquisitionParameters
                {
                    Configuration = new DataFlowConfiguration { SynovioConfiguration = new SynovioDataFlowConfiguration { MqttBrokerConfiguration = new MqttBrokerConfiguration { Hostname = "127.0.0.1", Port = 1883 } } }
                }
            };
            request.AcquisitionParameters.DeviceFilters.Add(new DeviceFilter { FilterType = DeviceFilterType.MinimumRssi, MinimumRssi = -70 });
            request.AcquisitionParameters.DeviceFilters.Add(new DeviceFilter { FilterType = DeviceFilterType.MinimumRssi, MinimumRssi = 5 });
            request.AcquisitionParameters.DeviceFilters.Add(new DeviceFilter { FilterType = DeviceFilterType.Regex, RegexPattern = "([" });
            DeviceFilter whiteList = new DeviceFilter { FilterType = DeviceFilterType.WhiteList };
            whiteList.WhiteList.Add("AA:BB");
            request.AcquisitionParameters.DeviceFilters.Add(whiteList);

            // Conversion keeps the order of the valid filters and appends a broker hostname filter
            // taken from the Synovio MQTT broker configuration.
            JalnotorDeviceFilters filters = request.CreateInterroperableFilter();

            // The positive RSSI and the broken regex are dropped; the broker of the configuration is added.
            Assert.Equal(new[] { JalnotorDeviceFilterType.MinimumRssi, JalnotorDeviceFilterType.WhiteList, JalnotorDeviceFilterType.MqttBrokerHostname },
                filters.Filters.Select(f => f.FilterType));
            // The broker filter is third because the two dropped filters leave only two before it.
            Assert.Equal("127.0.0.1", filters.Filters[2].MqttBrokerHostname);

            // ToGrpcFilters maps each interoperable filter back to its gRPC type with its value,
            // the broker filter included.
            DeviceFilter[] back = filters.ToGrpcFilters().ToArray();
            Assert.Equal(new[] { DeviceFilterType.MinimumRssi, DeviceFilterType.WhiteList, DeviceFilterType.MqttBrokerHostname }, back.Select(f => f.FilterType));
            Assert.Equal(-70, back[0].MinimumRssi);
            Assert.Equal(new[] { "AA:BB" }, back[1].WhiteList);
        }

        [Fact]
        public void ApiResponsesAreMadeFromGrpcReplies()
        {
            // FromGrpc copies the service name, converts the status between the two
            // ConnectorStatus enums of the same member name, and takes the error code from the
            // nested error as a uint.
            BaseApiResponse_ServiceStatus status = BaseApiResponse_ServiceStatus.FromGrpc(new JalnotorMicroserviceInfos
            {
                ServiceName = "Synovio",
                Status = JalnotorCommon.ConnectorStatus.AcquiringData,
                Error = new JalnotorError { Error = 7, LastErrorMessage = "Invalid login" }
            });
            Assert.Equal(7u, status.ErrorCode);
            Assert.Equal("Synovio", status.ServiceName);
            Assert.Equal(daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects.ConnectorStatus.AcquiringData, status.Status);

            JalnotorGetLogsResponse logs = new JalnotorGetLogsResponse();
            logs.ServiceLogs.Add("s1");
            logs.ClientLogs.Add("c1");
            BaseApiResponse_GetLogs apiLogs = BaseApiResponse_GetLogs.FromGrpc(logs);
            Assert.Equal(new[] { "s1" }, apiLogs.ServiceLogs);
            Assert.Equal(new[] { "c1" }, apiLogs.ClientLogs);

            // The detected devices go through JSON and come back.
            BaseApiResponse_GetAllDetectedDevices devices = new BaseApiResponse_GetAllDetectedDevices();
            // LastRssi becomes last_rssi, the field the JSON round trip checks below.
            devices.detected_devices.Add(BaseApi_DetectedDevice.FromGrpc(new DetectedDevice { Id = "AA:BB", LastRssi = -60, Technology = "Bluetooth" }));
            BaseApiResponse_GetAllDetectedDevices read = new BaseApiResponse_GetAllDetectedDevices();
            // fromJson reports success as a bool and fills the list of a fresh response.
            Assert.True(read.fromJson(devices.toJson()));
            Assert.Equal(-60, read.detected_devices.Single().last_rssi);

            // A streaming call needs only its action.
            Assert.Equal(Master.StreamingAction.Stop, new Master.MasterApiCall_Streaming("{\"StreamingAction\":1}").StreamingAction);
        }
    }
}
