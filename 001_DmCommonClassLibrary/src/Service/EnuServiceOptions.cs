/*
 * Service options and partners; Unknown is the zero default.
 */
namespace DmCommonClassLibrary.Service
{
    public enum EnuServiceOptions
    {
        Unknown,
        Service,
        Bluetooth,
        Mqtt,
        HttpRequest,
        Synovio,
        Proxy,
        Lora
    }
}
