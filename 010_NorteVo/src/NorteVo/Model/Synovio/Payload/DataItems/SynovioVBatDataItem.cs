namespace NorteVo.Model.Synovio.Payload.DataItems
{
    /// <summary>
    /// Battery voltage result; the voltage is a double, unlike the integer voltage in
    /// SynovioSensorDataItem.
    /// </summary>
    public class SynovioVBatDataItem
    {
        public uint type { get; set; }
        public uint length { get; set; }
        public double battery_voltage { get; set; }
    }
}
