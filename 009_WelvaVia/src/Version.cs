using System;

namespace WelvaVia
{
    /// <summary>
    /// Version of the service, returned as "major.minor.release" in its status.
    /// </summary>
    public class Version
    {
        public const uint VERSION_PROTO_MAJOR = 1;
        public const uint VERSION_PROTO_MINOR = 0;
        public const uint VERSION_PROTO_RELEASE = 0;
        public static string getVersion()
        {
            return VERSION_PROTO_MAJOR.ToString() + "." + VERSION_PROTO_MINOR.ToString() + "." + VERSION_PROTO_RELEASE.ToString();
        }
    }
}
