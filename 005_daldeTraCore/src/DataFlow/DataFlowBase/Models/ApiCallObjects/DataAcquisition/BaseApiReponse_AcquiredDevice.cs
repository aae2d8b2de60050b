/*
 * API response carrying one acquired device's data and an error code.
 */
using daldeTra.Core.DataFlow.Common;
using ZalriTix.TorbeRa.Interoperability;

namespace daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects.DataAcquisition
{
    public class BaseApiReponse_AcquiredDevice : ApiResponse_Base
    {
        /// <summary>
        /// The base receives a null message.
        /// </summary>
        public BaseApiReponse_AcquiredDevice(uint errorCode) : base(errorCode, null)
        { }

        public JalnotorBaseData device { get; set; }
    }
}
