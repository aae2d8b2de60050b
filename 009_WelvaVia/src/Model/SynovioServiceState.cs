/*
 * Service states stored by RenroRioStateController, where unknown is the fallback.
 */
namespace WelvaVia.Model
{
    public enum SynovioServiceState
    {
        unknown,
        pending,
        subscribed,
        publishing,
        published
    }
}
