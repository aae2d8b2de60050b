/*
 * Holds a fixed model version as three numbers and joins them into one dotted string.
 */
namespace ZalriTix.TorbeRa.Interoperability;

public class JalnotorModelVersion
{
    public static string get() {
        // With the values below, this returns "1.1.0".
        return $"{VERSION_MAJOR}.{VERSION_MINOR}.{VERSION_RELEASE}";
    }

    public static readonly uint VERSION_MAJOR = 1;
    public static readonly uint VERSION_MINOR = 1;
    public static readonly uint VERSION_RELEASE = 0;
}
