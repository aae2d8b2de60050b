namespace DraveNex.Microservices.Communication
{
    /// <summary>
    /// A microservice client: endpoint, session state and name. Each one created is registered
    /// in MicroserviceConnector, where MsCommunication finds it by name.
    /// </summary>
    public abstract class MicroserviceBase
    {
        /// <summary>
        /// The service account the clients sign in with (as 008's AuthenticationController).
        /// </summary>
        public const string MAIN_DM_LOGIN = "<SERVICE_LOGIN>";
        public const string MAIN_DM_PASSWORD = "<SERVICE_CERTIFICATE>";
        public const string DM_UNKNOWN_MS_VERSION = "Unknown";

        protected string hostname = string.Empty;
        protected int port;
        protected MsConnectionState state = MsConnectionState.Offline;
        private readonly MicroServiceConfig m_config;

        public string Username { get { return m_config.Username; } }

        public MicroserviceBase(MicroServiceConfig msconfig)
        {
            m_config = msconfig;
            MicroserviceConnector.getInstance().add(this);
        }

        public abstract uint connect(string hostname, int port);
        public abstract uint login();
        public abstract uint login(string login, string certificate);
        public abstract uint logout();
        public abstract string getVersion();
    }
}
