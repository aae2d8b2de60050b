/*
 * Maps EnuModelType values to lowercase string keys and back, so getEnum(getKey(x)) returns x for
 * identification, sensor and localisation.
 */
namespace ZalriTix.TorbeRa.Interoperability
{
  public class TranslateEnuModelType
  {
    public static string getKey(EnuModelType e)
    {
      return e.ToString().ToLower();
    }

    public static EnuModelType getEnum(string key)
    {
      // Matching is case-sensitive, so only lowercase keys match, and a null key throws here.
      if (key.Equals(EnuModelType.identification.ToString().ToLower()))
      {
        return EnuModelType.identification;
      }else
      if (key.Equals(EnuModelType.sensor.ToString().ToLower()))
      {
        return EnuModelType.sensor;
      }else
      if (key.Equals(EnuModelType.localisation.ToString().ToLower()))
      {
        return EnuModelType.localisation;
      }
      else
      {
        // Any unmatched key, such as "Sensor", falls back to none.
        return EnuModelType.none;
      }
    }

  }

}
