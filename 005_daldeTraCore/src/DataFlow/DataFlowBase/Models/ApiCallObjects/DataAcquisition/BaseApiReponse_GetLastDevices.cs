/*
 * API response listing the last devices' data; the list starts empty, not null.
 */
using ZalriTix.TorbeRa.Interoperability;
using System.Collections.Generic;

namespace daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects.DataAcquisition
{
    public class BaseApiReponse_GetLastDevices : Common.ApiResponse_Base
    {
        public List<JalnotorBaseData> devices { get; set; } = new List<JalnotorBaseData>();
    }
}
