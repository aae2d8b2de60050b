/*
 * Wraps the generated gRPC stub of the authentication microservice so callers get plain booleans,
 * error codes and local model lists instead of protobuf messages. CreateGrpcClient builds the stub
 * only when the channel test succeeded. Every call reaches it through the AuthenticationClient
 * property. Each public method first rejects bad arguments, then reports ERR_CLIENT_NOT_CONNECTED
 * when there is no stub, then sends a request carrying the header from getRequest(). Several calls
 * copy the server's LastErrorMessage into m_strLastErrorMessage. Exceptions, including the
 * validation ones thrown here, go to HandleClientException and become false, null, zero or the
 * code it returns.
 */
using JalnotorCommon;
using JalnotorSoftwareCommon.Crypto;
using JalnotorSoftwareCommon.Error;
using daldeTra.Core.Authentication.Interfaces;
using JalnotorSoftwareCommon.Model.Licence;
using JalnotorSoftwareCommon.Model.Users;
using JalnotorSoftwareCommon.Tools.Microservice;
using JalnotorAuthentication;
using static JalnotorAuthentication.JalnotorAuthenticationPublicService;
using lanlaZa.Model.Credentials;
using System;
using System.Collections.Generic;

namespace daldeTra.Core.Authentication.Client
{
    /// <summary>
    /// Implements the user-management and licence-management contracts over the one channel and
    /// stub held by JalnotorGrpcClientBase, so both groups of calls share connection state.
    /// </summary>
    public class JalnotorAuthenticationClient : JalnotorGrpcClientBase, IAuthentication, ILicenceManagement
    {
        /// <summary>
        /// The base class stores the stub untyped; the "as" cast yields null when no stub has been
        /// created or the stored object is of another type, which is why every public method tests
        /// this property for null.
        /// </summary>
        private JalnotorAuthenticationPublicServiceClient AuthenticationClient
        {
            get
            {
                return base.m_GrpcClient as JalnotorAuthenticationPublicServiceClient;
            }
        }

        /// <summary>
        /// Receives the outcome of the channel test. Any value other than ERR_OK clears the stub,
        /// so later calls report ERR_CLIENT_NOT_CONNECTED instead of using a stub on that channel.
        /// </summary>
        protected override void CreateGrpcClient(uint channelTestResult)
        {
            if (channelTestResult == ErrorServiceHandlerBase.ERR_OK)
            {
                m_GrpcClient = new JalnotorAuthenticationPublicServiceClient(m_Channel);
            }
            else
            {
                m_GrpcClient = null;
            }
        }

        #region IAuthentication

        /// <summary>
        /// Returns true only when the server replies with error code 0 and AllowedUser set. An
        /// empty login or password, a missing stub, a server error or any exception all give false,
        /// so a refusal and a failure look the same to the caller; for server replies only
        /// m_strLastErrorMessage tells them apart.
        /// </summary>
        public bool checkAuthorization(string login, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(login))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                }
                if (string.IsNullOrEmpty(password))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                }
                // Argument checks come before the connection check, so an empty login is reported
                // as ERR_INVALID_LOGIN even while disconnected.
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                bool bIsAllowed = false;
                JalnotorManagerUserRequest request = new JalnotorManagerUserRequest();
                request.User = new JalnotorAuthenticationUser();
                request.User.Username = login;
                request.User.Password = password;
                // getRequest() supplies the common header that every request in this class
                // carries; each call builds a fresh one.
                request.Request = getRequest();
                JalnotorManagerUserResponse resp = AuthenticationClient.CheckAuthorization(request);
                // A non-zero error code overrides the flag, so a reply carrying an error never
                // grants access even if AllowedUser is true.
                if (0 != resp.Error.Error)
                {
                    bIsAllowed = false;
                }
                else
                {
                    bIsAllowed = resp.AllowedUser;
                }
                // Stored on both branches, so a successful check also replaces a message left by
                // an earlier failed call.
                m_strLastErrorMessage = resp.Error.LastErrorMessage;
                return bIsAllowed;
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return false;
            }
        }

        /// <summary>
        /// Sends the new user's login, password, expiry and role in one request and returns the
        /// server's error code unchanged, with ERR_OK meaning the user was created. The role string
        /// is forwarded as given, with no check on this side.
        /// </summary>
        public uint createUser(string login, string password, DateTime expirationDate, string role)
        {
            try
            {
                if (string.IsNullOrEmpty(login))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                }
                if (string.IsNullOrEmpty(password))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                }
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                JalnotorManagerUserRequest eRequest = new JalnotorManagerUserRequest();
                eRequest.User = new JalnotorAuthenticationUser();
                eRequest.User.Username = login;
                eRequest.User.Password = password;
                // The date travels as a string produced by UserTranslateTools.getStringDate;
                // getUsers turns such strings back with UserTranslateTools.getDate.
                eRequest.User.Expirationdate = UserTranslateTools.getStringDate(expirationDate);
                eRequest.User.Role = role;
                eRequest.Request = getRequest();
                JalnotorError obj = AuthenticationClient.CreateUser(eRequest);
                m_strLastErrorMessage = obj.LastErrorMessage;
                return obj.Error;
            }
            catch (Exception ex)
            {
                // Validation failures thrown above land here too, so the code returned for them is
                // whatever HandleClientException yields for the exception.
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// The login and password are sent as the requester's credentials and the reply lists
        /// users. Returns a filled list (possibly empty) on ERR_OK, null on a server error, and
        /// null again on any exception.
        /// </summary>
        public List<UserAuthenticate> getUsers(string login, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(login))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                }
                if (string.IsNullOrEmpty(password))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                }
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                // Stays null unless the server answers ERR_OK, which is how callers tell a failed
                // listing from an empty one.
                List<UserAuthenticate> vUsersReturned = null;
                JalnotorManagerUserRequest uMRRequest = new JalnotorManagerUserRequest();
                uMRRequest.User = new JalnotorAuthenticationUser();
                uMRRequest.User.Username = login;
                uMRRequest.User.Password = password;
                uMRRequest.Request = getRequest();
                JalnotorAuthenticationUserList resp = AuthenticationClient.GetUsers(uMRRequest);
                if (ErrorServiceHandlerBase.ERR_OK == resp.Error.Error)
                {
                    vUsersReturned = new List<UserAuthenticate>();

                    foreach (JalnotorAuthenticationUser curUser in resp.Users)
                    {
                        UserAuthenticate newUser = new UserAuthenticate();
                        newUser.StrLogin = curUser.Username;
                        newUser.StrUserPassword = curUser.Password;
                        // The role is matched by its text against ADMINISTRATOR; every other
                        // value, including an empty or unknown one, becomes ACCOUNTANT. For
                        // example "ADMINISTRATOR" maps to ADMINISTRATOR while "AUDITOR" maps to
                        // ACCOUNTANT.
                        newUser.ERole = curUser.Role.ToString().Equals(EnuUserType.ADMINISTRATOR.ToString()) ? EnuUserType.ADMINISTRATOR : EnuUserType.ACCOUNTANT;
                        newUser.ExpirationDate = UserTranslateTools.getDate(curUser.Expirationdate);
                        vUsersReturned.Add(newUser);
                    }
                }
                else
                {
                    // Only the failure branch records the server message, so after a successful
                    // listing m_strLastErrorMessage still holds whatever an earlier call left
                    // there.
                    m_strLastErrorMessage = resp.Error.LastErrorMessage;
                }
                return vUsersReturned;
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }
        }

        /// <summary>
        /// Same request shape as createUser, sent to UpdateUser; the user is named by login and the
        /// password, expiry and role are all sent with it.
        /// </summary>
        public uint updateUser(string login, string password, DateTime expirationDate, string role)
        {
            try
            {
                if (string.IsNullOrEmpty(login))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                }
                if (string.IsNullOrEmpty(password))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                }
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                JalnotorManagerUserRequest eRequest = new JalnotorManagerUserRequest();
                eRequest.User = new JalnotorAuthenticationUser();
                eRequest.User.Username = login;
                eRequest.User.Password = password;
                eRequest.User.Expirationdate = UserTranslateTools.getStringDate(expirationDate);
                eRequest.User.Role = role;
                eRequest.Request = getRequest();
                JalnotorError obj = AuthenticationClient.UpdateUser(eRequest);
                m_strLastErrorMessage = obj.LastErrorMessage;
                return obj.Error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// Only login and password are set; expiry and role stay unset in the request.
        /// </summary>
        public uint deleteUser(string login, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(login))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                }
                if (string.IsNullOrEmpty(password))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                }
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                JalnotorManagerUserRequest eRequest = new JalnotorManagerUserRequest();
                eRequest.User = new JalnotorAuthenticationUser();
                eRequest.User.Username = login;
                eRequest.User.Password = password;
                eRequest.Request = getRequest();
                JalnotorError obj = AuthenticationClient.DeleteUser(eRequest);
                m_strLastErrorMessage = obj.LastErrorMessage;
                return obj.Error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        #endregion

        #region ILicenceManagement

        /// <summary>
        /// Sends a licence as two parallel string lists, data and signatures. Together the two
        /// count checks below accept only lists that are non-empty and of equal length. A null
        /// licence is rejected explicitly; a null datas or signs list throws on Count and is
        /// handled by the catch like any other exception.
        /// </summary>
        public uint LoadJalnotorLicence(JALNOTORLicence licence)
        {
            try
            {
                if (null == licence)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                }
                // Rejects only when both lists are empty; a mismatch such as 3 data and 0
                // signatures is left to the next check. Traced: 2 and 2 passes both checks, 0 and
                // 0 fails here, 3 and 2 fails the equality check.
                if (0 >= licence.datas.Count && 0 >= licence.signs.Count)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                }
                if (licence.datas.Count != licence.signs.Count)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                }
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                JalnotorLicenceRequest request = new JalnotorLicenceRequest();
                request.Request = getRequest();
                // Both lists are copied in their original order, so entry i of Datas stays paired
                // with entry i of Signs on the server side.
                foreach (string curData in licence.datas)
                {
                    request.Datas.Add(curData);
                }
                foreach (string curSign in licence.signs)
                {
                    request.Signs.Add(curSign);
                }
                JalnotorError obj = AuthenticationClient.LoadLicence(request);
                m_strLastErrorMessage = obj.LastErrorMessage;
                return obj.Error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// The checks are the same as LoadJalnotorLicence; only the RPC that is called differs.
        /// </summary>
        public uint RevokeJalnotorLicence(JALNOTORLicence licence)
        {
            try
            {
                if (null == licence)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                }
                if (0 >= licence.datas.Count && 0 >= licence.signs.Count)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                }
                if (licence.datas.Count != licence.signs.Count)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                }
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                JalnotorLicenceRequest request = new JalnotorLicenceRequest();
                request.Request = getRequest();
                foreach (string curData in licence.datas)
                {
                    request.Datas.Add(curData);
                }
                foreach (string curSign in licence.signs)
                {
                    request.Signs.Add(curSign);
                }
                JalnotorError obj = AuthenticationClient.RevokeLicence(request);
                m_strLastErrorMessage = obj.LastErrorMessage;
                return obj.Error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// Asks whether login may use the feature; true only when the server answers ERR_OK and
        /// IsAllowed is set, otherwise false, including after an exception.
        /// </summary>
        public bool CheckFeatureAvailable(string login, EnuFeature feature)
        {
            try
            {
                if (string.IsNullOrEmpty(login))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                }
                // Only the enum value 0 is rejected. Any other value passes, and since the request
                // carries feature.ToString(), a defined member goes as its name while a value with
                // no named member goes as its number in text.
                if (0 == feature)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_FEATURE);
                }
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                JalnotorUserRightsRequest eUserFeatureRequest = new JalnotorUserRightsRequest();
                eUserFeatureRequest.Request = getRequest();
                eUserFeatureRequest.Feature = feature.ToString();
                eUserFeatureRequest.User = login;
                JalnotorUserRightsResponse resp = AuthenticationClient.CheckUserRights(eUserFeatureRequest);
                return (ErrorServiceHandlerBase.ERR_OK == resp.Error.Error && resp.IsAllowed) ? true : false;
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return false;
            }
        }

        /// <summary>
        /// Asks the server to register an instance of the feature for login. A server error code is
        /// returned unchanged.
        /// </summary>
        public uint EnrollInstance(string login, EnuFeature feature)
        {
            try
            {
                if (string.IsNullOrEmpty(login))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                }
                if (0 == feature)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_FEATURE);
                }
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                JalnotorUserRightsRequest eUserFeatureRequest = new JalnotorUserRightsRequest();
                eUserFeatureRequest.Request = getRequest();
                eUserFeatureRequest.Feature = feature.ToString();
                eUserFeatureRequest.User = login;
                JalnotorUserRightsResponse resp = AuthenticationClient.EnrollInstance(eUserFeatureRequest);
                if (ErrorServiceHandlerBase.ERR_OK != resp.Error.Error)
                {
                    return resp.Error.Error;
                }
                // Success needs IsAllowed together with at least one entry in Rights; anything
                // short of that is reported as ERR_LICENCE_MAX_INSTANCE_REACHED. For example
                // IsAllowed true with an empty Rights list yields that code, not ERR_OK.
                return (resp.IsAllowed && null != resp.Rights && 0 < resp.Rights.Count) ? ErrorServiceHandlerBase.ERR_OK : ErrorServiceHandlerClient.ERR_LICENCE_MAX_INSTANCE_REACHED;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// Sends the same request shape as EnrollInstance to ReleasedEnrolledInstance; a server
        /// error code is returned unchanged.
        /// </summary>
        public uint ReleaseInstance(string login, EnuFeature feature)
        {
            try
            {
                if (string.IsNullOrEmpty(login))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                }
                if (0 == feature)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_FEATURE);
                }
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                JalnotorUserRightsRequest eUserFeatureRequest = new JalnotorUserRightsRequest();
                eUserFeatureRequest.Request = getRequest();
                eUserFeatureRequest.Feature = feature.ToString();
                eUserFeatureRequest.User = login;
                JalnotorUserRightsResponse resp = AuthenticationClient.ReleasedEnrolledInstance(eUserFeatureRequest);
                if (ErrorServiceHandlerBase.ERR_OK != resp.Error.Error)
                {
                    return resp.Error.Error;
                }
                return (resp.IsAllowed && null != resp.Rights && 0 < resp.Rights.Count) ? ErrorServiceHandlerBase.ERR_OK : ErrorServiceHandlerClient.ERR_LICENCE_MAX_INSTANCE_REACHED;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// Lists enrolled and maximum instance counts per feature for login; the request names no
        /// feature. Returns an empty list when the server reports an error and null only when an
        /// exception occurs, validation failures included.
        /// </summary>
        public List<UserLicenceRights> GetCurrentUserState(string login)
        {
            try
            {
                if (string.IsNullOrEmpty(login))
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                }
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                List<UserLicenceRights> vUsers = new List<UserLicenceRights>();
                JalnotorUserRightsRequest eUserFeatureRequest = new JalnotorUserRightsRequest();
                eUserFeatureRequest.Request = getRequest();
                eUserFeatureRequest.User = login;
                JalnotorUserRightsResponse resp = AuthenticationClient.GetEnrolledInstance(eUserFeatureRequest);
                if (ErrorServiceHandlerBase.ERR_OK == resp.Error.Error)
                {
                    foreach (JalnotorUserRight curRights in resp.Rights)
                    {
                        // Feature names come back as text and are mapped by
                        // TranslateEnuFeature.toEnum. ExpirationDate arrives as a 64-bit value
                        // decoded with DateTime.FromBinary, which expects the encoding made by
                        // DateTime.ToBinary, kind bits included.
                        UserLicenceRights userRights = new UserLicenceRights()
                        {
                            EnrolledInstances = curRights.EnrolledInstances,
                            MaximumInstances = curRights.MaximumInstances,
                            Feature = TranslateEnuFeature.toEnum(curRights.Feature),
                            ExpirationDate = DateTime.FromBinary(curRights.ExpirationDate),
                        };
                        vUsers.Add(userRights);
                    }
                }
                // Created before the call, so a server error still yields this empty list rather
                // than null.
                return vUsers;
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }
        }

        #endregion ILicenceManagement

        /// <summary>
        /// Returns the server's licence count, or 0 when there is no stub or the call throws, so a
        /// result of 0 can also mean failure.
        /// </summary>
        public uint getNumberLicence()
        {
            // The catch leaves this untouched, so its starting value of 0 is what every failure
            // path returns.
            uint uiLicenceNumber = 0;
            try
            {
                if (null == AuthenticationClient)
                {
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                }
                JalnotorInputBaseRequest request = getRequest();
                uiLicenceNumber = AuthenticationClient.getNumberLicence(request).NumberLicence;
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
            }
            return uiLicenceNumber;
        }
    }
}
