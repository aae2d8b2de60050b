namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    using System.Collections.Generic;

    /// <summary>
    /// Converts an EntrySettings to its grid row and back, as UIWrapperItemSection does: text lists
    /// are joined with KEY_SETTINGS_SEPARATOR, each number of lOriginalItems is followed by it, and a
    /// null list becomes KEY_NONE_ENTRY and comes back null.
    /// </summary>
    public class WrapperEntrySettings
    {
        public const string KEY_NONE_ENTRY = "<none>";
        public const string KEY_SETTINGS_SEPARATOR = ";";

        public static EntrySettings get(UiDisplayEntrySettings ui)
        {
            return new EntrySettings()
            {
                bEntryVisible = ui.CheckVisibility,
                bEntryEditable = ui.CheckEditable,
                bEntryDisplayedHexadecimal = ui.CheckHexadecimal,
                sSoftwareCoreKey = ui.SoftwareKey,
                eKeyDisplayType = ui.DisplayType,
                lUserTranslations = getList(ui.Translations),
                lDisplayedUserValues = getList(ui.DisplayUserItems),
                lAvailableTechnologies = getList(ui.AvailableTechnos),
                lOriginalItems = getListInteger(ui.OriginalItems)
            };
        }

        public static UiDisplayEntrySettings get(EntrySettings settings)
        {
            return new UiDisplayEntrySettings()
            {
                CheckVisibility = settings.bEntryVisible,
                CheckEditable = settings.bEntryEditable,
                CheckHexadecimal = settings.bEntryDisplayedHexadecimal,
                SoftwareKey = settings.sSoftwareCoreKey,
                DisplayType = settings.eKeyDisplayType,
                Translations = joinText(settings.lUserTranslations),
                DisplayUserItems = joinText(settings.lDisplayedUserValues),
                AvailableTechnos = joinText(settings.lAvailableTechnologies),
                OriginalItems = join(settings.lOriginalItems)
            };
        }

        private static string join<T>(List<T> items)
        {
            if (items == null)
                return KEY_NONE_ENTRY;
            string r = string.Empty;
            foreach (T item in items)
                r += item.ToString() + KEY_SETTINGS_SEPARATOR;
            return r;
        }

        private static string joinText(List<string> items)
        {
            if (items == null)
                return KEY_NONE_ENTRY;
            return string.Join(KEY_SETTINGS_SEPARATOR, items);
        }

        private static List<string> getList(string s)
        {
            if (s == null || s.Equals(KEY_NONE_ENTRY))
                return null;
            List<string> r = new List<string>();
            foreach (string p in s.Split(KEY_SETTINGS_SEPARATOR.ToCharArray()))
            {
                if (!p.Equals(string.Empty))
                    r.Add(p);
            }
            return r;
        }

        private static List<int> getListInteger(string s)
        {
            if (s == null || s.Equals(KEY_NONE_ENTRY))
                return null;
            List<int> r = new List<int>();
            foreach (string p in s.Split(KEY_SETTINGS_SEPARATOR.ToCharArray()))
            {
                int i;
                if (int.TryParse(p, out i))
                    r.Add(i);
            }
            return r;
        }
    }
}
