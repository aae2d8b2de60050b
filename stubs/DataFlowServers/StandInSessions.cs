// Part of the data-flow stand-ins (see DataFlowBaseStandIn.cs, DataFlowMasterStandIn.cs): the
// sign-in of their Connect/Disconnect calls, checked against a users file in the authentication
// stand-in's format (login;password;role;expiration), and the service logs they return.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AuthenticationServer;
using JalnotorAuthentication;
using JalnotorCommon;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Model.Users;

namespace DataFlowServers
{
    public class StandInSessions
    {
        private readonly object m_lock = new object();
        // login -> (password, expiration)
        private readonly Dictionary<string, (string password, DateTime expiration)> m_users = new Dictionary<string, (string, DateTime)>();
        // session id -> client id
        private readonly Dictionary<string, string> m_sessions = new Dictionary<string, string>();
        private readonly List<(string clientId, string line)> m_logs = new List<(string, string)>();

        public StandInSessions(string usersFile)
        {
            foreach (string line in File.ReadAllLines(usersFile))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                string[] fields = line.Split(';');
                if (fields.Length != 4) throw new FormatException($"{usersFile}: expected login;password;role;expiration in \"{line}\"");
                m_users[fields[0].Trim()] = (fields[1], UserTranslateTools.getDate(fields[3].Trim()));
            }
        }

        public JalnotorAuthenticationResponse Connect(JalnotorAuthenticationRequest request)
        {
            lock (m_lock)
            {
                JalnotorAuthenticationResponse response = new JalnotorAuthenticationResponse();
                if (request.Login == null || !m_users.TryGetValue(request.Login, out var user) || user.password != request.Certificate || user.expiration <= DateTime.Now)
                {
                    response.Error = StandIn.Error(ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL, request.BaseRequest);
                    return response;
                }
                response.SessionId = Guid.NewGuid().ToString();
                m_sessions[response.SessionId] = request.BaseRequest?.ClientId ?? "";
                response.Error = StandIn.Error(ErrorServiceHandlerBase.ERR_OK, request.BaseRequest);
                Log(request.BaseRequest?.ClientId, $"{request.Login} connected");
                return response;
            }
        }

        public JalnotorError Disconnect(JalnotorInputBaseRequest request)
        {
            lock (m_lock)
            {
                bool removed = m_sessions.Remove(request.SessionId ?? "");
                if (removed) Log(request.ClientId, "disconnected");
                return StandIn.Error(removed ? ErrorServiceHandlerBase.ERR_OK : ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID, request);
            }
        }

        /// <summary>
        /// ERR_OK when the request carries a session opened by Connect.
        /// </summary>
        public uint Check(JalnotorInputBaseRequest request)
        {
            lock (m_lock)
            {
                return request != null && m_sessions.ContainsKey(request.SessionId ?? "") ? ErrorServiceHandlerBase.ERR_OK : ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID;
            }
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
