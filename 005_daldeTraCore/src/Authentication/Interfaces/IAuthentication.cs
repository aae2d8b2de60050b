namespace daldeTra.Core.Authentication.Interfaces
{
    /// <summary>
    /// User checks and user administration of the authentication microservice, as its
    /// users hold it (no member is called through it).
    /// </summary>
    public interface IAuthentication
    {
    }
}
