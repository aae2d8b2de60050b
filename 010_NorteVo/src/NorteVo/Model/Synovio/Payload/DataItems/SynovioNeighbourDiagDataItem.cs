/*
 * Plain holder for one neighbour's diagnostic values: five unsigned integer properties that
 * default to 0.
 */
namespace NorteVo.Model.Synovio.Payload.DataItems
{
    public class SynovioNeighbourDiagDataItem
    {
        public uint Address { get; set; }
        public uint Cluster_channel { get; set; }
        public uint Radio_power { get; set; }
        public uint Node_info { get; set; }
        public uint RSSI { get; set; }
    }
}
