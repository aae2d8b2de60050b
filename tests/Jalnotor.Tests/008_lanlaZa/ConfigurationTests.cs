using lanlaZa.Configuration;
using Xunit;

namespace Jalnotor.Tests.LanlaZa
{
    public class ConfigurationTests
    {
        [Fact]
        public void CfgCopiesCarryTheServiceSettings()
        {
            var auth = new CfgAuthentication { host = "127.0.0.1", port = 6001, login = "svc", password = "pw", enable = true, id = "a1" };
            var copy = new CfgAuthentication(auth);
            Assert.Equal((auth.host, auth.port, auth.name, auth.login, auth.password, auth.enable, auth.id),
                         (copy.host, copy.port, copy.name, copy.login, copy.password, copy.enable, copy.id));

            var ble = new CfgBluetooth(new CfgBluetooth { port = 6002 });
            Assert.Equal(6002, ble.port);
            var flow = new CfgDataflow(new CfgDataflow { host = "127.0.0.1" });
            Assert.Equal("127.0.0.1", flow.host);
        }
    }
}
