/*
 * AuthenticationController is a process-wide singleton that forwards authentication and
 * microservice-management calls to a connector injected through setConnector. It also keeps a
 * local store of connected users keyed by session id. Until setConnector receives a non-null
 * connector, the forwarding methods return ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED or false, or
 * do nothing. connectUser validates a user through isUserAllowed, which logs in to the connector
 * with the service login and certificate and then asks the connector about the user; on success
 * the user is added to the credential manager, which hands back a session id. Later session checks
 * and disconnectUser consult only that local manager, never the connector.
 */
using System;

using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;

using lanlaZa.Model.Credentials;
using lanlaZa.Tools.Mock.Authentication;
using lanlaZa.Interfaces.Service;

namespace lanlaZa.Controller.Authentication
{
    public class AuthenticationController : Interfaces.Authentication.IAuthenticationAPI, IMicroserviceManagement
    {
        /// <summary>
        /// Kind of backend behind the controller; setConnector records external_implementation
        /// whenever it accepts a connector.
        /// </summary>
        enum eAuthenticationInterface
        {
            yes_man,
            mocked,
            external_implementation,
        }

        private const string MOCKED_LOGIN = "admin";
        /// <summary>
        /// Service identity that getLogin and getCertificate supply to login inside isUserAllowed,
        /// before any user check is made.
        /// </summary>
        private const string REAL_LOGIN = "<SERVICE_LOGIN>";
        private const string MOCKED_CERTIFICATE = "<ADMIN_PASSWORD>";
        private const string REAL_CERTIFICATE = "<SERVICE_CERTIFICATE>";
        /// <summary>
        /// Mutex
        /// </summary>
        private static readonly object singletonLock = new Object();
        /// <summary>
        /// Mutex
        /// </summary>
        private static readonly object credentialLock = new Object();

        private static AuthenticationController instance = null;
        /// <summary>
        /// Target of every forwarded call; null until setConnector gets a non-null argument, and a
        /// later non-null call replaces it.
        /// </summary>
        private Interfaces.Authentication.IAuthenticationAPI authentication = null;
        private eAuthenticationInterface eAuthType;



        /// <summary>
        /// Store of connected users, filled by connectUser and emptied by disconnectUser; the
        /// session checks read only this store.
        /// </summary>
        private UserCredentialManager m_fastCredentialManager = new UserCredentialManager();

        public UserCredentialManager FastCredentialManager
        {
            get { return m_fastCredentialManager; }
        }

        /// <summary>
        /// Private so that getInstance is the only way to obtain the controller.
        /// </summary>
        private AuthenticationController()
        {
            initializeInternal();
        }

        private void initializeInternal()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="connector"></param>
        public void setConnector(Interfaces.Authentication.IAuthenticationAPI connector)
        {
            // A null connector is ignored, leaving any earlier connector and type in place.
            if (connector != null)
            {
                authentication = (Interfaces.Authentication.IAuthenticationAPI)connector;
                eAuthType = eAuthenticationInterface.external_implementation;
            }
        }


        private String getLogin()
        {
            return REAL_LOGIN;
        }
        private String getCertificate()
        {
            return REAL_CERTIFICATE;
        }

        /// <summary>
        /// Lazily creates the controller under singletonLock; every call after the first returns
        /// that same object.
        /// </summary>
        public static AuthenticationController getInstance()
        {
            lock (singletonLock)
            {
                if (instance == null)
                {
                    instance = new AuthenticationController();
                }
                return instance;
            }
        }

        public bool isMicroserviceOnline()
        {
            // A connector that does not also implement IMicroserviceManagement counts as offline,
            // and the management methods below then return
            // ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED or do nothing.
            if ((authentication != null) && (authentication is IMicroserviceManagement))
            {
                return ((IMicroserviceManagement)authentication).isMicroserviceOnline();
            }
            return false;
        }


        public uint connect(string hostname, int port)
        {
            if((authentication != null) && (authentication is IMicroserviceManagement)) {
                return ((IMicroserviceManagement)authentication).connect(hostname, port);
            }
            return ErrorServiceHandlerBase.ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED;
        }

        public uint reconnect()
        {
            if ((authentication != null) && (authentication is IMicroserviceManagement))
            {
                return (((IMicroserviceManagement)authentication).reconnect());
            }
            return ErrorServiceHandlerBase.ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED;
        }

        public void updateConfiguration(object config)
        {
            if ((authentication != null) && (authentication is IMicroserviceManagement))
            {
                ((IMicroserviceManagement)authentication).updateConfiguration(config);
            }
        }

        public uint disconnect()
        {
            if ((authentication != null) && (authentication is IMicroserviceManagement))
            {
                return ((IMicroserviceManagement)authentication).disconnect();
            }
            return ErrorServiceHandlerBase.ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED;
        }

        /// <summary>
        /// Finds the session, then confirms that an entry with its stored client id, session id,
        /// username and password exists. An unknown session gives ERR_INVALID_SESSION_ID; a found
        /// session whose combination is not confirmed gives ERR_INVALID_CLIENT_ID.
        /// </summary>
        public uint isSessionAllowed(string sessionId)
        {
            UserCredentials userCredentials = getInstance().FastCredentialManager.getFromSessionId(sessionId);
            if (userCredentials != null)
            {
                Boolean userExist = getInstance().FastCredentialManager.exist(userCredentials.clientId, userCredentials.sessionId, userCredentials.username, userCredentials.password);
                if (userExist)
                {
                    return ErrorServiceHandlerBase.ERR_OK;
                }

                return ErrorServiceHandlerBase.ERR_INVALID_CLIENT_ID;
            }
            return ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID;
        }

        /// <summary>
        /// Same check, but it uses the caller's clientId instead of the stored one. A valid session
        /// paired with a client id that the manager does not hold for it therefore yields
        /// ERR_INVALID_CLIENT_ID.
        /// </summary>
        public uint isSessionAllowed(string sessionId, string clientId)
        {
            UserCredentials userCredentials = FastCredentialManager.getFromSessionId(sessionId);
            if (userCredentials != null)
            {
                Boolean userExist = FastCredentialManager.exist(clientId, sessionId, userCredentials.username, userCredentials.password);
                if (userExist)
                {
                    return ErrorServiceHandlerBase.ERR_OK;
                }

                return ErrorServiceHandlerBase.ERR_INVALID_CLIENT_ID;
            }
            return ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID;
        }

        /// <summary>
        /// Returns true only when the service login returns ERR_OK, the credential check returns
        /// ERR_OK, and the connector reports the user allowed. Any other outcome, including a
        /// missing connector, yields false.
        /// </summary>
        public bool isUserAllowed(string username, string password)
        {
            Boolean bUserExist = false;

            // Login must come first: the mocked connector, for one, answers checkUserCredentials
            // with ERR_LOGIN_IS_REQUIRED until a login has succeeded.
            uint errCode = login(getLogin(), getCertificate());
            if (ErrorServiceHandlerBase.ERR_OK == errCode)
            {
                UserAllowedResult result = checkUserCredentials(username, password);
                if (ErrorServiceHandlerBase.ERR_OK == result.ErrorCode)
                {
                    bUserExist = result.UserIsAllowed;
                    logout();
                }
            }
            return bUserExist;
        }

        /// <summary>
        /// Examples: accepted credentials and a non-empty id from addNewUser give (ERR_OK,
        /// sessionId). Rejected credentials, or no connector at all, give (ERR_INVALID_CREDENTIAL,
        /// null). Any exception is logged and returned as ERR_UNHANDLED_EXCEPTION with a null
        /// session.
        /// </summary>
        public AuthenticationResult connectUser(string username, string password, string clientID)
        {
            uint errorCode = ErrorServiceHandlerBase.ERR_OK;
            string sessionID = null;
            try
            {
                if (isUserAllowed(username, password))
                {
                    lock (credentialLock)
                    {
                        // set its context:
                        sessionID = FastCredentialManager.addNewUser(clientID, username, password);
                        // A null or empty id means the user was not added; the error code changes,
                        // but that id value is still what gets returned.
                        if (string.IsNullOrEmpty(sessionID))
                        {
                            errorCode = ErrorServiceHandlerBase.ERR_CANNOT_ADD_USER;
                        }
                    }
                }
                else
                {
                    errorCode = ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL;
                }
                return new AuthenticationResult(errorCode, sessionID);
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                return new AuthenticationResult(ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION, null);
            }
        }

        /// <summary>
        /// Removes the stored entry for a known session under credentialLock. An unknown session
        /// gives ERR_INVALID_SESSION_ID; exceptions are logged and give ERR_UNHANDLED_EXCEPTION.
        /// </summary>
        public uint disconnectUser(String sessionId)
        {
            uint errorCode = ErrorServiceHandlerBase.ERR_OK;
            try
            {
                UserCredentials userCredentials = getInstance().FastCredentialManager.getFromSessionId(sessionId);
                if (userCredentials != null)
                {
                    lock (credentialLock)
                    {
                        // set its context:
                        getInstance().FastCredentialManager.removeUser(userCredentials);
                    }
                }
                else
                {
                    errorCode = ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID;
                }
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                errorCode = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
            }

            return errorCode;
        }

        /// <summary>
        /// login, logout and checkUserCredentials pass straight to the connector, and isUserAllowed
        /// calls them on this same object.
        /// </summary>
        public uint login(string login, string certificate)
        {
            if (authentication == null)
            {
                return ErrorServiceHandlerBase.ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED;
            }
            return authentication.login(login, certificate);
        }

        public uint logout()
        {
            if (authentication == null)
            {
                return ErrorServiceHandlerBase.ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED;
            }
            return authentication.logout();
        }

        public UserAllowedResult checkUserCredentials(string username, string password)
        {
            if (authentication == null)
            {
                // Without a connector the user is reported as not allowed, alongside the error
                // code.
                return new UserAllowedResult(ErrorServiceHandlerBase.ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED, false);
            }
            return authentication.checkUserCredentials(username, password);
        }
    }
}
