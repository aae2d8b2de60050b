/*
 * Lists the Synovio tag formats as enum values, with Unknown first and therefore equal to 0, the
 * default.
 */
namespace ZalriTix.TorbeRa.Synovio
{
    /// <summary>
    /// Synovio tag formats.
    /// </summary>
    public enum EnuTagWleFormat
    {
        Unknown,
        AnalogIn,
        Ang,
        At,
        DigiIn,
        DigiIn200,
        DigiOut,
        DigiOut200,
        Identification,
        Mag,
        Mov,
        NA,
        NoSensor,
        Pir,
        Proxir,
        Rht,
        Temperature,
        Touch,
        TProbe,
    }
}
