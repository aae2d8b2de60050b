/*
 * Decodes a diagnostics payload into typed results, choosing the layout from the source endpoint.
 * For the traffic, node and boot layouts, Values first reads every block of the ParserFactory
 * layout into a positional array, and a Parse method then copies that array into fields by index.
 * Neighbour payloads are cut into records, each of which goes through Values. Any exception while
 * parsing is caught in the constructor and printed, leaving the results as far as they had been
 * filled.
 */
using NorteVo.Model.Synovio.Parser;
using NorteVo.Model.Synovio.Payload.DataItems;
using NorteVo.Model.Synovio.Tools;
using System;
using System.Collections.Generic;

namespace NorteVo.Model.Synovio.Payload
{
    /// <summary>
    /// One parsed diagnostics payload. The source endpoint tells which layout it holds (traffic,
    /// neighbours, node or boot); only the matching result is filled, the others keep zeros.
    /// </summary>
    public class SynovioDiagnostics
    {
        public uint SourceEndpoint { get; }
        public SynovioTrafficDiagDataItem TrafficDiagResults { get; } = new SynovioTrafficDiagDataItem();
        public List<SynovioNeighbourDiagDataItem> NeighbourDiagResults { get; } = new List<SynovioNeighbourDiagDataItem>();
        public SynovioNodeDiagDataItem NodeDiagResults { get; } = new SynovioNodeDiagDataItem();
        public SynovioBootDiagDataItem BootDiagResults { get; } = new SynovioBootDiagDataItem();

        public SynovioDiagnostics(byte[] payload, uint srcEndpoint)
        {
            SourceEndpoint = srcEndpoint;
            try
            {
                // An endpoint other than the four diagnostic ones matches no branch, so every
                // result stays as constructed.
                if (NorteVoConstant.SOURCE_ENDPOINT_DIAGNOSTIC_TRAFFIC == srcEndpoint)
                    ParseTraffic(Values(ParserFactory.getInstance().getTrafficDiagnostics(), payload, 0));
                else if (NorteVoConstant.SOURCE_ENDPOINT_DIAGNOSTIC_NEIGHBOUR == srcEndpoint)
                    ParseNeighbours(payload);
                else if (NorteVoConstant.SOURCE_ENDPOINT_DIAGNOSTIC_NODE == srcEndpoint)
                    ParseNode(Values(ParserFactory.getInstance().getNodeDiagnostics(), payload, 0));
                else if (NorteVoConstant.SOURCE_ENDPOINT_DIAGNOSTIC_BOOT == srcEndpoint)
                    ParseBoot(Values(ParserFactory.getInstance().getBootDiagnostics(), payload, 0));
            }
            catch (Exception ex)
            {
                // Values fills its whole array before any Parse method assigns, so a payload too
                // short for the layout throws in Buffer.BlockCopy and leaves that result
                // untouched. A null payload throws as well. For neighbours, records added before
                // the failure remain in the list.
                Console.WriteLine("Parsing diagnostics failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads every block of the layout from the offset on. Key strings repeat inside the
        /// layouts, so values are returned by position.
        /// </summary>
        private static uint[] Values(ParserBlock parser, byte[] _ba, int offset)
        {
            var values = new uint[parser.Items.Count];
            for (var i = 0; i < parser.Items.Count; i++)
            {
                var _bparser = parser.Items[i];
                var contentBlock = new Byte[_bparser.blockSize];
                Buffer.BlockCopy(_ba, offset, contentBlock, 0, _bparser.blockSize);
                _bparser.ParseFromBytes(contentBlock);
                // The offset advances by each block's size, so blocks are read back to back from
                // the starting offset.
                offset += _bparser.blockSize;
                // A block whose result is null or not a number keeps 0 at its position, which
                // keeps the positions aligned with the indexes the Parse methods use.
                if (null != _bparser.result && NumberConversion.IsNumber(_bparser.result))
                    values[i] = (UInt32)NumberConversion.toInt(_bparser.result);
            }
            return values;
        }

        /// <summary>
        /// Reads indexes 0 to 14, so the traffic layout needs at least 15 blocks. With fewer, an
        /// IndexOutOfRangeException is thrown and caught by the constructor, after the earlier
        /// fields were already set.
        /// </summary>
        private void ParseTraffic(uint[] v)
        {
            var r = TrafficDiagResults;
            r.Access_cycles = v[0]; r.Cluster_channel = v[1]; r.Channel_reliability = v[2];
            r.Rx_amount = v[3]; r.Tx_amount = v[4]; r.Aloha_Rx_ratio = v[5];
            r.Reserved_Rx_success_ratio = v[6]; r.Data_rx_ratio = v[7]; r.Rx_duplicate_ratio = v[8];
            r.CCA_success_ratio = v[9]; r.CB_MAC_load = v[10]; r.Failed_unicast_ratio = v[11];
            r.Max_reserved_slot_usage = v[12]; r.Average_reserved_slot_usage = v[13]; r.Max_aloha_slot_usage = v[14];
        }

        /// <summary>
        /// A neighbour payload is a run of fixed-size neighbour records.
        /// </summary>
        private void ParseNeighbours(byte[] _ba)
        {
            var parser = ParserFactory.getInstance().getNeighbourDiagnostics();
            var recordSize = (int)parser.GetDataLength();
            // Only whole records are read. With a record size of 6 and a 20-byte payload, offsets
            // 0, 6 and 12 are parsed and the last 2 bytes are ignored. A payload shorter than one
            // record gives an empty list.
            for (var offset = 0; offset + recordSize <= _ba.Length; offset += recordSize)
            {
                var v = Values(parser, _ba, offset);
                NeighbourDiagResults.Add(new SynovioNeighbourDiagDataItem
                {
                    Address = v[0], Cluster_channel = v[1], Radio_power = v[2], Node_info = v[3], RSSI = v[4]
                });
            }
        }

        /// <summary>
        /// Reads indexes 0 to 27, so the node layout needs at least 28 blocks; the Parse method
        /// fills the fields in order up to the first missing index.
        /// </summary>
        private void ParseNode(uint[] v)
        {
            var r = NodeDiagResults;
            r.Access_cycles = v[0]; r.Role = v[1]; r.Voltage = v[2]; r.Max_buffer_usage = v[3];
            r.Average_buffer_usage = v[4]; r.Mem_alloc_fails = v[5]; r.Normal_Priority_buf_delay = v[6];
            r.Routers_in_neighborhood = v[7]; r.Scans = v[8];
            r.Average_Delay_from_sink_1 = v[9]; r.MaximumDelay_from_sink_1 = v[10]; r.Minimum_Delay_from_sink_1 = v[11]; r.Samples_received_1 = v[12];
            r.Average_Delay_from_sink_2 = v[13]; r.Maximum_Delay_from_sink_2 = v[14]; r.Minimum_Delay_from_sink_2 = v[15]; r.Samples_received_2 = v[16];
            r.Dropped_packets = v[17]; r.Sink_Address = v[18];
            r.Next_hop_address_1 = v[19]; r.Cost_1 = v[20]; r.Link_quality_1 = v[21];
            r.Next_hop_address_2 = v[22]; r.Cost_2 = v[23]; r.Link_quality_2 = v[24];
            r.Events = v[25]; r.Duty_cycle = v[26]; r.Antenna = v[27];
        }

        /// <summary>
        /// Reads indexes 0 to 12, so the boot layout needs at least 13 blocks for every field to be
        /// set.
        /// </summary>
        private void ParseBoot(uint[] v)
        {
            var r = BootDiagResults;
            r.boot_count = v[0]; r.node_role = v[1]; r.sw_dev_version = v[2]; r.sw_main_version = v[3];
            r.sw_minor_version = v[4]; r.sw_major_version = v[5]; r.scratchpad_equence = v[6]; r.hw_magic = v[7];
            r.stack_profile = v[8]; r.otap_enabled = v[9]; r.boot_line_number = v[10]; r.file_hash = v[11]; r.stack_trace = v[12];
        }
    }
}
