/*
 * Checks the session cycle of the process-wide AuthenticationController with a local connector. A
 * wrong password is refused, the right one gets a session id, and the session is checked with and
 * without a client id and then disconnected. The connector is set on the shared singleton, which
 * is why the class joins the non-parallel AuthenticationController collection defined here.
 */
using JalnotorSoftwareCommon.Error;
using lanlaZa.Controller.Authentication;
using lanlaZa.Interfaces.Authentication;
using Xunit;

namespace Jalnotor.Tests.LanlaZa
{
    // AuthenticationController is a process-wide singleton: every test that touches it joins this collection.
    [CollectionDefinition("AuthenticationController", DisableParallelization = true)]
    public class AuthenticationControllerCollection { }

    [Collection("AuthenticationController")]
    public class AuthenticationControllerTests
    {
        // Knows one user; the service account login always succeeds.
        private class OneUserConnector : IAuthenticationAPI
        {
            public uint login(string login, string certificate) => ErrorServiceHandlerBase.ERR_OK;
            public uint logout() => ErrorServiceHandlerBase.ERR_OK;
            public UserAllowedResult checkUserCredentials(string username, string password)
                => new UserAllowedResult(ErrorServiceHandlerBase.ERR_OK, username == "alice" && password == "pw1");
        }

        [Fact]
        public void UserConnectsChecksSessionAndDisconnects()
        {
            AuthenticationController controller = AuthenticationController.getInstance();
            controller.setConnector(new OneUserConnector());

            // A refused user gets ERR_INVALID_CREDENTIAL and no session id.
            AuthenticationResult refused = controller.connectUser("alice", "wrong", "client-1");
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL, refused.ErrorCode);
            Assert.Null(refused.SessionId);

            AuthenticationResult result = controller.connectUser("alice", "pw1", "client-1");
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, result.ErrorCode);
            Assert.False(string.IsNullOrEmpty(result.SessionId));

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, controller.isSessionAllowed(result.SessionId));
            // The client id is optional; when given, it must match the one passed to connectUser.
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, controller.isSessionAllowed(result.SessionId, "client-1"));
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_CLIENT_ID, controller.isSessionAllowed(result.SessionId, "client-2"));

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, controller.disconnectUser(result.SessionId));
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID, controller.isSessionAllowed(result.SessionId));
            // A second disconnect of the same session is not a no-op: it reports the session as
            // unknown.
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID, controller.disconnectUser(result.SessionId));
        }
    }
}
