using lanlaZa.Controller.Authentication;

namespace lanlaZa.Interfaces.Authentication
{
    public interface IAuthenticationAPI
    {
        /// <summary>
        /// Login and Logout return bare status codes; the credential check returns a result object.
        /// </summary>
        uint Login(string login, string certificate);

        uint Logout();

        UserAllowedResult CheckUserCredentials(string username, string password);

    }
}
