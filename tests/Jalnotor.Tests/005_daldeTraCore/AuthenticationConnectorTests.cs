/*
 * Signs users in through the shared AuthenticationController after giving it an
 * AuthenticationConnector connected to a local authentication server on a free port. connectUser
 * returns an error code with a session id, and the connector's own login, logout and disconnect
 * are checked against the same server. The try/finally shuts the server and deletes the users file
 * even when an assertion fails.
 */
using System.IO;
using System.Linq;
using Grpc.Core;
using JalnotorSoftwareCommon.Error;
using lanlaZa.Controller.Authentication;
using Xunit;

namespace Jalnotor.Tests.DaldeTraCore
{
    [Collection("AuthenticationController")]
    public class AuthenticationConnectorTests
    {
        [Fact]
        public void UsersSignInThroughTheAuthenticationService()
        {
            string usersFile = Path.GetTempFileName();
            // Two accounts in login;password;role;expiry form; only alice is signed in below.
            File.WriteAllLines(usersFile, new[] { "<SERVICE_LOGIN>;<SERVICE_CERTIFICATE>;sUser;2099-12-31", "alice;pw1;sAdmin;2099-12-31" });
            Server server = AuthenticationServer.AuthenticationStandIn.Start("127.0.0.1", 0, usersFile);
            try
            {
                AuthenticationConnector connector = new AuthenticationConnector();
                Assert.Equal(ErrorServiceHandlerBase.ERR_OK, connector.connect("127.0.0.1", server.Ports.First().BoundPort));
                Assert.True(connector.isMicroserviceOnline());
                AuthenticationController controller = AuthenticationController.getInstance();
                // The controller from getInstance is shared, so setConnector affects it for every
                // test in this collection.
                controller.setConnector(connector);

                AuthenticationResult allowed = controller.connectUser("alice", "pw1", "client-1");
                Assert.Equal(ErrorServiceHandlerBase.ERR_OK, allowed.ErrorCode);
                Assert.False(string.IsNullOrEmpty(allowed.SessionId));
                Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL, controller.connectUser("alice", "wrong", "client-1").ErrorCode);
                Assert.NotEqual(ErrorServiceHandlerBase.ERR_OK, connector.login("alice", "wrong"));

                Assert.Equal(ErrorServiceHandlerBase.ERR_OK, connector.login("alice", "pw1"));
                Assert.Equal(ErrorServiceHandlerBase.ERR_OK, connector.logout());
                Assert.Equal(ErrorServiceHandlerBase.ERR_OK, connector.disconnect());
            }
            finally
            {
                server.ShutdownAsync().Wait();
                File.Delete(usersFile);
            }
        }
    }
}
