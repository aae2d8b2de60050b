/*
 * Holds every text of the BraviRen controls as one JSON string, built by joining one fragment per
 * translation entry. LibLocalization's constructor passes it to LocalizationMap.fromJson when its
 * single instance is first created, so the controls can then look texts up by key. The keys are
 * mostly prefixed with the name of the control or dialog that uses them, and "init" names en-EN.
 */
namespace BraviRen.Translation
{
    /// <summary>
    /// Texts of the BraviRen controls, in the shape LocalizationMap reads: each "values" array
    /// follows the order of "langages.items" (French, then English).
    /// </summary>
    public class DictionnaryTranslation
    {
        /// <summary>
        /// To add a text, insert a fragment shaped like
        /// ",{\"key\":\"Name\",\"values\":[\"French\",\"English\"]}" before the last one. Each
        /// values array holds exactly two items, one per entry of langages.items. Only the first
        /// fragment opens the root object and the translations array, and only the last fragment
        /// closes them with "]}". Quotes inside the JSON are escaped as \" in the C# source. Where
        /// both languages share a word, such as Generic_OK, the text is simply written twice.
        /// </summary>
        public static readonly string JSON_TRANSLATION_DICTIONNAY = "{\"langages\":{\"items\":[\"fr-FR\",\"en-EN\"],\"init\":\"en-EN\"},\"translations\":[{\"key\":\"Generic_Add\",\"values\":[\"Ajouter\",\"Add\"]}" +
            ",{\"key\":\"Generic_Add_Item\",\"values\":[\"Ajoute un élément à la liste.\",\"Adds an item to the list.\"]}" +
            ",{\"key\":\"Generic_Clear\",\"values\":[\"Vider\",\"Clear\"]}" +
            ",{\"key\":\"Generic_Clear_Generic\",\"values\":[\"Retire tous les éléments de la liste.\",\"Removes every item from the list.\"]}" +
            ",{\"key\":\"Generic_OK\",\"values\":[\"Ok\",\"Ok\"]}" +
            ",{\"key\":\"Generic_Cancel\",\"values\":[\"Annuler\",\"Cancel\"]}" +
            ",{\"key\":\"JsonRecords_1st_records\",\"values\":[\"Premier enregistrement JSON\",\"First JSON record\"]}" +
            ",{\"key\":\"JsonRecords_2nd_records\",\"values\":[\"Second enregistrement JSON\",\"Second JSON record\"]}" +
            ",{\"key\":\"JsonRecords_Error_1st_records\",\"values\":[\"Le premier enregistrement n'est pas un JSON valide.\",\"The first record is not valid JSON.\"]}" +
            ",{\"key\":\"JsonRecords_Error_2nd_records\",\"values\":[\"Le second enregistrement n'est pas un JSON valide.\",\"The second record is not valid JSON.\"]}" +
            ",{\"key\":\"RawRecords_1st_records\",\"values\":[\"Enregistrement brut (hexadécimal)\",\"Raw record (hexadecimal)\"]}" +
            ",{\"key\":\"RawRecords_Error_1st_records\",\"values\":[\"L'enregistrement brut doit compter un nombre pair de chiffres hexadécimaux (2 à 1024).\",\"The raw record must hold an even number of hexadecimal digits (2 to 1024).\"]}" +
            ",{\"key\":\"rbJsonLess300\",\"values\":[\"JSON < 300\",\"JSON < 300\"]}" +
            ",{\"key\":\"rbJsonMore400Json\",\"values\":[\"JSON > 400\",\"JSON > 400\"]}" +
            ",{\"key\":\"rbJsonMore400Raw\",\"values\":[\"Brut > 400\",\"Raw > 400\"]}" +
            ",{\"key\":\"LoraSensorsInputItems_SensorsAvailable\",\"values\":[\"Capteurs disponibles\",\"Available sensors\"]}" +
            ",{\"key\":\"Synovio_Display_Settings_ID_Hexadecimal\",\"values\":[\"Affichage des identifiants réseau\",\"Network identifiers display\"]}" +
            ",{\"key\":\"Synovio_Features_Section\",\"values\":[\"Options\",\"Options\"]}" +
            ",{\"key\":\"UIWrapperItemSection_btnAdd\",\"values\":[\"Ajouter\",\"Add\"]}" +
            ",{\"key\":\"UIWrapperItemSection_btnAdd_explanation\",\"values\":[\"Ajoute une entrée à la section.\",\"Adds an entry to the section.\"]}" +
            ",{\"key\":\"UIWrapperItemSection_btnEdit\",\"values\":[\"Modifier\",\"Edit\"]}" +
            ",{\"key\":\"UIWrapperItemSection_btnEdit_explanation\",\"values\":[\"Modifie l'entrée sélectionnée.\",\"Edits the selected entry.\"]}" +
            ",{\"key\":\"UIWrapperItemSection_swDisplayUser\",\"values\":[\"Afficher la section\",\"Display the section\"]}" +
            ",{\"key\":\"UIWrapperItemSection_swDisplayCollapsed\",\"values\":[\"Section repliée\",\"Section collapsed\"]}" +
            ",{\"key\":\"UIWrapperItemSection_swDisplayForceHexadecimal\",\"values\":[\"Forcer l'hexadécimal\",\"Force hexadecimal\"]}" +
            ",{\"key\":\"UIWrapperEntrySettings_SoftwareKey\",\"values\":[\"Clé\",\"Key\"]}" +
            ",{\"key\":\"UIWrapperEntrySettings_Visible\",\"values\":[\"Visible\",\"Visible\"]}" +
            ",{\"key\":\"UIWrapperEntrySettings_Editable\",\"values\":[\"Modifiable\",\"Editable\"]}" +
            ",{\"key\":\"UIWrapperEntrySettings_Hexadecimal\",\"values\":[\"Hexadécimal\",\"Hexadecimal\"]}" +
            ",{\"key\":\"UIWrapperEntrySettings_DisplayType\",\"values\":[\"Type d'affichage\",\"Display type\"]}" +
            ",{\"key\":\"UIWrapperEntrySettings_Translations\",\"values\":[\"Traductions\",\"Translations\"]}" +
            ",{\"key\":\"UIWrapperEntrySettings_OriginalItems\",\"values\":[\"Valeurs d'origine\",\"Original values\"]}" +
            ",{\"key\":\"UIWrapperEntrySettings_DisplayUserItems\",\"values\":[\"Valeurs affichées\",\"Displayed values\"]}" +
            ",{\"key\":\"UIWrapperEntrySettings_AvailableTechnos\",\"values\":[\"Technologies\",\"Technologies\"]}" +
            ",{\"key\":\"UcDisplaySection_colorBackground\",\"values\":[\"Fond\",\"Background\"]}" +
            ",{\"key\":\"UcDisplaySection_colorBackgroundEmpty\",\"values\":[\"Fond des composants vides\",\"Empty components background\"]}" +
            ",{\"key\":\"UcDisplaySection_colorHoverEffect\",\"values\":[\"Survol\",\"Hover effect\"]}" +
            ",{\"key\":\"UcDisplaySection_colorLevelError\",\"values\":[\"Niveau erreur\",\"Error level\"]}" +
            ",{\"key\":\"UcDisplaySection_colorLevelExceptions\",\"values\":[\"Niveau exception\",\"Exception level\"]}" +
            ",{\"key\":\"UcDisplaySection_colorLevelInformation\",\"values\":[\"Niveau information\",\"Information level\"]}" +
            ",{\"key\":\"UcDisplaySection_colorTextInput\",\"values\":[\"Texte saisi\",\"Input text\"]}" +
            ",{\"key\":\"UcDisplaySection_colorTextMain\",\"values\":[\"Texte principal\",\"Main text\"]}" +
            ",{\"key\":\"UcDisplaySection_colorTextSubtitle\",\"values\":[\"Sous-titre\",\"Subtitle text\"]}" +
            ",{\"key\":\"UcDisplaySection_colorTextWarning\",\"values\":[\"Niveau avertissement\",\"Warning level\"]}" +
            ",{\"key\":\"UcItemsInput_errorMaxValues\",\"values\":[\"Le nombre maximal d'éléments est atteint.\",\"The maximum number of items is reached.\"]}" +
            ",{\"key\":\"UserLogin_btnConnection\",\"values\":[\"Connexion\",\"Sign in\"]}" +
            ",{\"key\":\"UserLogin_huperlinkCreateNewAccount\",\"values\":[\"Créer un compte\",\"Create an account\"]}" +
            ",{\"key\":\"UserLogin_lblError\",\"values\":[\"Identifiant ou mot de passe incorrect.\",\"Wrong login or password.\"]}" +
            ",{\"key\":\"UserLogin_lblIdentification\",\"values\":[\"Identification\",\"Identification\"]}" +
            ",{\"key\":\"UserLogin_phLogin\",\"values\":[\"Identifiant\",\"Login\"]}" +
            ",{\"key\":\"UserLogin_phPassword\",\"values\":[\"Mot de passe\",\"Password\"]}" +
            ",{\"key\":\"NewUser_Title\",\"values\":[\"Nouveau compte\",\"New account\"]}" +
            ",{\"key\":\"NewUser_Error\",\"values\":[\"Identifiant et mot de passe requis.\",\"Login and password are required.\"]}" +
            ",{\"key\":\"UserThemeDefinition_AskDefault\",\"values\":[\"Revenir au thème par défaut ?\",\"Go back to the default theme?\"]}" +
            ",{\"key\":\"UserThemeDefinition_AskUpdate\",\"values\":[\"Appliquer ce thème ?\",\"Apply this theme?\"]}" +
            ",{\"key\":\"UserThemeDefinition_btnApply\",\"values\":[\"Appliquer\",\"Apply\"]}" +
            ",{\"key\":\"UserThemeDefinition_btnDefault\",\"values\":[\"Par défaut\",\"Default\"]}" +
            ",{\"key\":\"UserThemeDefinition_btnOpenTheme\",\"values\":[\"Ouvrir\",\"Open\"]}" +
            ",{\"key\":\"UserThemeDefinition_btnOpenTheme_explain\",\"values\":[\"Ouvre un fichier de thème et l'applique.\",\"Opens a theme file and applies it.\"]}" +
            ",{\"key\":\"UserThemeDefinition_btnSaveTheme\",\"values\":[\"Enregistrer\",\"Save\"]}" +
            ",{\"key\":\"UserThemeDefinition_btnSaveTheme_explain\",\"values\":[\"Enregistre le thème édité dans un fichier.\",\"Saves the edited theme to a file.\"]}" +
            ",{\"key\":\"UserWriteAcceptance_UserMessage\",\"values\":[\"Les valeurs vont être écrites dans l'appareil. Continuer ?\",\"The values are about to be written to the device. Continue?\"]}]}";
    }
}
