/*
 * API form of a microservice's status, built from the gRPC infos message along with its error code
 * and message.
 */
using JalnotorCommon;
using daldeTra.Core.DataFlow.Common;
using daldeTra.Core.DataFlow.Common.Tools;

namespace daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects
{
    public class BaseApiResponse_ServiceStatus : ApiResponse_Base
    {
        public string ServiceVersion { get; set; }
        public string ServiceName { get; set; }
        public string ProtoVersion { get; set; }
        public string TargetOS { get; set; }
        public string ConnectorName { get; set; }
        public ConnectorStatus Status { get; set; }
        public bool DebugMode { get; set; }

        public static BaseApiResponse_ServiceStatus FromGrpc(JalnotorMicroserviceInfos infos)
        {
            // Message joins the two error texts with one space; for example "timeout" and an empty
            // exception text give "timeout " with a trailing space. Status is converted through
            // ToApiObject.
            return new BaseApiResponse_ServiceStatus()
            {
                ErrorCode = infos.Error.Error,
                Message = $"{infos.Error.LastErrorMessage} {infos.Error.LastExceptionMessage}",
                ConnectorName = infos.ConnectorName,
                ServiceVersion = infos.ServiceVersion,
                ProtoVersion = infos.ProtoVersion,
                TargetOS = infos.TargetOS,
                DebugMode = infos.DebugMode,
                ServiceName = infos.ServiceName,
                Status = infos.Status.ToApiObject()
            };
        }
    }
}
