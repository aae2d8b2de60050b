using daldeTra.Core.DataFlow.DataFlowMaster.Models.ApiCallObjects;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using daldeTra.Core.DataFlow.Common;

using JalnotorSoftwareCommon.Interfaces;
using daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects;

namespace daldeTra.Core.DataFlow.DataFlowMaster.Models.ApiCallObjects
{
    #region API Response Objects
    public class MasterApiResponse_Login
    {
        /// <summary>
        /// Response JSON object
        /// </summary>
        public string ToJson() => JsonConvert.SerializeObject(this);
        /// <summary>
        /// Getter member: Token
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Getter member: Token expiry date
        /// </summary>
        public string Expires { get; set; }

    }
    public class MasterApiCall_SendCommands
    {
        public MasterApiCall_SendCommands() { }

        /// <summary>
        /// Creates a new MasterApiCall_SendCommands from the given json string
        /// </summary>
        public MasterApiCall_SendCommands(string json)
        {
            var value = JsonConvert.DeserializeObject<MasterApiCall_SendCommands>(json);
            // The commands are copied without a null check on the result. A "null" JSON text makes
            // this line throw.
            Commands = value.Commands;

            // The list of ids is kept null when absent, which means every microservice is
            // targeted.
            if (value?.MicroservicesIds != null)
                MicroservicesIds = value.MicroservicesIds;
        }
        /// <summary>
        /// Getter member: List of microservices to send the commands. NULL or empty means all microservices are targeted
        /// </summary>
        public List<string> MicroservicesIds { get; set; }
        /// <summary>
        /// Getter member: List of commands to send
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public List<ZalriTix.TorbeRa.Interoperability.Model.JalnotorCommand> Commands { get; set; } = new List<ZalriTix.TorbeRa.Interoperability.Model.JalnotorCommand>();

        /// <summary>
        /// Response JSON object
        /// </summary>
        public string ToJson() => JsonConvert.SerializeObject(this);
    }

    public class MasterApiResponse_Command
    {
        /// <summary>
        /// Creates a MasterApiResponse_Command from a JalnotorBaseCommandResponse object
        /// </summary>
        public static MasterApiResponse_Command FromGrpc(JalnotorDataFlowBase.JalnotorBaseCommandResponse response) => new MasterApiResponse_Command {
            command_response = response.CommandResponse,
            error_code = (uint)(response?.Error != null? response.Error.Error: 0),
            request_id = response.CommandRequestId
        };

        /// <summary>
        /// ID of the request
        /// </summary>
        public string request_id { get; set; }
        /// <summary>
        /// Command response in textual format
        /// </summary>
        public string command_response { get; set; }
        /// <summary>
        /// Error code
        /// </summary>
        public uint error_code { get; set; }

        /// <summary>
        /// Response JSON object
        /// </summary>
        public string ToJson() => JsonConvert.SerializeObject(this);
    }

    /// <summary>
    /// Getter member: List of all detected devices per microservice
    /// </summary>
    public class MasterApiResponse_GetAllDetectedDevices : IJson
    {
        /// <summary>
        /// This entry point builds the JSON shape from the gRPC response, one list per
        /// microservice, in the response's order.
        /// </summary>
        public static MasterApiResponse_GetAllDetectedDevices FromGrpc(JalnotorDataFlowMaster.JalnotorMasterDetectedDevicesResponse response)
        {
            MasterApiResponse_GetAllDetectedDevices result = new MasterApiResponse_GetAllDetectedDevices();
            foreach (var deviceList in response.BaseDetectedDevices)
            {
                MasterApi_DetectedDevices newList = new MasterApi_DetectedDevices { microservice_id = deviceList.MicroserviceId };
                foreach (var device in deviceList.Devices)
                {
                    newList.detected_devices.Add(
                        BaseApi_DetectedDevice.FromGrpc(device)
                        );
                }
                result.detected_devices_base.Add(newList);
            }
            return result;
        }

        #region IJSon implementation methods
        /// <summary>
        /// Getter member: List of all detected devices per microservice
        /// </summary>
        public List<MasterApi_DetectedDevices> detected_devices_base { get; set; } = new List<MasterApi_DetectedDevices>();
        /// <summary>
        /// Sets the members values of the JSON object from the JSON string passed in the parameter
        /// </summary>
        public bool fromJson(string json)
        {
            try
            {
                // This type uses System.Text.Json, while its siblings use Newtonsoft.
                var value = System.Text.Json.JsonSerializer.Deserialize<MasterApiResponse_GetAllDetectedDevices>(json);
                if (value.detected_devices_base != null)
                    detected_devices_base.AddRange(value.detected_devices_base);
                return true;
            }
            catch
            {
                // Any parse failure returns false and leaves the current list unchanged.
                return false;
            }
        }
        /// <summary>
        /// Returns the members values of the JSON object as a JSON string
        /// </summary>
        public string toJson() => System.Text.Json.JsonSerializer.Serialize(this);
        #endregion
    }
    /// <summary>
    /// Object that represents a dictionnary/list of detected devices per microservice
    /// </summary>
    public class MasterApi_DetectedDevices
    {
        /// <summary>
        /// Getter member: Microservice ID
        /// </summary>
        public string microservice_id { get; set; }
        /// <summary>
        /// Getter member: List of detected devices by the microservice
        /// </summary>
        public List<BaseApi_DetectedDevice> detected_devices { get; set; } = new List<BaseApi_DetectedDevice>();
    }

    public class MasterApiCall_ManageMicroservicesBase
    {
        public MasterApiCall_ManageMicroservicesBase() { }

        /// <summary>
        /// Creates a new MasterApiCall_ManageMicroservicesBase from the given json string
        /// </summary>
        public MasterApiCall_ManageMicroservicesBase(string json)
        {
            var value = JsonConvert.DeserializeObject<MasterApiCall_ManageMicroservicesBase>(json);
            if (value?.MicroservicesIds != null)
                MicroservicesIds = new List<string>(value.MicroservicesIds);
        }
        /// <summary>
        /// Getter member: List of microservices to send the commands. NULL or empty means all microservices are targeted
        /// </summary>
        public List<string> MicroservicesIds { get; set; }
        /// <summary>
        /// Returns the members values of the JSON object as a JSON string
        /// </summary>
        public virtual string ToJson() => JsonConvert.SerializeObject(this);
    }

    public class MasterApiCall_MasterDataAcquisition : MasterApiCall_Streaming
    {
        public MasterApiCall_MasterDataAcquisition() { }

        /// <summary>
        /// Creates a new MasterApiCall_MasterDataAcquisition from the given json string
        /// </summary>
        public MasterApiCall_MasterDataAcquisition(string json)
            : base(json)
        {
            var value = JsonConvert.DeserializeObject<MasterApiCall_MasterDataAcquisition>(json);
            AcquisitionParameters = value.AcquisitionParameters;
        }

        /// <summary>
        /// Getter member: list of acquisition parameters
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public List<JalnotorDataAcquisition> AcquisitionParameters { get; set; } = new List<JalnotorDataAcquisition>();
        /// <summary>
        /// Returns the members values of the JSON object as a JSON string
        /// </summary>
        public override string ToJson() => JsonConvert.SerializeObject(this);
    }

    public class MasterApiCall_Streaming
    {
        public MasterApiCall_Streaming() { }

        /// <summary>
        /// Creates a new MasterApiCall_Streaming from the given json string
        /// </summary>
        public MasterApiCall_Streaming(string json)
        {
            // Parsing uses this type, so only the streaming action is required here.
            var value = JsonConvert.DeserializeObject<MasterApiCall_Streaming>(json);
            StreamingAction = value.StreamingAction;
        }
        /// <summary>
        /// Getter member: starts or stops data acquisition
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public StreamingAction StreamingAction { get; set; }
        /// <summary>
        /// Returns the members values of the JSON object as a JSON string
        /// </summary>
        public virtual string ToJson() => JsonConvert.SerializeObject(this);
    }

    public class MasterApiResponse_MasterDataAcquisition : ApiResponse_Base
    {
        #region Overriden methods
        public static MasterApiResponse_MasterDataAcquisition FromGrpc(JalnotorDataFlowMaster.JalnotorMasterAcquisitionResponse response)
        {
            // Assumes the general error and each per-service error are present in the response.
            MasterApiResponse_MasterDataAcquisition result = new MasterApiResponse_MasterDataAcquisition { ErrorCode = response.GeneralError.Error };
            foreach (var serviceResponse in response.ServiceResponses)
            {
                result.serviceResponses.Add(
                    new MasterApiResponse_BaseDataAcquisition { microserviceId = serviceResponse.MicroserviceId, ErrorCode = serviceResponse.Error.Error }
                    );
            }
            return result;
        }
        #endregion
        public List<MasterApiResponse_BaseDataAcquisition> serviceResponses { get; set; } = new List<MasterApiResponse_BaseDataAcquisition>();
    }

    public class MasterApiResponse_BaseDataAcquisition : ApiResponse_Base
    {
        public string microserviceId { get; set; }
    }
    #endregion

    #region API Call Objects
    /// <summary>
    /// CallObject for Login method
    /// </summary>
    public class MasterApiCall_Login
    {
        public MasterApiCall_Login() { }

        /// <summary>
        /// Creates a new MasterApiCall_Login from the given json string
        /// </summary>
        public MasterApiCall_Login(string json)
        {
            // Login and Password are required, so JSON missing either property throws rather than
            // yielding nulls.
            var value = JsonConvert.DeserializeObject<MasterApiCall_Login>(json);
            Login = value.Login;
            Password = value.Password;
        }
        /// <summary>
        /// Getter member: SecureMaster Login
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string Login { get; set; }
        /// <summary>
        /// Getter member: SecureMaster Password
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string Password { get; set; }

        /// <summary>
        /// Returns the members values of the JSON object as a JSON string
        /// </summary>
        public string ToJson() => JsonConvert.SerializeObject(this);
    }

    /// <summary>
    /// CallObject for ConfigureMicroserviceBase method
    /// </summary>
    public class MasterApiCall_ConfigureMicroserviceBase
    {
        public MasterApiCall_ConfigureMicroserviceBase() { }

        /// <summary>
        /// Creates a new MasterApiCall_ConfigureMicroserviceBase from the given json string
        /// </summary>
        public MasterApiCall_ConfigureMicroserviceBase(string json)
        {
            var value = JsonConvert.DeserializeObject<MasterApiCall_ConfigureMicroserviceBase>(json);
            MicroserviceId = value.MicroserviceId;
            DebugMode = value.DebugMode;
        }
        /// <summary>
        /// Getter member: Microservice ID
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string MicroserviceId { get; set; }

        /// <summary>
        /// Getter member: Logging mode for the microservice, default is false
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public bool DebugMode { get; set; }

        /// <summary>
        /// Returns the members values of the JSON object as a JSON string
        /// </summary>
        public string ToJson() => JsonConvert.SerializeObject(this);
    }

    public class MasterApiCall_ManageMicroserviceBase
    {
        public MasterApiCall_ManageMicroserviceBase() { }

        /// <summary>
        /// Creates a new MasterApiCall_ManageMicroserviceBase from the given json string
        /// </summary>
        public MasterApiCall_ManageMicroserviceBase(string json)
        {
            var value = JsonConvert.DeserializeObject<MasterApiCall_ManageMicroserviceBase>(json);
            MicroserviceId = value.MicroserviceId;
        }
        /// <summary>
        /// Getter member: Microservice ID
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string MicroserviceId { get; set; }

        /// <summary>
        /// Returns the members values of the JSON object as a JSON string
        /// </summary>
        public string ToJson() => JsonConvert.SerializeObject(this);
    }
    #endregion
}
