/*
 * Tracks which clients hold a valid session by pairing each client id with a random GUID session
 * id in an in-memory list. addNewTrustedCredential issues or renews the session. matchSessionId
 * checks a client and session pair against the list, and removeTrustedCredential drops that pair.
 */
using System;
using System.Collections.Generic;

namespace lanlaZa.Model.Credentials
{
    public class ClientCredentials
    {
        public string clientId { get; set; }
        public string sessionId { get; set; }

        public ClientCredentials()
        {
        }
    }

    public class CredentialManager
    {
        private List<ClientCredentials> clientCredentials = new List<ClientCredentials>();

        public CredentialManager()
        {
        }

        public string addNewTrustedCredential(string clientId)
        {
            bool bClientExist = false;
            // A fresh GUID string is made on every call, so calling again for a known client
            // replaces its old session. For example, client A gets g1 and then g2, after which
            // matchSessionId(A, g1) is false.
            string sessionId = Guid.NewGuid().ToString();
            foreach (ClientCredentials cred in this.clientCredentials)
            {
                if (cred.clientId.Equals(clientId))
                {
                    cred.sessionId = sessionId;
                    bClientExist = true;
                    break;
                }
            }

            if (!bClientExist)
            {
                this.clientCredentials.Add(new ClientCredentials()
                {
                    clientId = clientId,
                    sessionId = sessionId,
                });
            }
            return sessionId;
        }

        public bool removeTrustedCredential(string clientId, string sessionId)
        {
            // The index counter follows the foreach position so that RemoveAt can delete the match
            // after the loop, because the list cannot change while it is enumerated.
            int i = 0;
            bool bFound = false;
            foreach (ClientCredentials cred in this.clientCredentials)
            {
                if (cred.clientId.Equals(clientId) && cred.sessionId.Equals(sessionId))
                {
                    bFound = true;
                    break;
                }
                i++;
            }

            if (bFound)
            {
                this.clientCredentials.RemoveAt(i);
            }
            return bFound;
        }

        public bool matchSessionId(string clientId, string sessionId)
        {
            bool bFound = false;
            foreach (ClientCredentials cred in this.clientCredentials)
            {
                if (cred.clientId.Equals(clientId) && cred.sessionId.Equals(sessionId))
                {
                    bFound = true;
                    break;
                }
            }
            return bFound;
        }
    }
}
