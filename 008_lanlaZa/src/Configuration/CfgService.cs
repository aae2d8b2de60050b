/*
 * Holds one microservice's connection settings as public fields, along with the ini key names of
 * the authentication section. The copy constructor duplicates all seven fields, and since each is
 * a string, int or bool, the copy shares nothing mutable with its source.
 */
namespace lanlaZa.Configuration
{
    /// <summary>
    /// Connection settings of one microservice, and the ini keys of the authentication section.
    /// </summary>
    public class CfgService
    {
        public static readonly string KEY_SECTION_AUTHENTICATION = "authentication";
        public static readonly string KEY_HOST = "host";
        public static readonly string KEY_PORT = "port";
        public static readonly string KEY_LOGIN = "login";
        public static readonly string KEY_PASSWORD = "password";
        public static readonly string KEY_ENABLE = "enable";

        public string id;
        public string name;
        public string host;
        public int port;
        public string login;
        public string password;
        public bool enable;

        public CfgService()
        {
        }

        /// <summary>
        /// A null config throws NullReferenceException at the first field read, before any field of
        /// the new object is set.
        /// </summary>
        public CfgService(CfgService config)
        {
            this.id = config.id;
            this.name = config.name;
            this.host = config.host;
            this.port = config.port;
            this.login = config.login;
            this.password = config.password;
            this.enable = config.enable;
        }
    }
}
