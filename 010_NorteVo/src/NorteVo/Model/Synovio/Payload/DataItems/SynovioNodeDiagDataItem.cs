/*
 * Holds one node's diagnostic values as 28 unsigned integer properties with no logic. Each
 * property starts at 0 and is only changed by whatever code assigns it.
 */
namespace NorteVo.Model.Synovio.Payload.DataItems
{
    public class SynovioNodeDiagDataItem
    {
        public uint Access_cycles { get; set; }
        public uint Role { get; set; }
        public uint Voltage { get; set; }
        public uint Max_buffer_usage { get; set; }
        public uint Average_buffer_usage { get; set; }
        public uint Mem_alloc_fails { get; set; }
        public uint Normal_Priority_buf_delay { get; set; }
        public uint Routers_in_neighborhood { get; set; }
        public uint Scans { get; set; }
        /// <summary>
        /// These four properties ending in _1 have a matching set ending in _2 below. Keep the two
        /// sets parallel when adding or renaming fields.
        /// </summary>
        public uint Average_Delay_from_sink_1 { get; set; }
        public uint MaximumDelay_from_sink_1 { get; set; }
        public uint Minimum_Delay_from_sink_1 { get; set; }
        public uint Samples_received_1 { get; set; }
        public uint Average_Delay_from_sink_2 { get; set; }
        public uint Maximum_Delay_from_sink_2 { get; set; }
        public uint Minimum_Delay_from_sink_2 { get; set; }
        public uint Samples_received_2 { get; set; }
        public uint Dropped_packets { get; set; }
        public uint Sink_Address { get; set; }
        /// <summary>
        /// Next hop address, cost and link quality come in the same _1 and _2 pairing as the delay
        /// and sample values above.
        /// </summary>
        public uint Next_hop_address_1 { get; set; }
        public uint Cost_1 { get; set; }
        public uint Link_quality_1 { get; set; }
        public uint Next_hop_address_2 { get; set; }
        public uint Cost_2 { get; set; }
        public uint Link_quality_2 { get; set; }
        public uint Events { get; set; }
        public uint Duty_cycle { get; set; }
        public uint Antenna { get; set; }
    }
}
