/*
 * Functions a DmClientRequest asks the service to run; None is the default.
 */
namespace DmCommonClassLibrary.Service
{
    public enum EnuServiceFunction
    {
        None,
        Enrollement,
        Disconnection,
        SubmitConfiguration,
        GetConfiguration,
        StartServiceApplication,
        StopServiceApplication,
        SendRequest
    }
}
