namespace NorteVo.Model.Synovio.Payload.DataItems
{
    /// <summary>
    /// One location record from SynovioLocation: a neighbour node's address and its RSSI.
    /// </summary>
    public class SynovioLocationDataItem
    {
        public uint node_address { get; set; }
        /// <summary>
        /// Held as ushort; the parser truncates the raw value to 16 bits.
        /// </summary>
        public ushort rssi { get; set; }
    }
}
