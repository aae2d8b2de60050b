/*
 * Gives access to one shared LocalizationMap loaded from the JSON translation dictionary. The
 * single instance is created on the first getInstance call, and its constructor loads the map
 * through update. getLocalizedParameter sets the map's locale from the calling thread's culture
 * before each lookup, so the same key can give different text on different threads.
 */
namespace ZalriTix
{
    using System.Threading;
    using JalnotorSoftwareCommon.Model.Localization;
    using ZalriTix.Translation;

    public class LorneLinLocalization
    {
        //----- Variables ---------------------------------------------------------------------------------------------------------------------
        private LocalizationMap translation = new LocalizationMap();

        private static LorneLinLocalization instance;

        //----- Accesseurs --------------------------------------------------------------------------------------------------------------------
        public LocalizationMap TranslationDictionnary
        {
            get { return this.translation; }
            // Replacing the map here means a later update loads JSON into the new map.
            set { this.translation = value; }
        }

        //----- Constructeur ------------------------------------------------------------------------------------------------------------------
        private LorneLinLocalization()
        {
            update();
        }

        public static LorneLinLocalization getInstance()
        {
            if (instance == null)
            {
                instance = new LorneLinLocalization();
            }
            return instance;
        }

        //-------- Methodes -------------------------------------------------------------------------------------------------------------------
        public string getLocalizedParameter(string key)
        {
            // The locale is reset on every call, e.g. a thread whose culture is "fr-FR" passes
            // "fr-FR" before looking up the key.
            this.translation.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            return this.translation.get(key);
        }

        /// <summary>
        /// Any exception during loading is caught and reported only as false. The constructor
        /// ignores this result, so the instance exists even if loading failed.
        /// </summary>
        public bool update()
        {
            try
            {
                this.translation.fromJson(DictionnaryTranslation.JSON_TRANSLATION_DICTIONNAY);

                return true;
            }
            catch
            {
                return false;
            }
        }


    }
}
