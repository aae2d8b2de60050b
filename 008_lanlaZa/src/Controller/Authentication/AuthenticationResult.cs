/*
 * Pairs a result code, passed to ControllerResultBase, with the session id from an authentication
 * call; SessionId is read-only after construction.
 */
namespace lanlaZa.Controller.Authentication
{
    public class AuthenticationResult : ControllerResultBase
    {
        public string SessionId { get; }

        public AuthenticationResult(uint code, string sessionId) : base(code)
        {
            this.SessionId = sessionId;
        }
    }
}
