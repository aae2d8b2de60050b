/*
 * Configuration for the Bluetooth service endpoint: the default constructor takes host, port and
 * name from shared constants, and the copy constructor defers to CfgService.
 */
using jalnotorMicroservicesGrpc.Constant;

namespace lanlaZa.Configuration
{
    public class CfgBluetooth : CfgService
    {
        public CfgBluetooth() : base()
        {
            this.host = JalnotorGrpcConstants.DEFAULT_LOCALHOST;
            this.port = (int)JalnotorGrpcConstants.PORT_BLUETOOTH_REMOTE_API;
            this.name = JalnotorGrpcConstants.DEFAULT_BLUETOOTH_BASE_NAME;
        }

        public CfgBluetooth(CfgBluetooth config) : base(config)
        { }
    }
}
