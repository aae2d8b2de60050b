/*
 * Provides two in-memory IAuthenticationAPI implementations that setConnector can accept in place
 * of an external service. MockedAuthentication keeps a logged-in flag: login sets it only for its
 * admin key pair, checkUserCredentials refuses to answer until it is set, and logout clears it.
 * MockedAuthenticationYESMAN holds no state and answers every call with ERR_OK, accepting any
 * user.
 */
using System;

using JalnotorSoftwareCommon.Error;

using lanlaZa.Interfaces.Authentication;
using lanlaZa.Controller.Authentication;

namespace lanlaZa.Tools.Mock.Authentication
{
    public class MockedAuthentication : IAuthenticationAPI
    {
        private const string KEY_ADMIN_USER = "admin";
        private const string KEY_ADMIN_PWD = "<ADMIN_PASSWORD>";
        
        /// <summary>
        /// Per instance, so the login and the later check must reach the same object.
        /// </summary>
        private bool m_bLoggedIn = false;

        /// <summary>
        /// Checks run in this order: login state, nulls, empty strings, then the key pair. Example,
        /// when logged in: ("admin", "") gives ERR_INVALID_PASSWORD with false, while a non-empty
        /// wrong pair gives ERR_OK with false. Callers must therefore read UserIsAllowed, not just
        /// the code.
        /// </summary>
        public UserAllowedResult checkUserCredentials(string username, string password)
        {
            if (!m_bLoggedIn)
            {
                return new UserAllowedResult(ErrorServiceHandlerBase.ERR_LOGIN_IS_REQUIRED, false);
            }
            if (username == null)
            {
                return new UserAllowedResult(ErrorServiceHandlerBase.ERR_INVALID_OBJECT, false);
            }
            if (password == null)
            {
                return new UserAllowedResult(ErrorServiceHandlerBase.ERR_INVALID_OBJECT, false);
            }
            if (username.Equals(String.Empty))
            {
                return new UserAllowedResult(ErrorServiceHandlerBase.ERR_INVALID_LOGIN, false);
            }
            if (password.Equals(String.Empty))
            {
                return new UserAllowedResult(ErrorServiceHandlerBase.ERR_INVALID_PASSWORD, false);
            }
            uint errCode = ErrorServiceHandlerBase.ERR_OK;
            Boolean userIsAllowed = false;

            if (username.Equals(KEY_ADMIN_USER) && password.Equals(KEY_ADMIN_PWD))
            {
                userIsAllowed = true;
            }
            return new UserAllowedResult(errCode, userIsAllowed);
        }

        /// <summary>
        /// A non-empty wrong pair still returns ERR_OK but leaves the flag unset, so the failure
        /// surfaces later as ERR_LOGIN_IS_REQUIRED. A wrong pair does not clear an existing login.
        /// </summary>
        public uint login(string login, string certificate)
        {
            if (login == null)
            {
                return ErrorServiceHandlerBase.ERR_INVALID_OBJECT;
            }
            if (certificate == null)
            {
                return ErrorServiceHandlerBase.ERR_INVALID_OBJECT;
            }
            if (login.Equals(String.Empty))
            {
                return ErrorServiceHandlerBase.ERR_INVALID_LOGIN;
            }
            if (certificate.Equals(String.Empty))
            {
                return ErrorServiceHandlerBase.ERR_INVALID_PASSWORD;
            }
            uint errCode = ErrorServiceHandlerBase.ERR_OK;

            if (login.Equals(KEY_ADMIN_USER) && certificate.Equals(KEY_ADMIN_PWD))
            {
                m_bLoggedIn = true;
            }
            return errCode;
        }

        public uint logout()
        {
            // A second logout with no login in between returns ERR_ALREADY_LOGOUT.
            if (!m_bLoggedIn)
            {
                return ErrorServiceHandlerBase.ERR_ALREADY_LOGOUT;
            }
            m_bLoggedIn = false;
            return ErrorServiceHandlerBase.ERR_OK;
        }
    }

    /// <summary>
    /// Grants everything regardless of input, including null or empty names, and keeps no login
    /// state.
    /// </summary>
    public class MockedAuthenticationYESMAN : IAuthenticationAPI
    {
        public UserAllowedResult checkUserCredentials(string username, string password)
        {
            return new UserAllowedResult(ErrorServiceHandlerBase.ERR_OK, true);
        }

        public uint login(string login, string certificate)
        {
            return ErrorServiceHandlerBase.ERR_OK;
        }

        public uint logout()
        {
            return ErrorServiceHandlerBase.ERR_OK;
        }
    }
}
