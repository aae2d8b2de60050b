using System;
using System.IO;

namespace JalnotorSoftwareCommon.Tools
{
    /// <summary>
    /// Where the programs keep their files: under the folder named by the JALNOTOR_ROOT environment
    /// variable, else under the maker's home C:/jalnotor/ on Windows (where 002's sign-in saves its
    /// accounts), else under the running program's own folder.
    /// </summary>
    public class JALNOTORFileSystem
    {
        private const string STR_WINDOWS_HOME = "C:/jalnotor/";
        private static readonly JALNOTORFileSystem instance = new JALNOTORFileSystem();

        public static JALNOTORFileSystem getInstance()
        {
            return instance;
        }

        public string Root { get; } = Environment.GetEnvironmentVariable("JALNOTOR_ROOT") ?? (OperatingSystem.IsWindows() ? STR_WINDOWS_HOME : AppContext.BaseDirectory);

        public JALNOTORSoftwareFileSystem BluetoothMicroServiceFileSystem
        {
            get { return new JALNOTORSoftwareFileSystem(Path.Combine(Root, "BluetoothMicroService")); }
        }

        public DeviceManagerFileSystem DeviceManagerFileSystem
        {
            get { return new DeviceManagerFileSystem(Root); }
        }

        public string getSynovioServiceFolder()
        {
            return Path.Combine(Root, "SynovioMicroService");
        }
    }

    /// <summary>
    /// The folders and files of one program: its root, configuration.ini in it, and a log folder.
    /// </summary>
    public class JALNOTORSoftwareFileSystem
    {
        public string AppRoot { get; }
        public string AppConfigurationFile { get; }
        public string AppLogFolder { get; }
        public bool IsInitialized { get; }

        public JALNOTORSoftwareFileSystem(string folder)
        {
            AppRoot = folder;
            AppConfigurationFile = Path.Combine(folder, "configuration.ini");
            AppLogFolder = Path.Combine(folder, "log");
            try
            {
                Directory.CreateDirectory(AppLogFolder);
                IsInitialized = true;
            }
            catch (Exception)
            {
                IsInitialized = false;
            }
        }
    }
}
