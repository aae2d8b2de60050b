/*
 * Holds a list of detected devices with System.Text.Json round-tripping, plus a mapping from the
 * gRPC device message into the same shape.
 */
using System.Collections.Generic;
using System.Text.Json;
using JalnotorSoftwareCommon.Interfaces;

namespace daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects
{
    public class BaseApiResponse_GetAllDetectedDevices :IJson
    {
        public virtual bool fromJson(string json)
        {
            try
            {
                // Any exception here, including malformed JSON, makes the method return false
                // instead of throwing.
                var res = JsonSerializer.Deserialize<BaseApiResponse_GetAllDetectedDevices>(json);

                // The JSON text "null" deserializes to null, so nothing is added but true is still
                // returned.
                if (res != null)
                    detected_devices.AddRange(res.detected_devices);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public virtual string toJson()
        {
            var res_data = JsonSerializer.Serialize(this);
            return res_data;
        }

        public List<BaseApi_DetectedDevice> detected_devices { get; set; } = new List<BaseApi_DetectedDevice>();
    }

    public class BaseApi_DetectedDevice
    {
        public string id { get; set; }
        public string last_seen { get; set; }
        public int last_rssi { get; set; }
        public string technology { get; set; }

        /// <summary>
        /// Copies the four gRPC fields one to one into the API shape.
        /// </summary>
        public static BaseApi_DetectedDevice FromGrpc(JalnotorDataFlowBase.DetectedDevice device)
        {
            return new BaseApi_DetectedDevice
            {
                id = device.Id,
                last_rssi = device.LastRssi,
                last_seen = device.LastSeen,
                technology = device.Technology
            };
        }
    }
}
