using JalnotorSoftwareCommon.Log;
using JalnotorSoftwareCommon.Model.Users;
using JalnotorSoftwareCommon.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Versioning;

namespace JalnotorSoftwareCommon.Crypto
{
    /// <summary>
    /// The accounts file of the device manager: one ciphered KeystoreItem per line (see
    /// KeystoreItem.getCypheredEntry). The administrator is the first account of the file in the
    /// users folder whose role is ADMIN; no account is built in.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class Keystore
    {
        /// <summary>
        /// Name of the file in the users folder (the file the login control appends new accounts to).
        /// </summary>
        public const string FILE_KEYSTORE = ".default_users";

        /// <summary>
        /// The accounts of the file at path, in file order. A missing file gives an empty list; a
        /// line that cannot be read back is logged and left out.
        /// </summary>
        public static List<KeystoreItem> getItems(string path)
        {
            List<KeystoreItem> items = new List<KeystoreItem>();
            if (!File.Exists(path))
                return items;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0)
                    continue;
                try
                {
                    KeystoreItem item = KeystoreItem.fromCypheredEntry(line);
                    if (item != null)
                        items.Add(item);
                }
                catch (Exception e)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(e));
                }
            }
            return items;
        }

        /// <summary>
        /// Login of the administrator account, or null when the file holds none.
        /// </summary>
        public static string getAdministratorUserLogin()
        {
            return getAdministrator()?.Login;
        }

        /// <summary>
        /// Password of the administrator account, or null when the file holds none.
        /// </summary>
        public static string getAdministratorUserPassword()
        {
            return getAdministrator()?.Password;
        }

        private static KeystoreItem getAdministrator()
        {
            string path = JALNOTORFileSystem.getInstance().DeviceManagerFileSystem.AppUsersFolder + FILE_KEYSTORE;
            foreach (KeystoreItem item in getItems(path))
            {
                if (UserRoles.getRole(item.UserRole) == EnuUserType.ADMIN || UserRoles.getRoleFromStringEnum(item.UserRole) == EnuUserType.ADMIN)
                    return item;
            }
            return null;
        }
    }
}
