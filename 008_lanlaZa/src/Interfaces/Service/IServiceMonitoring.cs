/*
 * Contract with two calls, StartService and StopAsyncService, each returning a uint code.
 */
namespace lanlaZa.Interfaces.Service
{
    public interface IServiceMonitoring
    {
        uint StartService();

        uint StopAsyncService();
    }
}
