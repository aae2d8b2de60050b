/*
 * Monitoring modes; Unknown, the first member, is what an unset field holds.
 */
namespace DmCommonClassLibrary.Service
{
    public enum EnuServiceMonitoring
    {
        Unknown,
        AskInformation,
        Configuration,
        Enrollment,
        Disconnect,
        ForceStartOption,
        ForceStopOption,
        PauseOption
    }
}
