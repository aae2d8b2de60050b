using System;

namespace JalnotorSoftwareCommon.Model.Users
{
    /// <summary>
    /// A user as the authentication service lists it.
    /// </summary>
    public class UserAuthenticate
    {
        public string StrLogin { get; set; }
        public string StrUserPassword { get; set; }
        public EnuUserType ERole { get; set; }
        public DateTime ExpirationDate { get; set; }
    }
}
