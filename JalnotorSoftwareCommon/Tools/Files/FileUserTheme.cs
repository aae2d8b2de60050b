/*
 * Saves a UserTheme to an XML file and reads it back with XmlSerializer. Saving replaces any
 * existing file. Loading throws when the file is missing or its XML does not fit UserTheme.
 */
using JalnotorSoftwareCommon.Model.Themes;
using System.IO;
using System.Xml.Serialization;

namespace JalnotorSoftwareCommon.Tools.Files
{
    /// <summary>
    /// Writes and reads a UserTheme as an XML file.
    /// </summary>
    public class FileUserTheme
    {
        public static void saveUserTheme(string file, UserTheme theme)
        {
            using (StreamWriter writer = new StreamWriter(file))
            {
                new XmlSerializer(typeof(UserTheme)).Serialize(writer, theme);
            }
        }

        public static UserTheme loadUserTheme(string file)
        {
            using (StreamReader reader = new StreamReader(file))
            {
                return (UserTheme)new XmlSerializer(typeof(UserTheme)).Deserialize(reader);
            }
        }
    }
}
