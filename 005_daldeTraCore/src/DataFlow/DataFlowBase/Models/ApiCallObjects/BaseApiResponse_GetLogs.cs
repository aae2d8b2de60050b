/*
 * Holds the client and service log lines from a gRPC logs response and serializes them with
 * Newtonsoft.Json.
 */
using JalnotorCommon;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects
{
    public class BaseApiResponse_GetLogs
    {
        public List<string> ClientLogs { get; set; } = new List<string>();
        public List<string> ServiceLogs { get; set; } = new List<string>();

        public static BaseApiResponse_GetLogs FromGrpc(JalnotorGetLogsResponse logsResponse)
        {
            var res = new BaseApiResponse_GetLogs();

            // Lines keep the order of the response, and the lists start empty, so the result holds
            // only this response's lines.
            res.ServiceLogs.AddRange(logsResponse.ServiceLogs);
            res.ClientLogs.AddRange(logsResponse.ClientLogs);

            return res;
        }

        public string toJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
