using System.IO;

namespace JalnotorSoftwareCommon.Tools
{
    /// <summary>
    /// The folders of the device manager (002's host program): devicemanager/ under the root, and
    /// its users/ folder. Folder paths end with a separator, as callers append file names to them.
    /// </summary>
    public class DeviceManagerFileSystem
    {
        public string AppRoot { get; }
        public string AppUsersFolder { get; }

        public DeviceManagerFileSystem(string root)
        {
            AppRoot = Path.Combine(root, "devicemanager") + Path.DirectorySeparatorChar;
            AppUsersFolder = Path.Combine(root, "devicemanager", "users") + Path.DirectorySeparatorChar;
        }
    }
}
