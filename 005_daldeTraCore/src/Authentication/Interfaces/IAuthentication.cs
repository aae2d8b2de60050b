using System;
using System.Collections.Generic;
using JalnotorSoftwareCommon.Model.Users;

namespace daldeTra.Core.Authentication.Interfaces
{
    /// <summary>
    /// User checks and user administration of the authentication microservice.
    /// </summary>
    public interface IAuthentication
    {
        bool checkAuthorization(string login, string password);

        uint createUser(string login, string password, DateTime expirationDate, string role);

        List<UserAuthenticate> getUsers(string login, string password);

        uint updateUser(string login, string password, DateTime expirationDate, string role);

        uint deleteUser(string login, string password);
    }
}
