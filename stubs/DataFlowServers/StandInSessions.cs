// Part of the data-flow stand-ins (see DataFlowBaseStandIn.cs, DataFlowMasterStandIn.cs): the
// sign-in of their Connect/Disconnect calls, done by the authentication stand-in (stubs/AuthenticationServer)
// on a users file of its format (login;password;role;expiration), and the service logs they return.
using System;
using System.Collections.Generic;
using System.Linq;
using AuthenticationServer;
using JalnotorAuthentication;
using JalnotorCommon;
using JalnotorSoftwareCommon.Error;

namespace DataFlowServers
{
    public class StandInSessions
    {
        private readonly object m_lock = new object();
        // Signs in and keeps the sessions.
        private readonly AuthenticationStandIn m_authentication;
        private readonly List<(string clientId, string line)> m_logs = new List<(string, string)>();

        public StandInSessions(string usersFile)
        {
            m_authentication = new AuthenticationStandIn(usersFile);
        }

        public JalnotorAuthenticationResponse Connect(JalnotorAuthenticationRequest request)
        {
            JalnotorAuthenticationResponse response = m_authentication.Login(request, null).Result;
            if (response.Error.Error == ErrorServiceHandlerBase.ERR_OK) Log(request.BaseRequest?.ClientId, $"{request.Login} connected");
            return response;
        }

        public JalnotorError Disconnect(JalnotorInputBaseRequest request)
        {
            JalnotorError error = m_authentication.Logout(request, null).Result;
            if (error.Error == ErrorServiceHandlerBase.ERR_OK) Log(request.ClientId, "disconnected");
            return error;
        }

        /// <summary>
        /// ERR_OK when the request carries a session opened by Connect.
        /// </summary>
        public uint Check(JalnotorInputBaseRequest request)
        {
            return m_authentication.CheckSession(request);
        }

        public void Log(string clientId, string line)
        {
            lock (m_lock)
            {
                m_logs.Add((clientId ?? "", $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{clientId}] {line}"));
            }
        }

        /// <summary>
        /// Every log line of the service, and those about the requesting client.
        /// </summary>
        public JalnotorGetLogsResponse GetLogs(JalnotorInputBaseRequest request)
        {
            JalnotorGetLogsResponse response = new JalnotorGetLogsResponse { Error = StandIn.Error(Check(request), request) };
            if (response.Error.Error != ErrorServiceHandlerBase.ERR_OK) return response;
            lock (m_lock)
            {
                response.ServiceLogs.AddRange(m_logs.Select(l => l.line));
                response.ClientLogs.AddRange(m_logs.Where(l => l.clientId == request.ClientId).Select(l => l.line));
            }
            return response;
        }
    }
}
