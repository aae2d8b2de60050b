using System.Xml.Serialization;

namespace JalnotorSoftwareCommon.Model.Users
{
    /// <summary>
    /// A signed-in or stored user: login, password and role.
    /// </summary>
    public class UserBase
    {
        public string StrLogin { get; set; }

        /// <summary>
        /// Not written by XML serialization: a profile file does not keep the password (the
        /// keystore does).
        /// </summary>
        [XmlIgnore]
        public string StrUserPassword { get; set; }

        public EnuUserType ERole { get; set; } = EnuUserType.UNKNONW;
    }
}
