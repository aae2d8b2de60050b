using System.Collections.Generic;
using JalnotorSoftwareCommon.Model.Licence;
using lanlaZa.Model.Credentials;

namespace lanlaZa.Controller.Authentication
{
    /// <summary>
    /// The licence half of the connector: each call goes to the authentication client.
    /// </summary>
    public partial class AuthenticationConnector
    {
        public uint LoadJalnotorLicence(JALNOTORLicence licence)
        {
            return m_client.LoadJalnotorLicence(licence);
        }

        public uint RevokeJalnotorLicence(JALNOTORLicence licence)
        {
            return m_client.RevokeJalnotorLicence(licence);
        }

        public bool CheckFeatureAvailable(string login, EnuFeature feature)
        {
            return m_client.CheckFeatureAvailable(login, feature);
        }

        public uint EnrollInstance(string login, EnuFeature feature)
        {
            return m_client.EnrollInstance(login, feature);
        }

        public uint ReleaseInstance(string login, EnuFeature feature)
        {
            return m_client.ReleaseInstance(login, feature);
        }

        public List<UserLicenceRights> GetCurrentUserState(string login)
        {
            return m_client.GetCurrentUserState(login);
        }
    }
}
