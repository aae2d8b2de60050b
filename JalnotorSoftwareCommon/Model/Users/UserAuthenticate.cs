using System;

namespace JalnotorSoftwareCommon.Model.Users
{
    /// <summary>
    /// A user as the authentication service lists it.
    /// </summary>
    public class UserAuthenticate : UserBase
    {
        public DateTime ExpirationDate { get; set; }
    }
}
