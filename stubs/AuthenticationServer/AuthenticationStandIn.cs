// Stand-in for the authentication microservice (the sign-in service, not held in this repository):
// it serves JalnotorAuthenticationPublicService over gRPC from a plain users file.
// It refuses every licence request (LoadLicence, RevokeLicence, CheckUserRights, EnrollInstance,
// ReleasedEnrolledInstance, GetEnrolledInstance, getNumberLicence), always.
//
// Users file, one user a line:   login;password;role;expiration
//   role: as the clients read it (sAdmin, sUser); expiration: a date (yyyy-MM-dd or
//   round-trip text), after which the user cannot sign in. Lines starting with # and blank lines are
//   skipped. Users created, updated or deleted through the service stay in memory only.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using JalnotorAuthentication;
using JalnotorCommon;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Model.Users;

namespace AuthenticationServer
{
    public class AuthenticationStandIn : JalnotorAuthenticationPublicService.JalnotorAuthenticationPublicServiceBase
    {
        private const string LICENCE_REFUSED = "Licence requests are refused by the authentication stand-in";

        private readonly object m_lock = new object();
        // login -> user, in the file's order
        private readonly Dictionary<string, JalnotorAuthenticationUser> m_users = new Dictionary<string, JalnotorAuthenticationUser>();
        // session id -> login
        private readonly Dictionary<string, string> m_sessions = new Dictionary<string, string>();

        public AuthenticationStandIn(string usersFile)
        {
            foreach (string line in StandIn.ReadRecords(usersFile))
            {
                string[] fields = line.Split(';');
                if (fields.Length != 4)
                {
                    throw new FormatException($"{usersFile}: expected login;password;role;expiration in \"{line}\"");
                }
                // A date that does not parse stops the start here rather than at a login.
                UserTranslateTools.getDate(fields[3].Trim());
                m_users[fields[0].Trim()] = new JalnotorAuthenticationUser { Username = fields[0].Trim(), Password = fields[1], Role = fields[2].Trim(), Expirationdate = fields[3].Trim() };
            }
        }

        /// <summary>
        /// Starts the stand-in on host:port with the users of usersFile, and returns the running server.
        /// </summary>
        public static Server Start(string host, int port, string usersFile)
        {
            Server server = new Server
            {
                Services = { JalnotorAuthenticationPublicService.BindService(new AuthenticationStandIn(usersFile)) },
                Ports = { new ServerPort(host, port, ServerCredentials.Insecure) },
            };
            server.Start();
            return server;
        }

        // Called under m_lock: the login exists, the password matches and the user has not expired.
        private bool isValidUser(string login, string password)
        {
            return login != null && m_users.TryGetValue(login, out JalnotorAuthenticationUser user)
                && user.Password == password && UserTranslateTools.getDate(user.Expirationdate) > DateTime.Now;
        }

        /// <summary>
        /// ERR_OK when the request carries a live session (one opened by Login).
        /// </summary>
        public uint CheckSession(JalnotorInputBaseRequest request)
        {
            lock (m_lock)
            {
                return (request != null && m_sessions.ContainsKey(request.SessionId)) ? ErrorServiceHandlerBase.ERR_OK : ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID;
            }
        }

        // Checks the user fields of CreateUser and UpdateUser.
        private static uint checkUserFields(JalnotorAuthenticationUser user)
        {
            if (user == null || string.IsNullOrEmpty(user.Username)) return ErrorServiceHandlerBase.ERR_INVALID_LOGIN;
            if (string.IsNullOrEmpty(user.Password)) return ErrorServiceHandlerBase.ERR_INVALID_PASSWORD;
            try
            {
                UserTranslateTools.getDate(user.Expirationdate);
                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (FormatException)
            {
                return ErrorServiceHandlerBase.ERR_INVALID_OBJECT;
            }
        }

        public override Task<JalnotorAuthenticationResponse> Login(JalnotorAuthenticationRequest request, ServerCallContext context)
        {
            JalnotorAuthenticationResponse response = new JalnotorAuthenticationResponse();
            lock (m_lock)
            {
                if (string.IsNullOrEmpty(request.Login)) response.Error = StandIn.Error(ErrorServiceHandlerBase.ERR_INVALID_LOGIN, request.BaseRequest);
                else if (string.IsNullOrEmpty(request.Certificate)) response.Error = StandIn.Error(ErrorServiceHandlerBase.ERR_INVALID_PASSWORD, request.BaseRequest);
                else if (!isValidUser(request.Login, request.Certificate)) response.Error = StandIn.Error(ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL, request.BaseRequest);
                else
                {
                    response.SessionId = Guid.NewGuid().ToString();
                    m_sessions[response.SessionId] = request.Login;
                    response.Error = StandIn.Error(ErrorServiceHandlerBase.ERR_OK, request.BaseRequest);
                }
            }
            return Task.FromResult(response);
        }

        public override Task<JalnotorError> Logout(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                bool removed = m_sessions.Remove(request.SessionId ?? "");
                return Task.FromResult(StandIn.Error(removed ? ErrorServiceHandlerBase.ERR_OK : ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID, request));
            }
        }

        /// <summary>
        /// A wrong login, password or an expired user is answered with no error and AllowedUser false.
        /// </summary>
        public override Task<JalnotorManagerUserResponse> CheckAuthorization(JalnotorManagerUserRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                bool allowed = isValidUser(request.User?.Username, request.User?.Password);
                return Task.FromResult(new JalnotorManagerUserResponse
                {
                    AllowedUser = allowed,
                    Error = StandIn.Error(ErrorServiceHandlerBase.ERR_OK, request.BaseRequest, allowed ? null : ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL)),
                });
            }
        }

        public override Task<JalnotorError> CreateUser(JalnotorManagerUserRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                uint code = CheckSession(request.BaseRequest);
                if (code == ErrorServiceHandlerBase.ERR_OK) code = checkUserFields(request.User);
                if (code == ErrorServiceHandlerBase.ERR_OK && m_users.ContainsKey(request.User.Username)) code = ErrorServiceHandlerBase.ERR_CANNOT_ADD_USER;
                if (code == ErrorServiceHandlerBase.ERR_OK) m_users[request.User.Username] = request.User.Clone();
                return Task.FromResult(StandIn.Error(code, request.BaseRequest));
            }
        }

        public override Task<JalnotorError> UpdateUser(JalnotorManagerUserRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                uint code = CheckSession(request.BaseRequest);
                if (code == ErrorServiceHandlerBase.ERR_OK) code = checkUserFields(request.User);
                if (code == ErrorServiceHandlerBase.ERR_OK && !m_users.ContainsKey(request.User.Username)) code = ErrorServiceHandlerBase.ERR_INVALID_LOGIN;
                if (code == ErrorServiceHandlerBase.ERR_OK) m_users[request.User.Username] = request.User.Clone();
                return Task.FromResult(StandIn.Error(code, request.BaseRequest));
            }
        }

        /// <summary>
        /// Deletes the user whose login and password the request gives.
        /// </summary>
        public override Task<JalnotorError> DeleteUser(JalnotorManagerUserRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                uint code = CheckSession(request.BaseRequest);
                JalnotorAuthenticationUser user = null;
                if (code == ErrorServiceHandlerBase.ERR_OK && (request.User == null || !m_users.TryGetValue(request.User.Username, out user))) code = ErrorServiceHandlerBase.ERR_INVALID_LOGIN;
                if (code == ErrorServiceHandlerBase.ERR_OK && user.Password != request.User.Password) code = ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL;
                if (code == ErrorServiceHandlerBase.ERR_OK) m_users.Remove(request.User.Username);
                return Task.FromResult(StandIn.Error(code, request.BaseRequest));
            }
        }

        /// <summary>
        /// Lists every user to a caller whose login and password (the request's user) are valid.
        /// </summary>
        public override Task<JalnotorAuthenticationUserList> GetUsers(JalnotorManagerUserRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                uint code = CheckSession(request.BaseRequest);
                if (code == ErrorServiceHandlerBase.ERR_OK && !isValidUser(request.User?.Username, request.User?.Password)) code = ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL;
                JalnotorAuthenticationUserList response = new JalnotorAuthenticationUserList { Error = StandIn.Error(code, request.BaseRequest) };
                if (code == ErrorServiceHandlerBase.ERR_OK)
                {
                    foreach (JalnotorAuthenticationUser user in m_users.Values)
                    {
                        JalnotorAuthenticationUser listed = user.Clone();
                        listed.Expirationdate = UserTranslateTools.getStringDate(UserTranslateTools.getDate(user.Expirationdate));
                        response.Users.Add(listed);
                    }
                }
                return Task.FromResult(response);
            }
        }

        // Licences: every request is refused.

        public override Task<JalnotorError> LoadLicence(JalnotorLicenceRequest request, ServerCallContext context)
        {
            return Task.FromResult(StandIn.Error(ErrorServiceHandlerClient.ERR_INVALID_LICENCE, request.BaseRequest, LICENCE_REFUSED));
        }

        public override Task<JalnotorError> RevokeLicence(JalnotorLicenceRequest request, ServerCallContext context)
        {
            return Task.FromResult(StandIn.Error(ErrorServiceHandlerClient.ERR_INVALID_LICENCE, request.BaseRequest, LICENCE_REFUSED));
        }

        private static Task<JalnotorUserRightsResponse> refuseRights(JalnotorUserRightsRequest request)
        {
            return Task.FromResult(new JalnotorUserRightsResponse { IsAllowed = false, Error = StandIn.Error(ErrorServiceHandlerClient.ERR_INVALID_LICENCE, request.BaseRequest, LICENCE_REFUSED) });
        }

        public override Task<JalnotorUserRightsResponse> CheckUserRights(JalnotorUserRightsRequest request, ServerCallContext context)
        {
            return refuseRights(request);
        }

        public override Task<JalnotorUserRightsResponse> EnrollInstance(JalnotorUserRightsRequest request, ServerCallContext context)
        {
            return refuseRights(request);
        }

        public override Task<JalnotorUserRightsResponse> ReleasedEnrolledInstance(JalnotorUserRightsRequest request, ServerCallContext context)
        {
            return refuseRights(request);
        }

        public override Task<JalnotorUserRightsResponse> GetEnrolledInstance(JalnotorUserRightsRequest request, ServerCallContext context)
        {
            return refuseRights(request);
        }

        /// <summary>
        /// The response has no error field, so the refusal is the call's gRPC status.
        /// </summary>
        public override Task<JalnotorNumberLicenceResponse> getNumberLicence(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            throw new RpcException(new Status(StatusCode.PermissionDenied, $"{LICENCE_REFUSED} (error {ErrorServiceHandlerClient.ERR_INVALID_LICENCE})"));
        }
    }
}
