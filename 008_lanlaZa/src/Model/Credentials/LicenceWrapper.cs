/*
 * Converts LicenceFeature values to and from their member names. FromString compares names exactly
 * and case-sensitively, and returns Unkown when no member matches.
 */
namespace lanlaZa.Model.Credentials
{
    public class LicenceWrapper
    {
        public static string ToString(LicenceFeature feature)
        {
            return feature.ToString();
        }

        public static LicenceFeature FromString(string feature)
        {
            foreach (LicenceFeature feat in System.Enum.GetValues(typeof(LicenceFeature)))
            {
                if (feat.ToString().Equals(feature))
                    return feat;
            }
            return LicenceFeature.Unkown;
        }
    }
}
