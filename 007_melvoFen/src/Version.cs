/*
 * Holds the protocol version as three numeric constants and joins them with dots, giving "2.1.0".
 */
using System;

namespace melvoFen
{
    public class Version
    {
        public const uint VERSION_PROTO_MAJOR = 2;
        public const uint VERSION_PROTO_MINOR = 1;
        public const uint VERSION_PROTO_RELEASE = 0;
        public static string getVersion()
        {
            return VERSION_PROTO_MAJOR.ToString() + "." + VERSION_PROTO_MINOR.ToString() + "." + VERSION_PROTO_RELEASE.ToString();
        }
    }
}
