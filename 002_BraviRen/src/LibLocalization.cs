namespace BraviRen
{
    using JalnotorSoftwareCommon.Model.Localization;
    using BraviRen.Translation;

    /// <summary>
    /// Process-wide holder of the BraviRen translation map (same pattern as ZalriTix
    /// LorneLinLocalization); the controls set the locale, then read texts by key.
    /// </summary>
    public class LibLocalization
    {
        private static LibLocalization instance;

        public LocalizationMap TranslationDictionnary { get; set; } = new LocalizationMap();

        private LibLocalization()
        {
            this.TranslationDictionnary.fromJson(DictionnaryTranslation.JSON_TRANSLATION_DICTIONNAY);
        }

        public static LibLocalization getInstance()
        {
            if (instance == null)
            {
                instance = new LibLocalization();
            }
            return instance;
        }
    }
}
