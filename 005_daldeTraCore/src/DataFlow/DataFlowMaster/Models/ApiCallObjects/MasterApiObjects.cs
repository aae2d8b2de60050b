using System.Collections.Generic;
using daldeTra.Core.DataFlow.Common;

namespace daldeTra.Core.DataFlow.DataFlowMaster.Models.ApiCallObjects
{
    /// <summary>
    /// Starts or stops a data acquisition.
    /// </summary>
    public enum StreamingAction
    {
        Start,
        Stop
    }

    /// <summary>
    /// The acquisition parameters of one base microservice (nothing reads a member of them).
    /// </summary>
    public class JalnotorDataAcquisition
    {
    }

    /// <summary>
    /// A base microservice to add to the master.
    /// </summary>
    public class MasterApi_MicroserviceBaseConfig
    {
        public string Hostname { get; set; }
        public uint Port { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
    }

    public class MasterApiResponse_AddMicroserviceBase : ApiResponse_Base
    {
        public string MicroserviceId { get; set; }
    }

    public class MasterApiResponse_GetBaseMicroservicesInfos : ApiResponse_Base
    {
        public static MasterApiResponse_GetBaseMicroservicesInfos FromGrpc(JalnotorDataFlowMaster.JalnotorBaseMicroserviceGetInfosResponse response)
        {
            return new MasterApiResponse_GetBaseMicroservicesInfos
            {
                ErrorCode = response.Error?.Error ?? 0,
                Message = response.Error?.LastErrorMessage
            };
        }
    }
}
