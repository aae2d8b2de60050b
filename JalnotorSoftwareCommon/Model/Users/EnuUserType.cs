namespace JalnotorSoftwareCommon.Model.Users
{
    /// <summary>
    /// User roles, as the parts name them. Each name has its own value, so that ToString gives it back.
    /// </summary>
    public enum EnuUserType
    {
        NONE = 0,
        none,
        UNKNONW,
        Admin,
        ADMIN,
        ADMINISTRATOR,
        sAdmin,
        ACCOUNTANT,
        sUser,
        PRODUCTION,
        ELDERLY,
        advanced,
        internalUser,
    }
}
