/*
 * Lists the BLE tag formats. Members get implicit values from 0 upward in declaration order, so
 * Unknown is 0, the default, and inserting a member renumbers every member after it.
 */
namespace ZalriTix.TorbeRa.Bluetooth
{
    /// <summary>
    /// BLE tag formats.
    /// </summary>
    public enum EnuTagBleFormat
    {
        Unknown,
        Ang,
        DigiIn,
        DigiOut,
        Dot,
        Eddystone,
        Humidity,
        iBeacon,
        Identification,
        InAn,
        InTor,
        Mag,
        MagOrMov,
        Mov,
        OutTor,
        Pir,
        Proxir,
        Rht,
        TD,
        TDEN,
        Temperature,
        TEN,
        Touch,
        TProbe,
    }
}
