using System.Collections.Generic;
using System.Text.Json;

namespace JalnotorSoftwareCommon.Model.Localization
{
    /// <summary>
    /// Translated labels by key. JSON shape:
    /// {"langages":{"items":["fr-FR","en-EN"],"init":"en-EN"},"translations":[{"key":k,"values":[fr, en]}]}
    /// (each "values" array in the order of "langages.items").
    /// </summary>
    public class LocalizationMap
    {
        private List<string> m_languages = new List<string>();
        private string m_defaultLanguage = string.Empty;
        private string m_currentLanguage = string.Empty;
        private Dictionary<string, List<string>> m_translations = new Dictionary<string, List<string>>();

        /// <summary>
        /// Throws on JSON that is not of the shape above.
        /// </summary>
        public bool fromJson(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                JsonElement langages = document.RootElement.GetProperty("langages");
                List<string> languages = new List<string>();
                foreach (JsonElement item in langages.GetProperty("items").EnumerateArray())
                {
                    languages.Add(item.GetString());
                }
                Dictionary<string, List<string>> translations = new Dictionary<string, List<string>>();
                foreach (JsonElement translation in document.RootElement.GetProperty("translations").EnumerateArray())
                {
                    List<string> values = new List<string>();
                    foreach (JsonElement value in translation.GetProperty("values").EnumerateArray())
                    {
                        values.Add(value.GetString());
                    }
                    translations[translation.GetProperty("key").GetString()] = values;
                }
                m_languages = languages;
                m_defaultLanguage = langages.GetProperty("init").GetString();
                m_translations = translations;
                m_currentLanguage = m_defaultLanguage;
            }
            return true;
        }

        /// <summary>
        /// A culture the map does not hold selects the "init" language.
        /// </summary>
        public void setCurrentLocale(string cultureName)
        {
            m_currentLanguage = m_languages.Contains(cultureName) ? cultureName : m_defaultLanguage;
        }

        /// <summary>
        /// The text of the key in the current language; the key itself when the map lacks it.
        /// </summary>
        public string get(string key)
        {
            int index = m_languages.IndexOf(m_currentLanguage);
            if (key != null && m_translations.TryGetValue(key, out List<string> values) && index >= 0 && index < values.Count)
            {
                return values[index];
            }
            return key;
        }
    }
}
