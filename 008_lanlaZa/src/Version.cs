/*
 * Joins a package name and a three-part version, held as constants, into one version string.
 */
using System;

namespace lanlaZa
{
    public class Version
    {
        /// <summary>
        /// Builds "package:major.minor.release". With the constants below this gives
        /// "[lanlaZa.pkg]:0.0.1".
        /// </summary>
        public static string getVersion()
        {
            return PACKAGE_NAME + ":" + VERSION_PROTO_MAJOR.ToString() + "." + VERSION_PROTO_MINOR.ToString() + "." + VERSION_PROTO_RELEASE.ToString();
        }

        /// <summary>
        /// These are const, so their values are compiled into any assembly that reads them, and
        /// that assembly must be rebuilt to see a change.
        /// </summary>
        public const string PACKAGE_NAME = "[lanlaZa.pkg]";
        public const UInt32 VERSION_PROTO_MAJOR = 0;
        public const UInt32 VERSION_PROTO_MINOR = 0;
        public const UInt32 VERSION_PROTO_RELEASE = 1;
    }

}
