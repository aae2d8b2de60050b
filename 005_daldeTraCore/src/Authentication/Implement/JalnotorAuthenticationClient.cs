/*
 * Wraps a gRPC authentication service in a client that returns error codes, flags or lists instead
 * of throwing. Each public method checks its arguments, builds a request stamped with
 * GetBaseRequest(), makes one blocking call and maps the reply to a uint code, bool or list. The
 * typed client is built in CreateGrpcClient only when the channel test passed. Until then every
 * method stops early with ERR_CLIENT_NOT_CONNECTED. Login stores the returned session id in
 * m_strInternalSessionId, and most methods record service messages in the shared
 * m_strLastErrorMessage. Validation throws inside each try, so bad arguments reach the same catch
 * and HandleClientException path as transport failures.
 */
using System;
using System.Collections.Generic;
using JalnotorAuthentication;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Model.Users;
using lanlaZa.Controller.Authentication;
using daldeTra.Core.Authentication.Base;
using JalnotorCommon;
using Grpc.Core;
using lanlaZa.Configuration;
using JalnotorSoftwareCommon.Model.Licence;
using JalnotorSoftwareCommon.Tools;
using lanlaZa.Model.Credentials;

namespace daldeTra.Core.Authentication.Implement {
    public class JalnotorAuthenticationClient : JalnotorAuthenticationClientBase {
        /// <summary>
        /// The as-cast yields null when m_GrpcClient is null or holds another client type. That is
        /// why most methods test this property rather than m_GrpcClient before calling the service.
        /// </summary>
        private JalnotorAuthenticationPublicService.JalnotorAuthenticationPublicServiceClient AuthenticationClient => m_GrpcClient as JalnotorAuthenticationPublicService.JalnotorAuthenticationPublicServiceClient;

        /// <summary>
        /// Only the service configuration is set here. m_GrpcClient is assigned only in
        /// CreateGrpcClient, so calls made before that runs with a passing channel test end in
        /// ERR_CLIENT_NOT_CONNECTED.
        /// </summary>
        public JalnotorAuthenticationClient() {
            m_ServiceConfig = new CfgAuthentication();
        }

        /// <summary>
        /// Any result other than ERR_OK sets the client to null. A failed re-test therefore drops a
        /// client built earlier, and later calls report ERR_CLIENT_NOT_CONNECTED.
        /// </summary>
        protected override void CreateGrpcClient(uint channelTestResult) {
            if (channelTestResult == ErrorServiceHandlerBase.ERR_OK)
                m_GrpcClient = new JalnotorAuthenticationPublicService.JalnotorAuthenticationPublicServiceClient(m_Channel);
            else m_GrpcClient = null;
        }

        /// <summary>
        /// Checks run in a fixed order: login, then certificate, then connection. An empty login
        /// with no connection therefore reports ERR_INVALID_LOGIN. An empty certificate is reported
        /// with the password error code ERR_INVALID_PASSWORD.
        /// </summary>
        public override uint Login(string login, string certificate) {
            try {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (string.IsNullOrEmpty(certificate)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                if (m_GrpcClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                var theRequest = new JalnotorAuthenticationRequest {
                    Login = login,
                    Certificate = certificate,
                    BaseRequest = GetBaseRequest()
                };

                var theResponse = AuthenticationClient.Login(theRequest);
                // On success only the session id changes and m_strLastErrorMessage keeps its
                // earlier text. On failure the message comes from a lookup of the numeric code,
                // whereas the user and licence methods copy the service's own LastErrorMessage
                // text.
                if (theResponse.Error.Error == ErrorServiceHandlerBase.ERR_OK) m_strInternalSessionId = theResponse.SessionId;
                else
                    m_strLastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(theResponse.Error.Error);
                // The service's code is returned as is. ERR_OK means the session id was stored.
                return theResponse.Error.Error;
            }
            catch (Exception theEx) {
                // The value HandleClientException returns becomes the result, so validation codes
                // and transport failures both reach the caller as plain uint codes.
                return HandleClientException(theEx);
            }
        }

        /// <summary>
        /// Sends only the base request. m_strInternalSessionId is not cleared here, whatever code
        /// comes back.
        /// </summary>
        public override uint Logout() {
            try {
                if (m_GrpcClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                var theResponse = AuthenticationClient.Logout(GetBaseRequest());
                // In this reply Error is a plain uint, while Login and the user queries read a
                // nested Error.Error. The response types differ, so the two shapes can't be
                // swapped when editing.
                if (theResponse.Error != ErrorServiceHandlerBase.ERR_OK)
                    m_strLastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(theResponse.Error);
                return theResponse.Error;
            }
            catch (Exception theEx) {
                return HandleClientException(theEx);
            }
        }

        /// <summary>
        /// Calls the same CheckAuthorization RPC as checkAuthorization below. This method hands
        /// back the raw code and flag, while checkAuthorization collapses them to one bool.
        /// </summary>
        public override UserAllowedResult CheckUserCredentials(string username, string password) {
            try {
                if (string.IsNullOrEmpty(username)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (string.IsNullOrEmpty(password)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                if (m_GrpcClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                var theRequest = new JalnotorManagerUserRequest {
                    BaseRequest = GetBaseRequest(),
                    User = new JalnotorAuthenticationUser() {
                        Username = username,
                        Password = password
                    }
                };

                var theResponse = AuthenticationClient.CheckAuthorization(theRequest);

                // The service's own error code and allowed flag are passed through unchanged, even
                // when the code is not ERR_OK.
                return new UserAllowedResult(theResponse.Error.Error, theResponse.AllowedUser);
            }
            catch (JalnotorSoftwareCommonException theEx) {
                // Validation failures keep their own code; for example an empty password gives
                // (ERR_INVALID_PASSWORD, false). The code HandleClientException returns is ignored
                // in this method.
                HandleClientException(theEx);
                return new UserAllowedResult(theEx.ErrorCode, false);
            }
            catch (Exception theEx) {
                HandleClientException(theEx);
                // Any other exception, such as a failed RPC, yields the fixed code 2 with allowed
                // set to false, not the exception's details.
                return new UserAllowedResult(2, false);
            }
        }
        /// <summary>
        /// Returns true only when the service answers ERR_OK and AllowedUser is set. Any service
        /// error, validation failure or exception gives false, so callers can't tell a refusal from
        /// a failure without m_strLastErrorMessage.
        /// </summary>
        public override bool checkAuthorization(string login, string password) {
            try {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (string.IsNullOrEmpty(password)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                bool theResult = false;

      
                JalnotorManagerUserRequest request = new JalnotorManagerUserRequest();          
                request.User = new JalnotorAuthenticationUser();
                request.User.Username = login;
                request.User.Password = password;
                request.BaseRequest = GetBaseRequest();

                var theResponse = AuthenticationClient.CheckAuthorization(request);
                
                // AllowedUser is ignored unless the code is ERR_OK, so a reply carrying an error
                // code and AllowedUser true still gives false.
                if (theResponse.Error.Error != ErrorServiceHandlerBase.ERR_OK)
                    theResult = false;
                else theResult = theResponse.AllowedUser;

                // Copied on every reply, success included, so a successful check overwrites any
                // earlier message with whatever text the service sent.
                m_strLastErrorMessage = theResponse.Error.LastErrorMessage;
                return theResult;
            }
            catch (Exception theEx) {
                HandleClientException(theEx);
                return false;
            }
        }

        /// <summary>
        /// The expiration date is sent as a string built by UserTranslateTools.getStringDate. The
        /// role is passed through as given; only login and password are checked for emptiness.
        /// </summary>
        public override uint createUser(string login, string password, DateTime expirationDate, string role) {
            try {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (string.IsNullOrEmpty(password)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                JalnotorManagerUserRequest request = new JalnotorManagerUserRequest();
                request.User = new JalnotorAuthenticationUser();
                request.User.Username = login;
                request.User.Password = password;
                request.User.Expirationdate = UserTranslateTools.getStringDate(expirationDate);
                request.User.Role = role;
                request.BaseRequest = GetBaseRequest();

                var theResponse = AuthenticationClient.CreateUser(request);
                // The service's message is stored whether or not the call succeeded, and its code
                // is returned unchanged.
                m_strLastErrorMessage = theResponse.LastErrorMessage;
                return theResponse.Error;
            }
            catch (Exception theEx) {
                return HandleClientException(theEx);
            }
        }
        /// <summary>
        /// Each returned service user is mapped to a UserAuthenticate carrying login, password,
        /// role and expiration date.
        /// </summary>
        public override List<UserAuthenticate> getUsers(string login, string password) {
            try {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (string.IsNullOrEmpty(password)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                // Stays null unless the service answers ERR_OK. Callers get null on a service
                // error and on an exception, and a possibly empty list on success.
                List<UserAuthenticate> users = null;
                JalnotorManagerUserRequest request = new JalnotorManagerUserRequest();
                request.User = new JalnotorAuthenticationUser();
                request.User.Username = login;
                request.User.Password = password;
                request.BaseRequest = GetBaseRequest();
                // The request carries the given login and password in its User field, the same
                // shape used by checkAuthorization.
                JalnotorAuthenticationUserList yyy = AuthenticationClient.GetUsers(request);
                if (yyy.Error.Error == ErrorServiceHandlerBase.ERR_OK) {
                    users = new List<UserAuthenticate>();
                    foreach (JalnotorAuthenticationUser x in yyy.Users) {
                        UserAuthenticate user = new UserAuthenticate();
                        user.StrLogin = x.Username;
                        user.StrUserPassword = x.Password;
                       
                        // Compares string forms, so only a role equal to the enum name "sAdmin"
                        // maps to sAdmin. Any other value, such as "admin" or an empty string,
                        // becomes sUser.
                        user.ERole = x.Role.ToString().Equals(EnuUserType.sAdmin.ToString()) ? EnuUserType.sAdmin : EnuUserType.sUser;
                        // The service sends dates as strings, which UserTranslateTools.getDate
                        // parses back into DateTime.
                        user.ExpirationDate = UserTranslateTools.getDate(x.Expirationdate);
                        users.Add(user);
                    }
                } else {
                    // The message is recorded only on failure here, and users is still null when
                    // it is returned.
                    m_strLastErrorMessage = yyy.Error.LastErrorMessage;
                }

                return users;
            }
            catch (Exception theEx) {
                HandleClientException(theEx);
                return null;
            }
        }

        /// <summary>
        /// Builds exactly the same request as createUser, with date and role filled; only the RPC
        /// called differs.
        /// </summary>
        public override uint updateUser(string login, string password, DateTime expirationDate, string role) {
            try {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (string.IsNullOrEmpty(password)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                JalnotorManagerUserRequest request = new JalnotorManagerUserRequest();
                request.User = new JalnotorAuthenticationUser();
                request.User.Username = login;
                request.User.Password = password;
                request.User.Expirationdate = UserTranslateTools.getStringDate(expirationDate);
                request.User.Role = role;
                request.BaseRequest = GetBaseRequest();

                var theResponse = AuthenticationClient.UpdateUser(request);
                m_strLastErrorMessage = theResponse.LastErrorMessage;
                return theResponse.Error;
            }
            catch (Exception theEx) {
                return HandleClientException(theEx);
            }
        }
        /// <summary>
        /// Only login and password go into the request; no date or role is sent for a delete.
        /// </summary>
        public override uint deleteUser(string login, string password) {
            try {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (string.IsNullOrEmpty(password)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                JalnotorManagerUserRequest request = new JalnotorManagerUserRequest();
                request.User = new JalnotorAuthenticationUser();
                request.User.Username = login;
                request.User.Password = password;
                request.BaseRequest = GetBaseRequest();

                var theResponse = AuthenticationClient.DeleteUser(request);
                m_strLastErrorMessage = theResponse.LastErrorMessage;
                return theResponse.Error;
            }
            catch (Exception theEx) {
                return HandleClientException(theEx);
            }
        }

        /// <summary>
        /// Datas and signs must both be non-empty and of equal length. For example, 2 and 2 pass, 0
        /// and 0 fail the first check, and 3 and 2 fail the second.
        /// </summary>
        public override uint LoadJalnotorLicence(JALNOTORLicence licence) {
            try {
                if (licence == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                // With &&, this rejects only the case where both lists are empty. One empty and
                // one not (such as 0 and 1) is caught by the count comparison next. A null list
                // throws inside the try and is handled like any other exception.
                if (licence.datas.Count <= 0 && licence.signs.Count <= 0) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                if (licence.datas.Count != licence.signs.Count) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                JalnotorLicenceRequest request = new JalnotorLicenceRequest();
                request.BaseRequest = GetBaseRequest();
                // The lists are copied in order, so each position in Datas lines up with the same
                // position in Signs as it did in the licence.
                foreach (string d in licence.datas) request.Datas.Add(d);
                foreach (string s in licence.signs) request.Signs.Add(s);

                var theResponse = AuthenticationClient.LoadLicence(request);
                m_strLastErrorMessage = theResponse.LastErrorMessage;
                return theResponse.Error;
            }
            catch (Exception theEx) {
                return HandleClientException(theEx);
            }
        }
        public override uint RevokeJalnotorLicence(JALNOTORLicence licence) {
            try {
                if (licence == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                // Uses the same pairing rules as LoadJalnotorLicence: the same non-zero count in
                // datas and signs.
                if (licence.datas.Count <= 0 && licence.signs.Count <= 0) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                if (licence.datas.Count != licence.signs.Count) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LICENCE);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                // The request is built exactly as in LoadJalnotorLicence; only RevokeLicence is
                // called instead.
                JalnotorLicenceRequest request = new JalnotorLicenceRequest();
                request.BaseRequest = GetBaseRequest();
                foreach (string d in licence.datas) request.Datas.Add(d);
                foreach (string s in licence.signs) request.Signs.Add(s);

                var theResponse = AuthenticationClient.RevokeLicence(request);
                m_strLastErrorMessage = theResponse.LastErrorMessage;
                return theResponse.Error;
            }
            catch (Exception theEx) {
                return HandleClientException(theEx);
            }
        }

        /// <summary>
        /// The feature is sent as its enum name from ToString(), and EnuFeature.None is rejected
        /// before any call.
        /// </summary>
        public override bool CheckFeatureAvailable(string login, EnuFeature feature) {
            try {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (feature.Equals(EnuFeature.None)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_FEATURE);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                JalnotorUserRightsRequest theRequest = new JalnotorUserRightsRequest();
                theRequest.BaseRequest = GetBaseRequest();
                theRequest.Feature = feature.ToString();
                theRequest.User = login;

                var theResponse = AuthenticationClient.CheckUserRights(theRequest);
                // This is the only method that guards against a null Error in the reply. A missing
                // Error, a non-OK code and a refusal all give false, and no message is recorded.
                if (theResponse.Error != null && theResponse.Error.Error == ErrorServiceHandlerBase.ERR_OK) {
                    return theResponse.IsAllowed;
                }
                return false;
            }
            catch (Exception theEx) {
                HandleClientException(theEx);
                return false;
            }     
        }

        /// <summary>
        /// Has three outcomes: the service's own error code, ERR_OK, or
        /// ERR_LICENCE_MAX_INSTANCE_REACHED.
        /// </summary>
        public override uint EnrollInstance(string login, EnuFeature feature)
        {
            try
            {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (feature.Equals(EnuFeature.None)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_FEATURE);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                JalnotorUserRightsRequest theRequest = new JalnotorUserRightsRequest();
                theRequest.BaseRequest = GetBaseRequest();
                theRequest.Feature = feature.ToString();
                theRequest.User = login;

                var theResponse = AuthenticationClient.EnrollInstance(theRequest);
                // Service errors are returned unchanged. Unlike the user methods, neither this
                // method nor ReleaseInstance writes m_strLastErrorMessage.
                if (theResponse.Error.Error != ErrorServiceHandlerBase.ERR_OK)
                {
                    return theResponse.Error.Error;
                }

                // Even with ERR_OK from the service, success needs IsAllowed plus at least one
                // Rights entry. For example, IsAllowed true with an empty Rights list returns
                // ERR_LICENCE_MAX_INSTANCE_REACHED.
                if (theResponse.IsAllowed && theResponse.Rights != null && theResponse.Rights.Count > 0)
                {
                    return ErrorServiceHandlerBase.ERR_OK;
                }
                return ErrorServiceHandlerClient.ERR_LICENCE_MAX_INSTANCE_REACHED;
            }
            catch (Exception theEx)
            {
                return HandleClientException(theEx);
            }
        }

        /// <summary>
        /// Builds the same request as EnrollInstance but calls ReleasedEnrolledInstance.
        /// </summary>
        public override uint ReleaseInstance(string login, EnuFeature feature)
        {
            try
            {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (feature.Equals(EnuFeature.None)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_FEATURE);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                JalnotorUserRightsRequest theRequest = new JalnotorUserRightsRequest();
                theRequest.BaseRequest = GetBaseRequest();
                theRequest.Feature = feature.ToString();
                theRequest.User = login;

                var theResponse = AuthenticationClient.ReleasedEnrolledInstance(theRequest);
                // A non-OK service code is returned unchanged before the Rights check below runs.
                if (theResponse.Error.Error != ErrorServiceHandlerBase.ERR_OK)
                {
                    return theResponse.Error.Error;
                }

                // Uses the same success test as EnrollInstance: allowed plus a non-empty Rights
                // list gives ERR_OK. Anything else gives ERR_LICENCE_MAX_INSTANCE_REACHED.
                if (theResponse.IsAllowed && theResponse.Rights != null && theResponse.Rights.Count > 0)
                {
                    return ErrorServiceHandlerBase.ERR_OK;
                }
                return ErrorServiceHandlerClient.ERR_LICENCE_MAX_INSTANCE_REACHED;
            }
            catch (Exception theEx)
            {
                return HandleClientException(theEx);
            }
        }

        /// <summary>
        /// Returns an empty list when the service reports an error, but null when an exception
        /// occurs. Callers must handle both cases.
        /// </summary>
        public override List<UserLicenceRights> GetCurrentUserState(string login)
        {
            try {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                List<UserLicenceRights> theList = new List<UserLicenceRights>();

                // Feature is left unset here, unlike EnrollInstance. The request names only the
                // user.
                JalnotorUserRightsRequest theRequest = new JalnotorUserRightsRequest();
                theRequest.BaseRequest = GetBaseRequest();         
                theRequest.User = login;

                var theResponse = AuthenticationClient.GetEnrolledInstance(theRequest);
                if (theResponse.Error.Error == ErrorServiceHandlerBase.ERR_OK) {
                    foreach (var theRights in theResponse.Rights) {
                        // Maps each service rights entry one to one, keeping instance counts as
                        // sent.
                        UserLicenceRights theItem = new UserLicenceRights() {
                            EnrolledInstances = theRights.EnrolledInstances,
                            MaximumInstances = theRights.MaximumInstances,
                            Feature = TranslateEnuFeature.toEnum(theRights.Feature),
                            ExpirationDate = DateTime.FromBinary(theRights.ExpirationDate)
                        };

                        theList.Add(theItem);
                    }
                }

                return theList;
            }
            catch (Exception theEx) {
                HandleClientException(theEx);
                return null;
            }
        }

        /// <summary>
        /// Not an override, so it is reachable only through this concrete type. It returns 0 on any
        /// exception, including a missing client, so a failure looks the same as a real count of
        /// zero.
        /// </summary>
        public uint getNumberLicence() {
            uint nbrLicence = 0;
            try {
                if (AuthenticationClient == null) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                JalnotorInputBaseRequest theRequest = GetBaseRequest();

                // Only NumberLicence is read from the reply; no error code in it is checked.
                var theResponse = AuthenticationClient.getNumberLicence(theRequest);
                nbrLicence = theResponse.NumberLicence;
            }
            catch (Exception theEx) {
                // The code HandleClientException returns is discarded, and nbrLicence keeps its
                // initial 0.
                HandleClientException(theEx);
            }

            return nbrLicence;
        }
    }
}
