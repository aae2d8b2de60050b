using System.Collections.Generic;
using JalnotorSoftwareCommon.Model.Licence;
using lanlaZa.Model.Credentials;

namespace daldeTra.Core.Authentication.Interfaces
{
    /// <summary>
    /// Licence calls of the authentication microservice.
    /// </summary>
    public interface ILicenceManagement
    {
        uint LoadJalnotorLicence(JALNOTORLicence licence);

        uint RevokeJalnotorLicence(JALNOTORLicence licence);

        bool CheckFeatureAvailable(string login, EnuFeature feature);

        uint EnrollInstance(string login, EnuFeature feature);

        uint ReleaseInstance(string login, EnuFeature feature);

        List<UserLicenceRights> GetCurrentUserState(string login);
    }
}
