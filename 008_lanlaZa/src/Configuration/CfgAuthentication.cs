/*
 * Configuration for the authentication service endpoint: the default constructor takes host, port
 * and name from shared constants, and the copy constructor defers to CfgService.
 */
using jalnotorMicroservicesGrpc.Constant;

namespace lanlaZa.Configuration
{
    public class CfgAuthentication : CfgService
    {
        public CfgAuthentication() : base()
        {
            this.host = JalnotorGrpcConstants.DEFAULT_LOCALHOST;
            this.port = (int)JalnotorGrpcConstants.PORT_AUTHENTICATION_REMOTE_API;
            this.name = JalnotorGrpcConstants.DEFAULT_AUTHENTICATION_NAME;
        }

        public CfgAuthentication(CfgAuthentication config) : base(config)
        { }
    }
}
