/*
 * Builds fixed paths for the custom frame files under a hard-coded home folder, and merges a
 * pending new custom frame file into the main one. CheckNewCustomFrame reads the pending file,
 * merges in the frames of the existing main file if there is one, writes the result to the main
 * path and then deletes the pending file.
 */
namespace BraviRen.Configuration
{
    using BraviRen.Model;
    using System;
    using System.IO;

    public class FileConfiguration
    {
        private const string STR_DEFAULT_HOME = "C:/ela/";
        private const string STR_APP_FOLDER = "devicemanager/";
        private const string STR_CUSTOM_FRAME_FOLDER = "customFrames/";
        private const string STR_CUSTOM_FRAME = "custom.json";
        private const string STR_NEW_CUSTOM_FRAME = "new_custom.json";

        private static FileConfiguration instance;

        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance on every
        /// later call.
        /// </summary>
        public static FileConfiguration getInstance()
        {
            if (instance == null)
            {
                instance = new FileConfiguration();
            }
            return instance;
        }

        /// <summary>
        /// Get the path of the custom frame file
        /// </summary>
        /// <returns>Custom frame file path</returns>
        public string getCustomFramePath()
        {
            // The parts are joined with no separators, giving
            // "C:/ela/devicemanager/customFrames/custom.json"; each folder constant therefore has
            // to end with a slash.
            return String.Format("{0}{1}{2}{3}", STR_DEFAULT_HOME, STR_APP_FOLDER, STR_CUSTOM_FRAME_FOLDER, STR_CUSTOM_FRAME);
        }

        private string getNewCustomFramePath()
        {
            return String.Format("{0}{1}{2}{3}", STR_DEFAULT_HOME, STR_APP_FOLDER, STR_CUSTOM_FRAME_FOLDER, STR_NEW_CUSTOM_FRAME);
        }

        public void CheckNewCustomFrame()
        {
            if (File.Exists(getNewCustomFramePath()))
            {
                var jsonNewCustomFrameFile = File.ReadAllText(getNewCustomFramePath());
                var newCustomFrame = new CustomFrameFileSystem();
                newCustomFrame.fromJson(jsonNewCustomFrameFile);

                // When no main file exists yet, the new frames are written on their own, unmerged.
                if (File.Exists(getCustomFramePath()))
                {
                    var jsonOldCustomFrameFile = File.ReadAllText(getCustomFramePath());
                    var oldCustomFrame = new CustomFrameFileSystem();
                    oldCustomFrame.fromJson(jsonOldCustomFrameFile);
                    newCustomFrame.merge(oldCustomFrame);
                }

                File.WriteAllText(getCustomFramePath(), newCustomFrame.toJson());
                // The pending file is deleted only after the write; if WriteAllText throws, the
                // delete is never reached and the pending file is still there for the next call.
                File.Delete(getNewCustomFramePath());
            }
        }
    }
}
