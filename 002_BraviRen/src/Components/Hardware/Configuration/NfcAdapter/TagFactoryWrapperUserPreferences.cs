namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
    using JalnotorSoftwareCommon.Log;
    using JalnotorSoftwareCommon.Tools;
    using Newtonsoft.Json;
    using System;
    using System.IO;

    /// <summary>
    /// Process-wide holder of the user's display preferences, read from the preferences file of
    /// the device manager folder on first use (empty preferences when there is no file) and
    /// written back by quickSave.
    /// </summary>
    public class TagFactoryWrapperUserPreferences
    {
        public const string KEY_SYNOVIO = "synovio";
        public const string FILE_USER_PREFERENCES = "wrapper_user_preferences.json";

        private static TagFactoryWrapperUserPreferences instance;

        public WrapperUserSettings UserSettings { get; set; } = new WrapperUserSettings();

        private TagFactoryWrapperUserPreferences()
        {
            try
            {
                if (File.Exists(getPath()))
                    this.UserSettings = JsonConvert.DeserializeObject<WrapperUserSettings>(File.ReadAllText(getPath())) ?? new WrapperUserSettings();
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(e);
            }
        }

        public static TagFactoryWrapperUserPreferences getInstance()
        {
            if (instance == null)
            {
                instance = new TagFactoryWrapperUserPreferences();
            }
            return instance;
        }

        /// <summary>
        /// Writes the preferences to their file at once, with no dialog.
        /// </summary>
        public void quickSave()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(getPath()));
            File.WriteAllText(getPath(), JsonConvert.SerializeObject(this.UserSettings, Formatting.Indented));
        }

        private static string getPath()
        {
            return JALNOTORFileSystem.getInstance().DeviceManagerFileSystem.AppRoot + FILE_USER_PREFERENCES;
        }
    }
}
