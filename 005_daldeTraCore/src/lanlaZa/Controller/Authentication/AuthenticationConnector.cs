/*
 * Exposes the authentication microservice to the rest of the application by delegating to one
 * JalnotorAuthenticationClient that the connector owns for its whole life. Credential checks,
 * login and logout are forwarded, with their failures logged or turned into error codes, while
 * connect, reconnect and disconnect pass straight through. A separate CfgAuthentication keeps the
 * settings: connect writes host and port into it and updateConfiguration replaces it.
 */
using JalnotorSoftwareCommon.Error;
using daldeTra.Core.Authentication.Implement;
using daldeTra.Core.Authentication.Interfaces;
using JalnotorSoftwareCommon.Log;
using JalnotorSoftwareCommon.Model.Licence;
using JalnotorSoftwareCommon.Model.Users;
using lanlaZa.Configuration;
using lanlaZa.Controller.Authentication;
using lanlaZa.Error;
using lanlaZa.Interfaces.Authentication;
using lanlaZa.Interfaces.Service;
using lanlaZa.Model.Credentials;
using System;

namespace lanlaZa.Controller.Authentication
{
    public partial class AuthenticationConnector : IAuthenticationAPI, IMicroserviceManagement, ILicenceManagement
    {

        /// <summary>
        /// Created with the connector and never replaced, so connect, reconnect, disconnect and the
        /// credential calls all act on the same client and channel.
        /// </summary>
        private JalnotorAuthenticationClient m_client = new JalnotorAuthenticationClient();
        private CfgAuthentication m_authServiceconfiguration = new CfgAuthentication();

        /// <summary>
        /// Ask to the microservice to check given credentials
        /// </summary>
        /// <param name="username">The user's login</param>
        /// <param name="password">The user's password</param>
        /// <returns>The result of the user login. User allowed or not</returns>
        public UserAllowedResult checkUserCredentials(string username, string password)
        {
            // Changes only if checkAuthorization throws; a refusal or a server error still yields
            // ERR_OK with isAllowed false.
            uint uiErrorCode = ErrorServiceHandlerBase.ERR_OK;
            bool isAllowed = false;
            try
            {
                isAllowed = m_client.checkAuthorization(username, password);
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                uiErrorCode = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
            }
            return new UserAllowedResult(uiErrorCode, isAllowed);
        }

        /// <summary>
        /// An empty login and an empty certificate both give ERR_INVALID_LOGIN, so the caller
        /// cannot tell which was missing. Non-OK codes from the client are logged with their
        /// message text before being returned.
        /// </summary>
        public uint login(string login, string certificate)
        {
            try
            {
                if (string.IsNullOrEmpty(login))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerBase.ERR_INVALID_LOGIN);
                }
                if (string.IsNullOrEmpty(certificate))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerBase.ERR_INVALID_LOGIN);
                }
                uint uiErrorCode = m_client.Login(login, certificate);

                if (ErrorServiceHandlerBase.ERR_OK != uiErrorCode)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("[Authentication]\tCannot login to microservice, error code : {0} ({1})", uiErrorCode, ErrorServiceHandlerBase.getErrorMessage(uiErrorCode)), EnuLogLevel.ERROR));
                }
                return uiErrorCode;
            }
            catch (Exception ex)
            {
                return ErrorHandler.HandleException(ex);
            }
        }

        public uint logout()
        {
            try
            {
                if (null == m_client)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerBase.ERR_CLIENT_NOT_CONNECTED);
                }
                uint uiErrorCode = m_client.Logout();
                if (ErrorServiceHandlerBase.ERR_OK != uiErrorCode)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("[Authentication]\tCannot log out from the microservice, error code : {0} ({1})", uiErrorCode, ErrorServiceHandlerBase.getErrorMessage(uiErrorCode)), EnuLogLevel.ERROR));
                }
                return uiErrorCode;
            }
            catch (Exception ex)
            {
                return ErrorHandler.HandleException(ex);
            }

        }

        /// <summary>
        /// Host and port are saved to the configuration before the attempt, so they are kept even
        /// when connect fails.
        /// </summary>
        public uint connect(string hostname, int port)
        {
            m_authServiceconfiguration.host = hostname;
            m_authServiceconfiguration.port = port;
            return m_client.connect(hostname, port);
        }

        public uint reconnect()
        {
            return m_client.reconnect();
        }

        public uint disconnect()
        {
            return m_client.disconnect();
        }

        public void updateConfiguration(object config)
        {
            // Any argument that is not a CfgAuthentication, null included, is ignored without
            // error.
            CfgAuthentication cfg = config as CfgAuthentication;
            if (null != cfg)
            {
                updateConfiguration(cfg);
            }
        }

        public void updateConfiguration(CfgAuthentication cfg)
        {
            // Only the stored settings are replaced, with a new object built from cfg; the live
            // client and its connection are not touched.
            m_authServiceconfiguration = new CfgAuthentication(cfg);
        }

        public bool isMicroserviceOnline()
        {
            return m_client.isMicroserviceOnline();
        }
    }
}
