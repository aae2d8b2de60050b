/*
 * Runs JalnotorAuthenticationClient against a local authentication server whose accounts come from
 * a temporary users file with one login;password;role;expiry line per user. xUnit builds a new
 * instance per test, so each test gets its own file and server from the constructor, and Dispose
 * shuts the server down and deletes the file. One test manages users through the session opened by
 * Login; the other checks that every licence call is refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Grpc.Core;
using daldeTra.Core.Authentication.Implement;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Model.Licence;
using JalnotorSoftwareCommon.Model.Users;
using Xunit;

namespace Jalnotor.Tests.DaldeTraCore
{
    /// <summary>
    /// xUnit runs classes in the same named collection one at a time, so they never use the
    /// process-wide AuthenticationController concurrently.
    /// </summary>
    [Collection("AuthenticationController")]
    public class AuthenticationClientTests : IDisposable
    {
        private readonly string m_usersFile = Path.GetTempFileName();
        private readonly Server m_server;
        /// <summary>
        /// The server is started on port 0, so the real port is read back from its first bound
        /// port.
        /// </summary>
        private int Port => m_server.Ports.First().BoundPort;

        public AuthenticationClientTests()
        {
            File.WriteAllLines(m_usersFile, new[] { "alice;pw1;sAdmin;2099-12-31" });
            m_server = AuthenticationServer.AuthenticationStandIn.Start("127.0.0.1", 0, m_usersFile);
        }

        public void Dispose()
        {
            m_server.ShutdownAsync().Wait();
            File.Delete(m_usersFile);
        }

        [Fact]
        public void UsersAreCreatedListedUpdatedAndDeleted()
        {
            JalnotorAuthenticationClient client = new JalnotorAuthenticationClient();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.connect("127.0.0.1", Port));
            // Without a session from Login, user management is refused with
            // ERR_INVALID_SESSION_ID.
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID, client.createUser("bob", "pw2", new DateTime(2098, 1, 1), "sUser"));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Login("alice", "pw1"));

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.createUser("bob", "pw2", new DateTime(2098, 1, 1), "sUser"));
            // Creating an existing login a second time fails.
            Assert.Equal(ErrorServiceHandlerBase.ERR_CANNOT_ADD_USER, client.createUser("bob", "pw2", new DateTime(2098, 1, 1), "sUser"));
            Assert.True(client.checkAuthorization("bob", "pw2"));
            // updateUser replaces password, expiry and role, so bob's old password no longer
            // authorises.
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.updateUser("bob", "pw3", new DateTime(2097, 1, 1), "sAdmin"));
            Assert.False(client.checkAuthorization("bob", "pw2"));

            List<UserAuthenticate> users = client.getUsers("alice", "pw1");
            UserAuthenticate bob = users.Single(u => u.StrLogin == "bob");
            Assert.Equal((EnuUserType.sAdmin, new DateTime(2097, 1, 1)), (bob.ERole, bob.ExpirationDate));
            Assert.Equal(EnuUserType.sAdmin, users.Single(u => u.StrLogin == "alice").ERole);
            // With wrong credentials getUsers returns null, not an empty list.
            Assert.Null(client.getUsers("alice", "wrong"));

            // deleteUser wants the user's current password: pw2 is refused since the update, pw3
            // is accepted.
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL, client.deleteUser("bob", "pw2"));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.deleteUser("bob", "pw3"));
            Assert.False(client.checkAuthorization("bob", "pw3"));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Logout());
        }

        [Fact]
        public void EveryLicenceRequestReachesTheServiceAndIsRefused()
        {
            JalnotorAuthenticationClient client = new JalnotorAuthenticationClient();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.connect("127.0.0.1", Port));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Login("alice", "pw1"));
            JALNOTORLicence licence = new JALNOTORLicence { datas = new List<string> { "d" }, signs = new List<string> { "s" } };

            Assert.Equal(ErrorServiceHandlerClient.ERR_INVALID_LICENCE, client.LoadJalnotorLicence(licence));
            Assert.Equal(ErrorServiceHandlerClient.ERR_INVALID_LICENCE, client.RevokeJalnotorLicence(licence));
            Assert.Equal(ErrorServiceHandlerClient.ERR_INVALID_LICENCE, client.ReleaseInstance("alice", EnuFeature.Bluetooth));
            // EnrollInstance is only required to fail; the state queries give false, an empty
            // result and zero.
            Assert.NotEqual(ErrorServiceHandlerBase.ERR_OK, client.EnrollInstance("alice", EnuFeature.Bluetooth));
            Assert.False(client.CheckFeatureAvailable("alice", EnuFeature.Bluetooth));
            Assert.Empty(client.GetCurrentUserState("alice"));
            Assert.Equal(0u, client.getNumberLicence());
        }
    }
}
