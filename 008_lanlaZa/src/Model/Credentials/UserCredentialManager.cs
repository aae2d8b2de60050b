/*
 * Keeps an in-memory list of user records, each holding a client id, session id, username and
 * password. addNewUser issues a GUID session for a user. exist and removeUser act on a record only
 * when all four fields match, and getFromSessionId finds a record by session alone.
 */
using System;
using System.Collections.Generic;

namespace lanlaZa.Model.Credentials
{
    public class UserCredentialManager
    {
        private List<UserCredentials> clientCredentials = new List<UserCredentials>();

        public UserCredentialManager()
        {
        }

        /// <summary>
        /// All four fields are compared with ordinal, case-sensitive string equality, so a record
        /// that differs in any one of them does not count.
        /// </summary>
        public bool exist(string clientId, string sessionId, string username, string password)
        {
            bool bFound = false;
            foreach (UserCredentials cred in this.clientCredentials)
            {
                if (cred.clientId.Equals(clientId)
                    && cred.sessionId.Equals(sessionId)
                    && cred.username.Equals(username)
                    && cred.password.Equals(password))
                {
                    bFound = true;
                    break;
                }
            }
            return bFound;
        }

        public bool exist(UserCredentials credential)
        {
            return this.exist(credential.clientId, credential.sessionId, credential.username, credential.password);
        }

        public void storeUser(string clientId, string sessionId, string username, string password)
        {
            // Adding is skipped when an identical four-field record already exists, so storing the
            // same user twice leaves one entry.
            if (!this.exist(clientId, sessionId, username, password))
            {
                this.clientCredentials.Add(new UserCredentials()
                {
                    clientId = clientId,
                    sessionId = sessionId,
                    username = username,
                    password = password
                });
            }
        }

        public void storeUser(UserCredentials credential)
        {
            this.storeUser(credential.clientId, credential.sessionId, credential.username, credential.password);
        }

        public string addNewUser(string clientId, string username, string password)
        {
            string sessionId = Guid.NewGuid().ToString();
            // Only the first record with this client, username and password gets the new session.
            // Its session then equals sessionId, so the storeUser call below finds it and adds
            // nothing; with no such record, storeUser appends a new one. For example, two logins
            // by the same user on the same client leave one record holding the second session.
            foreach (UserCredentials cred in this.clientCredentials)
            {
                if (cred.username.Equals(username)
                    && cred.password.Equals(password)
                    && cred.clientId.Equals(clientId))
                {
                    cred.sessionId = sessionId;
                    break;
                }
            }
            this.storeUser(clientId, sessionId, username, password);
            return sessionId;
        }

        public void removeUser(string clientId, string sessionId, string username, string password)
        {
            // Removes only the first record that matches all four fields; if none matches, the
            // list is left unchanged.
            bool bFound = false;
            int i = 0;
            foreach (UserCredentials cred in this.clientCredentials)
            {
                if (cred.clientId.Equals(clientId)
                    && cred.sessionId.Equals(sessionId)
                    && cred.username.Equals(username)
                    && cred.password.Equals(password))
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
        }

        public void removeUser(UserCredentials credential)
        {
            this.removeUser(credential.clientId, credential.sessionId, credential.username, credential.password);
        }

        public UserCredentials getFromSessionId(string sessionId)
        {
            // Returns the first record whose session id matches, or null if none does; username
            // and client are not checked.
            foreach (UserCredentials cred in this.clientCredentials)
            {
                if (cred.sessionId.Equals(sessionId))
                {
                    return cred;
                }
            }
            return null;
        }
    }

    public class UserCredentials : ClientCredentials
    {
        public UserCredentials() : base()
        {
        }

        public string username { get; set; }
        public string password { get; set; }
    }
}
