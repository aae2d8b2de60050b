/*
 * Converts between JalnotorTagTechno values and their text form, which is simply the enum member
 * name from ToString. fromTranslation recognizes five members, first by exact text and then
 * ignoring case, while getEnumeration checks every enum member but only by exact text; both return
 * Unknown when nothing matches.
 */
namespace ZalriTix.TorbeRa
{
    /**
     * Répertorie tout les techno que les tag peuvent transmettre dont chaque dataset peut communiquer avec plusiers types de techno
     */
    public class AvailableTechnoTagsTranslator
    {
        public static string getTranslation(JalnotorTagTechno techno)
        {
            return techno.ToString();
        }

        /// <summary>
        /// Exact comparisons run before the lowercase ones, so "LoRa" matches in the first pass and
        /// "lora" in the second. Any other text, including an empty string, gives Unknown, and a
        /// null key throws on key.Equals.
        /// </summary>
        public static JalnotorTagTechno fromTranslation(string key)
        {
            if (key.Equals(getTranslation(JalnotorTagTechno.Bluetooth)))
            {
                return JalnotorTagTechno.Bluetooth;
            }
            else if (key.Equals(getTranslation(JalnotorTagTechno.Synovio)))
            {
                return JalnotorTagTechno.Synovio;
            }
            else if (key.Equals(getTranslation(JalnotorTagTechno.Quuppa)))
            {
                return JalnotorTagTechno.Quuppa;
            }
            else if (key.Equals(getTranslation(JalnotorTagTechno.LoRa)))
            {
                return JalnotorTagTechno.LoRa;
            }
            else if (key.Equals(getTranslation(JalnotorTagTechno.Radio)))
            {
                return JalnotorTagTechno.Radio;
            }
            else if (key.ToLower().Equals(getTranslation(JalnotorTagTechno.Bluetooth).ToLower()))
            {
                return JalnotorTagTechno.Bluetooth;
            }
            else if (key.ToLower().Equals(getTranslation(JalnotorTagTechno.Synovio).ToLower()))
            {
                return JalnotorTagTechno.Synovio;
            }
            else if (key.ToLower().Equals(getTranslation(JalnotorTagTechno.Quuppa).ToLower()))
            {
                return JalnotorTagTechno.Quuppa;
            }
            else if (key.ToLower().Equals(getTranslation(JalnotorTagTechno.LoRa).ToLower()))
            {
                return JalnotorTagTechno.LoRa;
            }
            else if (key.ToLower().Equals(getTranslation(JalnotorTagTechno.Radio).ToLower()))
            {
                return JalnotorTagTechno.Radio;
            }
            else //inconnu 
            {
                return JalnotorTagTechno.Unknown;
            }
        }

        /// <summary>
        /// Unlike fromTranslation, this covers every enum member but is case-sensitive, so "lora"
        /// gives Unknown here. A null argument makes every Equals call false and also gives
        /// Unknown.
        /// </summary>
        public static JalnotorTagTechno getEnumeration(string techno)
        {
            foreach (JalnotorTagTechno e in System.Enum.GetValues(typeof(JalnotorTagTechno)))
            {
                if (e.ToString().Equals(techno))
                {
                    return e;
                }
            }
            return JalnotorTagTechno.Unknown;
        }
    }
}
