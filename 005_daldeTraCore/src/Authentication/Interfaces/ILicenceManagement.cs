namespace daldeTra.Core.Authentication.Interfaces
{
    /// <summary>
    /// Licence calls of the authentication microservice, as its users hold it (no member is
    /// called through it).
    /// </summary>
    public interface ILicenceManagement
    {
    }
}
