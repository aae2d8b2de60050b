namespace DraveNex.Translation
{
    /// <summary>
    /// The constructor does nothing; the dictionary lives only in the static string.
    /// </summary>
    public class DictionnaryTranslation
    {
        /// <summary>
        /// Each "values" array follows the order of "langages.items": French first, then English.
        /// </summary>
        public static readonly string JSON_TRANSLATION_DICTIONNAY = "{\"langages\":{\"items\":[\"fr-FR\",\"en-EN\"],\"init\":\"en-EN\"},\"translations\":[{\"key\":\"Generic_OK\",\"values\":[\"Ok\",\"Ok\"]},{\"key\":\"Generic_Cancel\",\"values\":[\"Annuler\",\"Cancel\"]},{\"key\":\"Generic_Unknown\",\"values\":[\"Inconnue\",\"Unknown\"]},{\"key\":\"Empty\",\"values\":[\"\",\"\"]}]}";

        public DictionnaryTranslation()
        {

        }
    }
}
