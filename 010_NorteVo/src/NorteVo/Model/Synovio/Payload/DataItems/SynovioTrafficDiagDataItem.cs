/*
 * Holds one node's traffic diagnostic values as 15 unsigned integer properties with no logic.
 * Ratio and usage values are stored as whole numbers, so any scaling is left to the code that
 * fills or reads them.
 */
namespace NorteVo.Model.Synovio.Payload.DataItems
{
    public class SynovioTrafficDiagDataItem
    {
        public uint Access_cycles { get; set; }
        public uint Cluster_channel { get; set; }
        public uint Channel_reliability { get; set; }
        public uint Rx_amount { get; set; }
        public uint Tx_amount { get; set; }
        public uint Aloha_Rx_ratio { get; set; }
        public uint Reserved_Rx_success_ratio { get; set; }
        public uint Data_rx_ratio { get; set; }
        public uint Rx_duplicate_ratio { get; set; }
        public uint CCA_success_ratio { get; set; }
        public uint CB_MAC_load { get; set; }
        public uint Failed_unicast_ratio { get; set; }
        public uint Max_reserved_slot_usage { get; set; }
        public uint Average_reserved_slot_usage { get; set; }
        public uint Max_aloha_slot_usage { get; set; }
    }
}
