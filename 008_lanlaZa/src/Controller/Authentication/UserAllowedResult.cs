/*
 * Pairs a result code, passed to ControllerResultBase, with whether the user is allowed;
 * UserIsAllowed is read-only after construction.
 */
namespace lanlaZa.Controller.Authentication
{
    public class UserAllowedResult : ControllerResultBase
    {
        public bool UserIsAllowed { get; }
        
        public UserAllowedResult(uint code, bool isAllowed) : base(code)
        {
            this.UserIsAllowed = isAllowed;
        }
    }
}
