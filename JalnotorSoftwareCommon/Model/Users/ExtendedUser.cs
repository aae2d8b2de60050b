using System.IO;
using System.Xml.Serialization;

namespace JalnotorSoftwareCommon.Model.Users
{
    /// <summary>
    /// A user with a profile file.
    /// </summary>
    public class ExtendedUser : UserBase
    {
        /// <summary>
        /// Writes the profile (login and role) as XML to path.
        /// </summary>
        public void serialize(string path)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(ExtendedUser)).Serialize(writer, this);
            }
        }
    }
}
