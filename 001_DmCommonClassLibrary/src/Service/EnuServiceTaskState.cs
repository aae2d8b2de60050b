/*
 * Run state of a service task; Stopped is the default.
 */
namespace DmCommonClassLibrary.Service
{
    public enum EnuServiceTaskState
    {
        Stopped,
        Started
    }
}
