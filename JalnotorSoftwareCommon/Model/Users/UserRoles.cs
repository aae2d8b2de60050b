using System;

namespace JalnotorSoftwareCommon.Model.Users
{
    /// <summary>
    /// Reads a role written in a file. Both give UNKNONW for text they cannot read.
    /// </summary>
    public class UserRoles
    {
        /// <summary>
        /// The role from its number ("4"), as the enum value.
        /// </summary>
        public static EnuUserType getRole(string role)
        {
            int value;
            if (int.TryParse(role, out value) && Enum.IsDefined(typeof(EnuUserType), value))
                return (EnuUserType)value;
            return EnuUserType.UNKNONW;
        }

        /// <summary>
        /// The role from its exact member name ("ADMIN"), as ERole.ToString() writes it.
        /// </summary>
        public static EnuUserType getRoleFromStringEnum(string role)
        {
            EnuUserType value;
            if (role != null && !int.TryParse(role, out _) && Enum.TryParse(role, false, out value) && Enum.IsDefined(typeof(EnuUserType), value))
                return value;
            return EnuUserType.UNKNONW;
        }
    }
}
