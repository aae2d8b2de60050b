/*
 * Holds every translated user-interface text as one JSON document in a string: a "langages" object
 * that lists the language codes and names English as the initial one, and a "translations" array
 * of key and values pairs. Keys are grouped by prefix: generic buttons, advertised sensor values,
 * Bluetooth tag formats, LoRa tag formats and tag roles. The string is joined from literals, and
 * each entry after the first line starts with its own comma, so a new entry must keep that leading
 * comma and stay before the closing "]}" of the last literal. A new language needs a code in
 * "items" and a value at the same position in every "values" array.
 */
namespace ZalriTix.Translation
{
    /// <summary>
    /// The constructor does nothing; the dictionary lives only in the static string.
    /// </summary>
    public class DictionnaryTranslation
    {
        /// <summary>
        /// Each "values" array follows the order of "langages.items": French first, then English.
        /// </summary>
        public static readonly string JSON_TRANSLATION_DICTIONNAY = "{\"langages\":{\"items\":[\"fr-FR\",\"en-EN\"],\"init\":\"en-EN\"},\"translations\":[{\"key\":\"Generic_OK\",\"values\":[\"Ok\",\"Ok\"]},{\"key\":\"Generic_Cancel\",\"values\":[\"Annuler\",\"Cancel\"]},{\"key\":\"Generic_Unknown\",\"values\":[\"Inconnue\",\"Unknown\"]},{\"key\":\"Empty\",\"values\":[\"\",\"\"]}" +
            ",{\"key\":\"AdvertisingValue_Analog\",\"values\":[\"Entrée analogique\",\"Analog Input\"]}" +
            ",{\"key\":\"AdvertisingValue_Ang\",\"values\":[\"Angle gyroscope\",\"Gyroscope Angle\"]}" +
            ",{\"key\":\"AdvertisingValue_Battery\",\"values\":[\"Niveau de batterie\",\"Battery Level\"]}" +
            ",{\"key\":\"AdvertisingValue_Current\",\"values\":[\"Courant\",\"Current\"]}" +
            ",{\"key\":\"AdvertisingValue_DTM_Time\",\"values\":[\"Temps DTM\",\"DTM Time\"]}" +
            ",{\"key\":\"AdvertisingValue_Dot_ACTIVATOR\",\"values\":[\"Activateur DOT\",\"DOT Activator\"]}" +
            ",{\"key\":\"AdvertisingValue_Dot_Brake\",\"values\":[\"Freinage DOT\",\"DOT Brake\"]}" +
            ",{\"key\":\"AdvertisingValue_Dot_Mov\",\"values\":[\"Mouvement DOT\",\"DOT Movement\"]}" +
            ",{\"key\":\"AdvertisingValue_Dot_Rssi\",\"values\":[\"RSSI DOT\",\"DOT RSSI\"]}" +
            ",{\"key\":\"AdvertisingValue_HealthThermo\",\"values\":[\"Température santé\",\"Health Temperature\"]}" +
            ",{\"key\":\"AdvertisingValue_Humidity\",\"values\":[\"Valeur d'humidité\",\"Humidity Value\"]}" +
            ",{\"key\":\"AdvertisingValue_MagOrMov\",\"values\":[\"Magnétisme ou mouvement\",\"Magnetic or Movement\"]}" +
            ",{\"key\":\"AdvertisingValue_MagOrMov_Counter\",\"values\":[\"Compteur\",\"Counter\"]}" +
            ",{\"key\":\"AdvertisingValue_MagOrMov_Level\",\"values\":[\"Niveau\",\"Level\"]}" +
            ",{\"key\":\"AdvertisingValue_Proxir_Distance\",\"values\":[\"Distance PROXIR\",\"PROXIR Distance\"]}" +
            ",{\"key\":\"AdvertisingValue_Proxir_Integrity\",\"values\":[\"Intégrité PROXIR\",\"PROXIR Integrity\"]}" +
            ",{\"key\":\"AdvertisingValue_TagType\",\"values\":[\"Type de tag\",\"Tag Type\"]}" +
            ",{\"key\":\"AdvertisingValue_Thermometer\",\"values\":[\"Valeur de température\",\"Temperature Value\"]}" +
            ",{\"key\":\"AdvertisingValue_Voltage\",\"values\":[\"Tension\",\"Voltage\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Ang\",\"values\":[\"Gyroscope le pitch/roll en degrés\",\"Gyroscope pitch/roll in degrees\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_At\",\"values\":[\"Autonomous Tag\",\"Autonomous Tag\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_DigiIn\",\"values\":[\"Digital Input à 0 ou 1\",\"Digital Input at 0 or 1\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_DigiOut\",\"values\":[\"Digital Output à 0 ou 1\",\"Digital Output at 0 or 1\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Dot\",\"values\":[\"DOT\",\"DOT\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Humidity\",\"values\":[\"Humidité en % HR\",\"Humidity in % RH\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Identification\",\"values\":[\"Le Tag envoie des valeurs d'identification\",\"The tag sends identification values\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_InAn\",\"values\":[\"Analog Input (0 à 3.3V)\",\"Analog Input (0 to 3.3V)\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_InTor\",\"values\":[\"Entrée TOR\",\"Digital Input\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Mag\",\"values\":[\"Mode Magnétisme\",\"Magnetic Mode\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_MagOrMov\",\"values\":[\"Mode Magnétisme ou Mouvement\",\"Magnetic or Movement Mode\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Mov\",\"values\":[\"Mode Mouvement\",\"Movement Mode\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_NA\",\"values\":[\"Non disponible\",\"Not available\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_NoSensor\",\"values\":[\"Sans capteur\",\"No sensor\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_OutTor\",\"values\":[\"Sortie TOR\",\"Digital Output\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Pir\",\"values\":[\"PIR (un évènement détecté)\",\"PIR (one event detected)\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Proxir\",\"values\":[\"PROXIR\",\"PROXIR\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Rht\",\"values\":[\"Température et humidité en °C et % HR\",\"Temperature and humidity in °C and % RH\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_T_EN\",\"values\":[\"Température EN12830 en °C\",\"EN12830 temperature in °C\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_T_Probe\",\"values\":[\"Sonde de température en °C\",\"Temperature probe in °C\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_TD\",\"values\":[\"Température déportée en °C\",\"Remote temperature in °C\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_TD_EN\",\"values\":[\"Température déportée EN12830 en °C\",\"EN12830 remote temperature in °C\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Temperature\",\"values\":[\"Température en °C\",\"Temperature in °C\"]}" +
            ",{\"key\":\"TagBleFormatTranslate_Touch\",\"values\":[\"Touch\",\"Touch\"]}" +
            ",{\"key\":\"TagLoraFormatTranslate_Home\",\"values\":[\"Home\",\"Home\"]}" +
            ",{\"key\":\"TagLoraFormatTranslate_Id\",\"values\":[\"ID\",\"ID\"]}" +
            ",{\"key\":\"TagLoraFormatTranslate_Temp\",\"values\":[\"°C\",\"°C\"]}" +
            ",{\"key\":\"TagLoraFormatTranslate_nTrack\",\"values\":[\"Track\",\"Track\"]}" +
            ",{\"key\":\"TagRoleTranslate_NonRouter\",\"values\":[\"NON Routeur Permanent\",\"Permanent NON Router\"]}" +
            ",{\"key\":\"TagRoleTranslate_NonRouterAutoMode\",\"values\":[\"NON Routeur Mode Auto\",\"NON Router Auto Mode\"]}" +
            ",{\"key\":\"TagRoleTranslate_NonRouterLowLatency\",\"values\":[\"NON Routeur Faible Latence\",\"NON Router Low Latency\"]}" +
            ",{\"key\":\"TagRoleTranslate_Router\",\"values\":[\"Routeur Permanent\",\"Permanent Router\"]}" +
            ",{\"key\":\"TagRoleTranslate_RouterAutoMode\",\"values\":[\"Routeur Mode Auto\",\"Router Auto Mode\"]}" +
            ",{\"key\":\"TagRoleTranslate_RouterLowLatency\",\"values\":[\"Routeur Faible Latence\",\"Router Low Latency\"]}" +
            ",{\"key\":\"TagRoleTranslate_SimpleTag\",\"values\":[\"Simple Tag\",\"Simple Tag\"]}]}";

        /// <summary>
        /// An instance holds no data, so the JSON is read through the static field by class name
        /// and no instance is needed to reach it.
        /// </summary>
        public DictionnaryTranslation()
        {

        }
    }
}
