/*
 * Configuration for the dataflow service endpoint: the default constructor takes host, port and
 * name from shared constants, and the copy constructor defers to CfgService.
 */
using jalnotorMicroservicesGrpc.Constant;

namespace lanlaZa.Configuration
{
    public class CfgDataflow : CfgService
    {
        public CfgDataflow() : base()
        {
            this.host = JalnotorGrpcConstants.DEFAULT_LOCALHOST;
            this.port = (int)JalnotorGrpcConstants.PORT_DATAFLOW_BASE_REMOTE_API_DEFAULT;
            this.name = JalnotorGrpcConstants.DEFAULT_DATAFLOW_BASE_NAME;
        }

        public CfgDataflow(CfgDataflow config) : base(config)
        { }
    }
}
