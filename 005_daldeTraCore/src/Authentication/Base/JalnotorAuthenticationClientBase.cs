/*
 * Declares the authentication and licence calls as abstract members on top of the shared gRPC
 * client base, so each concrete client supplies every one of them while the base supplies the
 * channel, the request header and the connect and session calls. Holding it through
 * IAuthentication or ILicenceManagement gives access to neither set, because both interfaces are
 * empty.
 */
using System;
using System.Collections.Generic;
using JalnotorCommon;
using JalnotorSoftwareCommon.Model.Licence;
using JalnotorSoftwareCommon.Model.Users;
using daldeTra.Core.Authentication.Interfaces;
using lanlaZa.Configuration;
using lanlaZa.Controller.Authentication;
using lanlaZa.Model.Credentials;

namespace daldeTra.Core.Authentication.Base
{
    /// <summary>
    /// Base of the authentication microservice client: sign-in (Login stores the session id in
    /// m_strInternalSessionId), user administration and licence calls.
    /// </summary>
    public abstract class JalnotorAuthenticationClientBase : JalnotorGrpcClientBase, IAuthentication, ILicenceManagement
    {
        /// <summary>
        /// Declared but not set here, so a derived client must assign it before reading it.
        /// </summary>
        protected CfgAuthentication m_ServiceConfig;

        /// <summary>
        /// Its login and certificate parameters mirror those of the base's authenticate, which is
        /// the call that stores the session id.
        /// </summary>
        public abstract uint Login(string login, string certificate);

        public abstract uint Logout();

        public abstract UserAllowedResult CheckUserCredentials(string username, string password);

        /// <summary>
        /// Returns a plain yes or no rather than an error code, unlike the user calls below.
        /// </summary>
        public abstract bool checkAuthorization(string login, string password);

        public abstract uint createUser(string login, string password, DateTime expirationDate, string role);

        public abstract List<UserAuthenticate> getUsers(string login, string password);

        public abstract uint updateUser(string login, string password, DateTime expirationDate, string role);

        public abstract uint deleteUser(string login, string password);

        public abstract uint LoadJalnotorLicence(JALNOTORLicence licence);

        public abstract uint RevokeJalnotorLicence(JALNOTORLicence licence);

        /// <summary>
        /// Licence checks are made per login and feature.
        /// </summary>
        public abstract bool CheckFeatureAvailable(string login, EnuFeature feature);

        public abstract uint EnrollInstance(string login, EnuFeature feature);

        public abstract uint ReleaseInstance(string login, EnuFeature feature);

        public abstract List<UserLicenceRights> GetCurrentUserState(string login);
    }
}
