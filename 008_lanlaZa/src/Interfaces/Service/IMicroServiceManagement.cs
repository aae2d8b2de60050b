namespace lanlaZa.Interfaces.Service
{
    /// <summary>
    /// Connect takes an explicit host and port; Reconnect and Disconnect take none.
    /// </summary>
    public interface IMicroserviceManagement
    {
        uint Connect(string hostname, int port);

        uint Reconnect();

        uint Disconnect();

        void UpdateConfiguration(object config);
    }
}
