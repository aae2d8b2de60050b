/*
 * Contract to connect to a microservice by host and port, reconnect, disconnect, update its
 * configuration and ask whether it is online.
 */
namespace lanlaZa.Interfaces.Service
{
    public interface IMicroserviceManagement
    {
        uint connect(string hostname, int port);

        uint reconnect();

        uint disconnect();

        void updateConfiguration(object config);

        bool isMicroserviceOnline();
    }
}
