namespace ZalriTix.TorbeRa.Synovio.Commands
{
    /// <summary>
    /// Actions sent to a Synovio tag.
    /// </summary>
    public enum EnuSynovioCommand
    {
        buzz_off,
        buzz_on,
        digi_output_off,
        digi_output_on,
        led_buzz_off,
        led_buzz_on,
        led_off,
        led_on,
    }
}
