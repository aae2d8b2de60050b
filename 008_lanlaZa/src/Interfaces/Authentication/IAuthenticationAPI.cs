/*
 * Contract for login, logout and a credential check; login and logout return uint codes, and the
 * check returns a UserAllowedResult.
 */
using lanlaZa.Controller.Authentication;

namespace lanlaZa.Interfaces.Authentication
{
    public interface IAuthenticationAPI
    {
        uint login(string login, string certificate);

        uint logout();

        UserAllowedResult checkUserCredentials(string username, string password);

    }
}
