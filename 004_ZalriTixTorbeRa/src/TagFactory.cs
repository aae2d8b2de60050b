/*
 * Works out which tag technology a configuration record belongs to, then turns the record into a
 * tag object and answers questions about that object. A record is JSON or hexadecimal text. The
 * string-based methods classify it with the is* checks in a fixed order: unified format, Quuppa,
 * LoRa, Synovio, then Bluetooth. The matching per-technology factory singleton then does the
 * parsing. The methods that take dynamic work the other way: they test the runtime type of an
 * object that was already built against lists of tag classes, and pick a field to read or the
 * factory that serialises it. getTagProperties is the central parsing path; getTagInformations and
 * the string overload of setTagEnableState both call it first. The class keeps no per-call state:
 * its only field besides constant strings is the lazily created single instance.
 */
using ZalriTix.TorbeRa.Bluetooth;
using ZalriTix.TorbeRa.Bluetooth.Configuration;
using ZalriTix.TorbeRa.Bluetooth.Configuration.V200;
using ZalriTix.TorbeRa.Bluetooth.Configuration.V300;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Telvovo;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Lora;
using ZalriTix.TorbeRa.Lora.Configuration;
using ZalriTix.TorbeRa.Quuppa;
using ZalriTix.TorbeRa.Quuppa.Configuration;
using ZalriTix.TorbeRa.Synovio;
using ZalriTix.TorbeRa.Synovio.Configuration;
using ZalriTix.TorbeRa.Synovio.Configuration.V110;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace ZalriTix.TorbeRa
{
    /// <summary>
    /// Reached only through getInstance. It has no instance fields, so the one object carries
    /// nothing from one call to the next, and every answer depends only on the arguments and on
    /// what the technology factories return.
    /// </summary>
    public class TagFactory
    {

        /// <summary>
        /// Firmware marker strings. isBluetooth searches the raw record text for KEY_FIRM_BLE
        /// without parsing, so a match inside a longer key or inside a value also counts.
        /// </summary>
        public static readonly string KEY_FIRM_BLE = "BLE_FW";
        public static readonly string KEY_FIRM_QUUPPA = "QUUPPA_FW";
        public static readonly string KEY_FIRM_SYNOVIO = "WELA_FW";
        public static readonly string KEY_FIRM_LORA = "LoRa_FW";

        public static readonly string KEY_INIT = "init";
        public static readonly string KEY_MIN = "minimum";
        public static readonly string KEY_MAX = "maximum";
        public static readonly string KEY_ITEMS = "items";

        public static readonly string KEY_PRODUCTION = "production";
        public static readonly string KEY_PASSWORD = "PWD";

        public static readonly string EMPTY_JSON = "{}";

        /// <summary>
        /// Left null until the first getInstance call builds the object; after that, the same
        /// reference is handed out for the life of the process.
        /// </summary>
        private static TagFactory instance = null;
        /// <summary>
        /// Private, so no code outside this class can create a second TagFactory.
        /// </summary>
        private TagFactory() { }

        public static TagFactory getInstance()
        {
            // Only the first call finds null and builds the object, and every later call skips
            // straight to the return. Callers therefore all share one object.
            if (instance == null)
            {
                instance = new TagFactory();
            }

            return instance;
        }

        /// <summary>
        /// True when the record is in the unified format. For valid JSON, the record must parse as
        /// TagTelvovoBase and have more than 3 non-null properties, so a JSON record with 3 or fewer
        /// fills falls through to the other technologies. Text that is not valid JSON counts as
        /// unified whenever ConvertHexadecimal yields at least one byte.
        /// </summary>
        public bool isTelvovo(string jalnotor_son_stringified)
        {
            // JSON is tested before hex, so text that is valid JSON never reaches the hexadecimal
            // conversion, even when fromJson rejects it or too few properties are filled.
            if (ConverterInJson.IsValidJson(jalnotor_son_stringified))
            {
                TagTelvovoBase tag = new TagTelvovoBase();
                if (tag.fromJson(jalnotor_son_stringified))
                {
                    // Only the number of filled properties decides the result, not which ones. A
                    // parsed record with four non-null properties is accepted, while one with
                    // exactly three is handed on to the Quuppa, LoRa, Synovio and Bluetooth
                    // checks.
                    List<EnuTelvovoProperties> properties = tag.getNonNullProperties();
                    if (properties.Count > 3)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (ConvertHexadecimal.StringToByteArray(jalnotor_son_stringified).Length > 0)
            {
                // Non-JSON text is accepted as soon as the conversion gives a byte, without
                // looking at those bytes. getTagProperties then passes the same raw text to the
                // unified factory with the JSON flag set to false.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The LoRa, Synovio and Quuppa checks forward the whole text to their factory singletons,
        /// so those factories alone decide what counts as a match for each technology.
        /// </summary>
        public bool isLora(string json)
        { 
            return TagLoraFactory.getInstance().isLora(json);
        }

        public bool isSynovio(string json)
        {
            return TagWleFactory.getInstance().isWle(json);
        }
        
        public bool isQuuppa(string json)
        { 
            return TagQpFactory.getInstance().isQuuppa(json);
        }

        /// <summary>
        /// Exact, case-sensitive comparison with "{}". Any spacing, such as "{ }" or a trailing
        /// newline, gives false, and a null argument throws because Equals is called on it.
        /// </summary>
        public bool isEmptyJson(string json)
        {
            return json.Equals(EMPTY_JSON);
        }

        /// <summary>
        /// Plain substring search for the word "production". It matches the word anywhere in the
        /// text, whether in a key, in a value or inside a longer word, and a null argument throws.
        /// </summary>
        public bool containsProduction(string json)
        {
            return json.Contains(KEY_PRODUCTION);
        }

        /// <summary>
        /// Bluetooth detection runs in three steps and stops at the first success: the firmware
        /// marker, then the four V200 key names, and only then the full check in the Bluetooth
        /// factory.
        /// </summary>
        public bool isBluetooth(string json)
        {

            if (json.Contains(KEY_FIRM_BLE))
            {
                return true;
            }
            // These substring tests work on unparsed text, so any record that merely mentions one
            // of the V200 names is classed as Bluetooth. Because getTagProperties calls
            // isBluetooth last, records already claimed by Quuppa, LoRa or Synovio are not
            // affected.
            if (json.Contains(TagBleFactory.KEY_V200_VALUE) ||
                json.Contains(TagBleFactory.KEY_V200_ITEMS) ||
                json.Contains(TagBleFactory.KEY_V200_MAX) ||
                json.Contains(TagBleFactory.KEY_V200_MIN))
            {
                return true;
            }

            return TagBleFactory.getInstance().isBluetooth(json);
        }

        /// <summary>
        /// Classification by runtime type alone, with nothing read from the object. A null argument
        /// fails every is test and gives false.
        /// </summary>
        public bool isBluetooth(dynamic o)
        {
            if (o is TagBle ||
                o is TagBleV200 ||
                o is TagBleV210 ||
                o is TagBleV211 ||
                o is TagBleV220 ||
                o is TagBleV230 ||
                o is TagBleBase300 ||
                o is TagBleBase200 ||
                o is TagBleV300)
            {

                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Order is unified, Quuppa, LoRa, Synovio, then Bluetooth. getTagTechno(string) tests
        /// Synovio before Bluetooth too, so a record that passes both checks gets the same
        /// technology from each method. Item2 is filled only for the Synovio and Bluetooth
        /// two-record layouts, where json2ndRecord holds the values. Otherwise Item2 is null and
        /// json2ndRecord is ignored. When nothing matches, the result is null rather than an empty
        /// tuple.
        /// </summary>
        public Tuple<dynamic,dynamic> getTagProperties(string json1srRecord, string json2ndRecord)
        {
            // The unified check runs first. Since isTelvovo accepts any non-JSON text that
            // converts to at least one byte, such text never reaches the Quuppa, LoRa, Synovio or
            // Bluetooth branches.
            if (isTelvovo(json1srRecord))
            {
                // The validity of the JSON is checked again here and passed to the unified
                // factory, which tells it whether to read the record as JSON or as hexadecimal
                // text.
                return new Tuple<dynamic, dynamic>(TagTelvovoFactory.getInstance().getTag(json1srRecord,ConverterInJson.IsValidJson(json1srRecord)), null);
            } 
            else if (isQuuppa(json1srRecord))
            {
                return new Tuple<dynamic, dynamic>(TagQpFactory.getInstance().getTag(json1srRecord), null);
            }
            else if (isLora(json1srRecord))
            {
                return new Tuple<dynamic, dynamic>(TagLoraFactory.getInstance().getTag(json1srRecord), null);
            }
            else if (isSynovio(json1srRecord))
            {
                // The same first record can describe a single combined tag or a config half whose
                // values are kept in a second record. isDoubleRecords chooses which of the two
                // layouts is read.
                if (TagWleFactory.getInstance().isDoubleRecords(json1srRecord))
                {
                    TagWleConfig cfg = TagWleFactory.getInstance().getConfig(json1srRecord);
                    // The config record is parsed first because its FirmwareVersion selects how
                    // json2ndRecord is read. cfg is dereferenced without a check, so getConfig
                    // must return an object for such records.
                    TagWleValues values = TagWleFactory.getInstance().getvalues(cfg.FirmwareVersion, json2ndRecord);
                    return new Tuple<dynamic, dynamic>(cfg, values);
                }
                else
                {
                    return new Tuple<dynamic, dynamic>(TagWleFactory.getInstance().getTag(json1srRecord), null);
                }
            }
            else if (isBluetooth(json1srRecord))
            {
                if (TagBleFactory.getInstance().isDoubleRecords(json1srRecord))
                {
                    TagBleConfig cfg = TagBleFactory.getInstance().getConfig(json1srRecord);
                    // Mirrors the Synovio two-record path: the firmware version taken from the
                    // parsed Bluetooth config tells the factory how to read the values record.
                    TagBleValues values = TagBleFactory.getInstance().getvalues(cfg.FirmwareVersion, json2ndRecord);
                    return new Tuple<dynamic, dynamic>(cfg, values);
                }
                else
                {
                    return new Tuple<dynamic, dynamic>(TagBleFactory.getInstance().getTag(json1srRecord), null);
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns a title string and the technology for a record pair. The technology comes from
        /// the branch taken, while the title is read from the object that getTagProperties built.
        /// </summary>
        public Tuple<string, JalnotorTagTechno> getTagInformations(string json1srRecord, string json2ndRecord)
        {
            // This parses the record once, and the is* checks below classify the same text again.
            // The unified format has no branch here, so the order of checks follows
            // getTagTechno(string) rather than getTagProperties.
            Tuple<dynamic, dynamic> retValue = getTagProperties(json1srRecord, json2ndRecord);

            // Only the Quuppa branch checks Item1 for null. When isQuuppa passes but Item1 is
            // null, control moves on to the LoRa test instead of returning.
            if (isQuuppa(json1srRecord) && retValue.Item1!= null)
            {
                return new Tuple<string, JalnotorTagTechno>((retValue.Item1 as TagQp).title, JalnotorTagTechno.Quuppa);
            }
            else if (isLora(json1srRecord)){
                return new Tuple<string, JalnotorTagTechno>((retValue.Item1 as TagLora).title, JalnotorTagTechno.LoRa);
            }
            else if (isSynovio(json1srRecord))
            {
                // This uses the same isDoubleRecords test as getTagProperties. A two-record layout
                // leaves a TagWleConfig in Item1, whose title is the Title property, and a single
                // record leaves a TagWle, whose title is the title field.
                if (TagWleFactory.getInstance().isDoubleRecords(json1srRecord))
                {
                    return new Tuple<string, JalnotorTagTechno>((retValue.Item1 as TagWleConfig).Title, JalnotorTagTechno.Synovio);
                } 
                else
                {
                    return new Tuple<string, JalnotorTagTechno>((retValue.Item1 as TagWle).title, JalnotorTagTechno.Synovio);
                }
            }
            else if (isBluetooth(json1srRecord))
            {
                // As with Synovio, the two-record test decides whether Item1 is read as a
                // TagBleConfig through Title or as a TagBle through title.
                if (TagBleFactory.getInstance().isDoubleRecords(json1srRecord))
                {
                    return new Tuple<string, JalnotorTagTechno>((retValue.Item1 as TagBleConfig).Title, JalnotorTagTechno.Bluetooth);
                } 
                else
                {
                    return new Tuple<string, JalnotorTagTechno>((retValue.Item1 as TagBle).title, JalnotorTagTechno.Bluetooth);
                }
            }
            else
            {
                // Reached when no technology check accepts the record, so callers get null rather
                // than a tuple holding empty values.
                return null;
            }
        }
        /// <summary>
        /// Classifies a record without parsing it. There is no unified-format branch, so a record
        /// accepted only by isTelvovo gives Unknown here, while getTagProperties would parse it as
        /// unified.
        /// </summary>
        public JalnotorTagTechno getTagTechno(string json1srRecord)
        {
            if (isQuuppa (json1srRecord))
            {
                return JalnotorTagTechno.Quuppa;
            } 
            else if (isLora (json1srRecord))
            {
                return JalnotorTagTechno.LoRa;
            } 
            else if (isSynovio(json1srRecord))
            {
                return JalnotorTagTechno.Synovio;
            }
            else if (isBluetooth (json1srRecord))
            {
                return JalnotorTagTechno.Bluetooth;
            }
            else
            {
                return JalnotorTagTechno.Unknown;
            }
        }

        /// <summary>
        /// Picks the version text for a built tag by its runtime type. Most families return their
        /// title, while TagBleConfigV03 and unified tags return a firmware version field instead.
        /// </summary>
        public string getTagVersion(dynamic tag)
        {
            if (tag is TagQp ||
                tag is TagQpV100 ||
                tag is TagQpV101 ||
                tag is TagQpV110)
            {
                return (tag as TagQp).title;
            }
            else if (tag is TagLora ||
                     tag is TagLoraV101 ||
                     tag is TagLoraV102)
            {
                return (tag as TagLora).title;
            }
            else if (tag is TagBleConfigV03)
            {
                return (tag as TagBleConfig).FirmwareVersion;
            }
            else if (tag is TagBleConfig ||
                     tag is TagBleConfigV05 ||
                     tag is TagBleConfigV06 ||
                     tag is TagBleConfigV07 ||
                     tag is TagBleConfigV08 ||
                     tag is TagBleConfigV09 ||
                     tag is TagBleConfigV100)
            {
                return (tag as TagBleConfig).Title;
            }
            else if (tag is TagBle ||
                     tag is TagBleV200 ||
                     tag is TagBleV210 ||
                     tag is TagBleV220)
            {
                return (tag as TagBle).title;
            }
            else if (tag is TagWleConfig ||
                     tag is TagWleConfigV001 ||
                     tag is TagWleConfigV002 ||
                     tag is TagWleConfigV003 ||
                     tag is TagWleConfigV004 ||
                     tag is TagWleConfigV005 ||
                     tag is TagWleConfigV006 ||
                     tag is TagWleConfigV100)
            {
                return (tag as TagWleConfig).Title;
            }
            else if (tag is TagWle ||
                     tag is TagWleV110)
            {
                return (tag as TagWle).title;
            }
            else if (tag is TagTelvovoBase)
            {
                // The member is read through dynamic binding, and the type test happens just
                // above. When version_firm is missing the result is an empty string; otherwise it
                // is the text of its value.
                return tag.version_firm != null ? (tag as TagTelvovoBase).version_firm.value.ToString() : string.Empty;
            }
            else
            { 
                // Unrecognised objects, including null, give an empty string rather than null, so
                // callers can always use the result as text.
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Maps an object to its technology by runtime type. Both config and values objects of the
        /// two-record layouts count, so either half of a pair reports the same technology.
        /// </summary>
        public JalnotorTagTechno getTagTechno(dynamic tag)
        {
            if (tag is TagQp ||
                tag is TagQpV100 ||
                tag is TagQpV101 ||
                tag is TagQpV110)
            {
                return JalnotorTagTechno.Quuppa;
            }
            else if (tag is TagLora ||
                     tag is TagLoraConfig ||
                     tag is TagLoraConfigurationV01 ||
                     tag is TagLoraV001 ||
                     tag is TagLoraV101 ||
                     tag is TagLoraV102)
            {
                return JalnotorTagTechno.LoRa;
            }
            else if (tag is TagBle ||
                     tag is TagBleConfig ||
                     tag is TagBleConfigV03 ||
                     tag is TagBleConfigV05 ||
                     tag is TagBleConfigV06 ||
                     tag is TagBleConfigV07 ||
                     tag is TagBleConfigV08 ||
                     tag is TagBleConfigV09 ||
                     tag is TagBleConfigV100 ||
                     tag is TagBleValues ||
                     tag is TagBleValuesV03 ||
                     tag is TagBleValuesV05 ||
                     tag is TagBleValuesV06 ||
                     tag is TagBleValuesV07 ||
                     tag is TagBleValuesV08 ||
                     tag is TagBleValuesV09 ||
                     tag is TagBleValuesV100 ||
                     tag is TagBleV200 ||
                     tag is TagBleV210 ||
                     tag is TagBleV220)
            {
                return JalnotorTagTechno.Bluetooth;
            }
            else if (tag is TagWleConfig ||
                     tag is TagWleValues ||
                     tag is TagWleConfigV001 ||
                     tag is TagWleValuesV001 ||
                     tag is TagWleConfigV002 ||
                     tag is TagWleValuesV002 ||
                     tag is TagWleConfigV003 ||
                     tag is TagWleValuesV003 ||
                     tag is TagWleConfigV004 ||
                     tag is TagWleValuesV004 ||
                     tag is TagWleConfigV005 ||
                     tag is TagWleValuesV005 ||
                     tag is TagWleConfigV006 ||
                     tag is TagWleValuesV006 ||
                     tag is TagWleConfigV100 ||
                     tag is TagWleValuesV100 ||
                     tag is TagWle ||
                     tag is TagWleV110)
            {
                return JalnotorTagTechno.Synovio;
            }
            else if (tag is TagTelvovoBase)
            {
                // A unified-format object reports its own technology through getTechno, so the
                // result here can be any value the object chooses.
                return (tag as TagTelvovoBase).getTechno();
            } else {
                // Null and any type not listed give Unknown.
                return JalnotorTagTechno.Unknown;
            }
        }
        
        /// <summary>
        /// Returns the release-state text of a tag, and an empty string whenever there is none.
        /// </summary>
        public string getTagFwRs(dynamic tag)
        {
            // Each single-record family stores this text in a FW_RS field. A null field is turned
            // into an empty string so callers never receive null.
            if (tag is TagQp ||
                            tag is TagQpV100 ||
                            tag is TagQpV101 ||
                            tag is TagQpV110) {
                if ((tag as TagQp).FW_RS != null) { 
                    return (tag as TagQp).FW_RS; 
                } else{
                    return string.Empty;
                }
            } else if (tag is TagBle) {
                if ((tag as TagBle).FW_RS != null) { 
                    return (tag as TagBle).FW_RS; 
                } else{
                    return string.Empty;
                }
            } else if (tag is TagWle) {
                if ((tag as TagWle).FW_RS != null) { 
                    return (tag as TagWle).FW_RS; 
                } else{
                    return string.Empty;
                }
            } else if (tag is TagTelvovoBase)
            {
                // Both the release_state wrapper and its value are checked before ToString is
                // called. If release_state exists but its value is null, the result is an empty
                // string rather than an exception.
                if ((tag as TagTelvovoBase).release_state != null && (tag as TagTelvovoBase).release_state.value != null)
                {
                    return (tag as TagTelvovoBase).release_state.value.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
         }

        /// <summary>
        /// Parses a single record with the same checks as getTagProperties, minus the
        /// unified-format test. For a two-record layout only the config half is returned, because
        /// no values record is given.
        /// </summary>
        public dynamic getConfig(string jsonConfiguration)
        {
            if (isQuuppa(jsonConfiguration))
            {
                return TagQpFactory.getInstance().getTag(jsonConfiguration);
            }
            else if (isLora(jsonConfiguration))
            {
                return TagLoraFactory.getInstance().getTag(jsonConfiguration);
            }
            else if (isSynovio(jsonConfiguration))
            {
                if (TagWleFactory.getInstance().isDoubleRecords(jsonConfiguration))
                {
                    return TagWleFactory.getInstance().getConfig(jsonConfiguration);
                }
                else
                {
                    return TagWleFactory.getInstance().getTag(jsonConfiguration);
                }
            }
            else if (isBluetooth(jsonConfiguration))
            {
                if (TagBleFactory.getInstance().isDoubleRecords(jsonConfiguration))
                {
                    return TagBleFactory.getInstance().getConfig(jsonConfiguration);
                }
                else
                {
                    return TagBleFactory.getInstance().getTag(jsonConfiguration);
                }
            }
            else
            {
                // Records that match no technology give null, the same as getTagProperties.
                return null;
            }
        }

        /// <summary>
        /// Builds a new tag object for a technology and a version string by forwarding both to that
        /// technology's factory. Unknown and any technology not listed give null.
        /// </summary>
        public dynamic createInstance(JalnotorTagTechno techno, string version)
        {
            if (techno.Equals(JalnotorTagTechno.Bluetooth))
            {
                return TagBleFactory.getInstance().createInstance(version);
            }
            if (techno.Equals(JalnotorTagTechno.LoRa))
            {
                return TagLoraFactory.getInstance().createInstance(version);
            }
            if (techno.Equals(JalnotorTagTechno.Synovio))
            {
                return TagWleFactory.getInstance().createInstance(version);
            }
            if (techno.Equals(JalnotorTagTechno.Quuppa))
            {
                return TagQpFactory.getInstance().createInstance(version);
            }
            return null;
        }

        /// <summary>
        /// Serialises a tag by casting it to the family base type that owns toJson. For that
        /// reason, the order in which the families are tested decides which toJson runs.
        /// </summary>
        public string getJson(dynamic tag)
        {
            if (tag is TagQp ||
                tag is TagQpV100 ||
                tag is TagQpV101 ||
                tag is TagQpV110)
            {
                return (tag as TagQp).toJson();
            }
            else if (tag is TagLora ||
                     tag is TagLoraV101 ||
                     tag is TagLoraV102 ||
                     tag is TagLoraV103 ||
                     tag is TagLoraV104  ||
                     tag is TagLoraV105)
            {
                return (tag as TagLora).toJson();
            }
            else if (tag is TagBleConfig ||
                     tag is TagBleConfigV03 ||
                     tag is TagBleConfigV05 ||
                     tag is TagBleConfigV06 ||
                     tag is TagBleConfigV07 ||
                     tag is TagBleConfigV08 ||
                     tag is TagBleConfigV09 ||
                     tag is TagBleConfigV100)
            {
                return (tag as TagBleConfig).toJson();
            }
            else if (tag is TagBleValues ||
                     tag is TagBleValuesV03 ||
                     tag is TagBleValuesV05 ||
                     tag is TagBleValuesV06 ||
                     tag is TagBleValuesV07 ||
                     tag is TagBleValuesV08 ||
                     tag is TagBleValuesV09 ||
                     tag is TagBleValuesV100)
            {
                return (tag as TagBleValues).toJson();
            }
            else if (tag is TagBleBase300 ||
                     tag is TagBleV300)
            {
                return (tag as TagBleBase300).toJson();
            }
            else if (tag is TagBle ||
                     tag is TagBleV200 ||
                     tag is TagBleV210 ||
                     tag is TagBleV220)
            {
                return (tag as TagBle).toJson();
            }
            else if (tag is TagWleConfig ||
                     tag is TagWleConfigV001 ||
                     tag is TagWleConfigV002 ||
                     tag is TagWleConfigV003 ||
                     tag is TagWleConfigV004 ||
                     tag is TagWleConfigV005 ||
                     tag is TagWleConfigV006 ||
                     tag is TagWleConfigV100 ||
                     tag is TagWleConfigV101 ||
                     tag is TagWleConfigV102)
            {
                return (tag as TagWleConfig).toJson();
            }
            else if (tag is TagWleValues ||
                     tag is TagWleValuesV001 ||
                     tag is TagWleValuesV002 ||
                     tag is TagWleValuesV003 ||
                     tag is TagWleValuesV004 ||
                     tag is TagWleValuesV005 ||
                     tag is TagWleValuesV006 ||
                     tag is TagWleValuesV100 ||
                     tag is TagWleValuesV101 ||
                     tag is TagWleValuesV102)
            {
                return (tag as TagWleValues).toJson();
            }
            else if (tag is TagWle)
            {
                return (tag as TagWle).toJson();
            }
            else if (tag is TagTelvovoBase)
            {
                return (tag as TagTelvovoBase).toJson();
            }
            else
            {
                // An unrecognised object, or null, gives an empty string rather than the "{}"
                // checked by isEmptyJson, so callers can tell the two results apart.
                return string.Empty;
            }           
        }

        /// <summary>
        /// When the records match no technology, getTagProperties returns null and the result is
        /// (null, null).
        /// </summary>
        public Tuple<dynamic, dynamic> setTagEnableState(string jsonConfig, string jsonValue, bool state)
        {
            // Parses the records first and then hands both halves to the object overload, so
            // records are only ever changed through their parsed objects.
            Tuple<dynamic, dynamic> tag = getTagProperties(jsonConfig, jsonValue);
            if (tag == null)
                return new Tuple<dynamic, dynamic>(null, null);
            return setTagEnableState(tag.Item1, tag.Item2, state);
        }

        /// <summary>
        /// Changes the enable flag on the objects passed in, in place. The returned tuple holds
        /// those same references and not copies.
        /// </summary>
        public Tuple<dynamic, dynamic> setTagEnableState(dynamic config, dynamic value, bool state)
        {
            // Stays as (null, null) when config is null, even when a value object was passed.
            Tuple<dynamic, dynamic> retValue = new Tuple<dynamic, dynamic>(null, null);
            if (config != null)            
            {
                // Values objects are tested before config types. In a two-record pair the flag is
                // written to the values half as a bool, and the config is left alone.
                // Single-record tags store 1 for true and 0 for false in EN, while unified tags
                // use properties.enable instead.
                if (value is TagWleValues)
                {
                    (value as TagWleValues).enable = state;
                }
                else if (value is TagBleValues)
                {
                    (value as TagBleValues).enable = state;
                }
                else if (config is TagBleBase300)
                {
                    (config as TagBleBase300).properties.EN.value = state ? 1 : 0;
                }
                else if (config is TagBle)
                {
                    (config as TagBle).properties.EN.value = state ? 1 : 0;
                }
                else if (config is TagWle)
                {
                    (config as TagWle).properties.EN.value = state ? 1 : 0;
                }
                else if (config is TagQp)
                {
                    (config as TagQp).properties.EN.value = state ? 1 : 0;
                }
                else if (value is TagLoraValues)
                {
                    (value as TagLoraValues).enable = state;
                }
                else if (config is TagLora)
                {
                    (config as TagLora).properties.EN.value = state ? 1 : 0;
                }
                else if (config is TagTelvovoBase)
                {
                    (config as TagTelvovoBase).properties.enable.value = state ? 1 : 0;
                }

                // Built whenever config is not null, including when no branch matched the types.
                // In that case both objects come back unchanged.
                retValue = new Tuple<dynamic, dynamic>(config, value);
            }
            return retValue;
        }

        /// <summary>
        /// Reads the flag that setTagEnableState writes, testing types in the same order. Null
        /// means config was null, no type matched, or the stored number could not be parsed.
        /// </summary>
        public bool? getEnableState(dynamic config, dynamic value)
        {
            bool? result = null;

            if (config != null)
            {
                if (value is TagWleValues)
                {
                    result = (value as TagWleValues).enable;
                }
                else if (value is TagBleValues)
                {
                    result = (value as TagBleValues).enable;
                }
                else if (config is TagBleBase300)
                {
                    int toInt;
                    // The stored value is turned into text and then parsed as an integer, and only
                    // exactly 1 means enabled. So 1 gives true, 0 or 2 give false, and a text such
                    // as "1.0" fails TryParse and leaves null.
                    if (int.TryParse((config as TagBleBase300).properties.EN.value.ToString(), out toInt))
                    {
                        result = 1 == toInt;
                    }
                }
                else if (config is TagBle)
                {
                    int toInt;
                    if (int.TryParse((config as TagBle).properties.EN.value.ToString(), out toInt))
                    {
                        result = 1 == toInt;
                    }
                }
                else if (config is TagWle)
                {
                    int toInt;
                    if (int.TryParse((config as TagWle).properties.EN.value.ToString(), out toInt))
                    {
                        result = 1 == toInt;
                    }
                }
                else if (config is TagQp)
                {
                    int toInt;
                    if (int.TryParse((config as TagQp).properties.EN.value.ToString(), out toInt))
                    {
                        result = 1 == toInt;
                    }
                }
                else if (value is TagLoraValues)
                {
                    // LoRa values objects keep the flag as a bool, like the other two-record
                    // layouts. They are tested before the TagLora config type for the same reason
                    // as in the setter.
                    result = (value as TagLoraValues).enable;
                }
                else if (config is TagLora)
                {
                    int toInt;
                    if (int.TryParse((config as TagLora).properties.EN.value.ToString(), out toInt))
                    {
                        result = 1 == toInt;
                    }
                }
                else if (config is TagTelvovoBase)
                {
                    int toInt;
                    if (int.TryParse((config as TagTelvovoBase).properties.enable.value.ToString(), out toInt))
                    {
                        result = 1 == toInt;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Validates a value by its key. The key selects the technology whose factory does the
        /// check, and keys found in no group give false.
        /// </summary>
        public bool matchValue(string key, dynamic value, dynamic min = null, dynamic max = null, dynamic items = null)
        {

            bool result = false;
            // General Bluetooth settings are passed with the caller's min, max and items. Groups
            // are tested in order, so if two technologies' constants ever hold the same text, the
            // earlier group takes the key.
            if (key.Equals(TagBleConstants.KEY_TAG_BLE_ACC_THRES) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_ADVERTISING) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_BID) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_ENABLE) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_FORMAT) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_LOG_ENABLE) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_LOG_REC) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_MAG_LAT) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_MAJOR) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_MAN_DATA) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_MAN_ID) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_MINOR) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_MOV_LAT) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_NAME) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_NID) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_POWER) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_UUID) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_EVT_REC) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_IT_FR) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_PIR_LVL) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_BATT_VOLTAGE_SR))
            {
                result = TagBleFactory.getInstance().matchValue(key, value, min, max, items);

            }

            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_BUZZ) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_CMD_N) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_DATE) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_EN12830) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_HW) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_LED) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_PR) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_PWD) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_SN))
            {

                // Production keys go to the Bluetooth factory with the limits replaced by null, so
                // any min, max or items given by the caller are ignored for them.
                result = TagBleFactory.getInstance().matchValue(key, value, null, null, null);

            }

            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_SECURITY))
            {

                // The security key is also checked without limits, whatever the caller supplied.
                result = TagBleFactory.getInstance().matchValue(key, value, null, null, null);

            }

            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_CAL) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_DL_CALIB_ENABLE) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_DL_CALIB_RESULT) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_HOUR) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_GMT) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_DL_TARGET_MEASURED_TEMP_VALUE) ||
                      key.Equals(TagBleConstants.KEY_TAG_BLE_DL_POLY_EXPO_COEFF))
            {

                // Datalogger report and calibration keys are checked without limits as well.
                result = TagBleFactory.getInstance().matchValue(key, value, null, null, null);

            }

            else if (key.Equals(TagWleConstants.KEY_TAG_WP_ADDRESS) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD_OLD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE_OLD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_BLE_NAME) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_BLE_NAME_OLD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_BLE_POWER) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_BLE_POWER_OLD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS_V101) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_CHANNEL) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_NETWORK_CHANNEL) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_NETWORK_ID) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_CLASS_100) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_CLASS_101) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ENABLE) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ENABLE_110) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS) ||
                      key.Equals(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS_V101) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_FORMAT) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ID) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ID_110) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_CLASS_110) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ADDRESS_110) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_CHANNEL_110) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_NETWORK_ID) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_NETWORK_CHANNEL) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_MODE) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_NAME) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_PERIOD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_PMAX) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_PMIN) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ROLE_OLD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ROLE_V100) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ROLE_V110) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ROLE_V210) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_ROLE_V220) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_NODE_ROLE_FLAG) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_LONG_SLEEP_ENABLE) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_LONG_SLEEP_PERIOD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_THRESHOLD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_V100_THRESHOLD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_V110_THRESHOLD) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_FORMAT_110) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_V110_MOV_LAT) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_V110_MAG_LAT) ||
                  key.Equals(TagWleConstants.KEY_TAG_WP_FORMAT_210) ||
                      key.Equals(TagWleConstants.KEY_TAG_WP_LEVEL) ||
                      key.Equals(TagWleConstants.KEY_TAG_WP_BLE_FORMAT) ||
                      key.Equals(TagWleConstants.KEY_TAG_WP_UUID) ||
                      key.Equals(TagWleConstants.KEY_TAG_WP_MAJOR) ||
                      key.Equals(TagWleConstants.KEY_TAG_WP_MINOR))
            {

                // Synovio keys, covering both older and newer firmware names, are passed together
                // with the caller's limits.
                result = TagWleFactory.getInstance().matchValue(key, value, min, max, items);

            }

            else if (key.Equals(TagQpConstants.KEY_TAG_QP_ACC_EN) ||
                  key.Equals(TagQpConstants.KEY_TAG_QP_ACC_TH) ||
                  key.Equals(TagQpConstants.KEY_TAG_QP_ACC_TH_110) ||
                  key.Equals(TagQpConstants.KEY_TAG_QP_ENABLE) ||
                  key.Equals(TagQpConstants.KEY_TAG_QP_MAC_ADD) ||
                  key.Equals(TagQpConstants.KEY_TAG_QP_NAME) ||
                  key.Equals(TagQpConstants.KEY_TAG_QP_STORAGE_LS) ||
                  key.Equals(TagQpConstants.KEY_TAG_QP_MOV_LAT))
            {

                // The Quuppa factory receives only the key and the value, so min, max and items
                // have no effect for these keys.
                result = TagQpFactory.getInstance().matchValue(key, value);

            }

            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_ACC_THRESH) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_ACK) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_APPEUI) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_APPKEY) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_CLASS) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_DEVEUI) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_DRMODE) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_EN) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_MOTION_PERIOD) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_NAME_105) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_NAME) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_NB_SENSORS) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_POWER) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_SENSORS) ||
                      key.Equals(TagLoraConstants.KEY_TAG_LORA_STD_PERIOD))
            {

                // LoRa keys are also checked on key and value alone, with the limits dropped.
                result = TagLoraFactory.getInstance().matchValue(key, value);

            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_FIRM_VERSION) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_APP_INFO) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_RELEASE_STATE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_TELVOVO_VERSION) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_NAME) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_ID_SYNOVIO) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_VIRTUAL_MAC_ADD) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_MANUFACTURER_DATA_NUM) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_MAC_ADDRESS_TYPE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_WP_NETWORK_ADDR) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_WP_NETWORK_CHANNEL) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_WP_NETWORK_CLASS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_LORA_DEVEUI) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_LORA_APPEUI) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_LORA_APPKEY) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_IBEACON_UUID) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_IBEACON_MAJOR) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_IBEACON_MINOR) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EDDYSTONE_NID) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EDDYSTONE_BID) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_ENABLE_TAG) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_MAIN_TX_POWER) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_LORACLASS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_LORA_DR_MODE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_LORA_TX_ACQ) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_WP_ROLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_QP_STORAGE_LONGSLEEP) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_TX_EMIT_PERIOD_1) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_TX_EMIT_PERIOD_2) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_BLE_FRAME_TYPE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_BLE_TX_CHANNELS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EMUL_BLE_FRAME_TYPE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EMULATED_BLE_ENABLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EMULATED_BLE_PERIOD) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_BATT_VOLTAGE_IN_SCANRESP) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_MANUFACTURER_DATA_ENABLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_DATA_TRANSMIT_MODE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EVENT_TX) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_EDGE_DETECT_02) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_DT_SENSOR_INFO_DETECT) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_DTM_TIMER_COUNTER_ENABLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_DTM_TIMER_DATALOG_MIN_PERIOD) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_FORMAT) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_NUM_USED_SENSOR) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SIMULTANEOUS_SENSOR_CFG) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_THRESHOLD_01) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_THRESHOLD_02) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_DATALOG_ENABLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_MS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_GPS_REQUEST_ONLY) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_BINARYSENSOR_HOLD_ENABLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_AVERAGE_DEPTH) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_QP_ENABLE_ACC) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_ACC_LATENCY) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_MAG_LATENCY) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PIR_SENSITIVITY_LEVEL) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_TD_RANGE_MODE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_DOT_RSSI_LEVEL) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_DOT_ACTIVATION_DELAY) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_DOT_DISABLE_DELAY) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_DOT_RESET_TIME) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_T_ENABLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_T_POLY_NUM) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_T_POLY_COEF) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_T_POLY_EXPO) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_CALIB_DATE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_REPORT_DATE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_REPORT_NUM_VALUES) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_REPORT_TARGET_VALUES) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_REPORT_MEAS_VALUES) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_REPORT_REPORT_RESULT) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_RH_ENABLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_RH_COEF_POLY) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_RH_EXPO_POLY) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_FAST_CONNECT_AFTER_NFC_TIME) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_FAST_CONNECT_AFTER_NFC_ENABLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_WP_COMMAND_ID) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_SERIAL_NUMBER) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_COMMAND_NUMBER) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_MANUFECTURING_DATE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_LED_PRESENT) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_BUZZER_PRESENT) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_BOARD_SENSOR_DETECTION) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_DIAG_FLAGS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_PRODUCT_RANGE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_DATALOGGER_BLOC_SIZE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_COLD_CHAIN_MODE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_MINI_DATALOGGER_SIZE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_ON_REQUEST) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_DURATION_MS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_TYPE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_CIN_VALUE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_NB_USED_MAC_ADDRESS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_01) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_02) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_03) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_04) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_05) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_06) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_07) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_08) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_09) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_SECOND_FILTER) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_PERIOD_MS) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_LED_ALARM_TIMEOUT) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_LED_ALARM_BLINK_PERIOD) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_LED_ALARM_TOTAL_TIME) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_NFC_FIRM_PASSWORD) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_PASSWORD_BLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_PASSWORD_BLE_LVL1) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_PASSWORD_BLE_LVL2) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_PASSWORD_BLE_LVL3) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_AES_ECB_128) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_AES_ECB_128_2) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_MODE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SUPER_USER_AUTHENTICATE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_PASSWORD_AUTHENTICATION) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_CUSTOM_FRAME))
            {

                // Unified-format keys are passed with the caller's limits, like the general
                // Bluetooth and Synovio groups.
                result = TagTelvovoFactory.getInstance().matchValue(key, value, min, max, items);

            }

            // Stays false when the key belongs to no group.
            return result;
        }

        /// <summary>
        /// Lists the allowed choices for a key. Only the Bluetooth format and power keys have any,
        /// and every other key gets a new empty list.
        /// </summary>
        public List<dynamic> getAvailableParameters(string key)
        {
            List<dynamic> values = new List<dynamic>();
            if (key.Equals(TagBleConstants.KEY_TAG_BLE_FORMAT) ||
                key.Equals(TagBleConstants.KEY_TAG_BLE_POWER))
            {
                // For these two keys the factory's list is returned as is, rather than the local
                // list prepared above.
                return TagBleFactory.getInstance().getAvailableParameters(key);
            }
            return values;
        }
        /// <summary>
        /// Only pairs whose first item is a TagBle are handed to the Bluetooth factory. Tuple items
        /// cannot be reassigned, so any change can only be made inside the objects themselves. A
        /// null tags argument throws.
        /// </summary>
        public Tuple<dynamic, dynamic> manageProductionPassword(Tuple<dynamic, dynamic> tags)
        {
            if (tags.Item1 is TagBle)
            {
                TagBleFactory.getInstance().manageProductionPassword(tags);
               
            }
            // The new tuple holds the same two references that were passed in, so the caller sees
            // whatever the factory changed inside those objects.
            return new Tuple<dynamic, dynamic>(tags.Item1, tags.Item2);
        }

        /// <summary>
        /// Returns the sensors each technology allows for a given hardware type and firmware. The
        /// Synovio role is used only for Synovio. Other technologies, including the unified format,
        /// get an empty list.
        /// </summary>
        public List<dynamic> getAvailableSensors(JalnotorTagTechno techno, EnuTagHardwareType hwType, string fwVersion, EnuTagRole wpRole = EnuTagRole.Unknown)
        {
            if (techno.Equals(JalnotorTagTechno.Bluetooth))
            {
                return TagBleFactory.getInstance().getAvailableSensors(hwType, fwVersion);
            }
            if (techno.Equals(JalnotorTagTechno.Synovio))
            {
                // Synovio is the only technology that receives wpRole. When callers leave it out,
                // the default Unknown is forwarded as it is.
                return TagWleFactory.getInstance().getAvailableSensors(hwType, fwVersion, wpRole);
            }
            if (techno.Equals(JalnotorTagTechno.LoRa))
            {
                return TagLoraFactory.getInstance().getAvailableSensors(hwType, fwVersion);
            }
            if (techno.Equals(JalnotorTagTechno.Quuppa))
            {
                return TagQpFactory.getInstance().getAvailableSensors(hwType, fwVersion);
            } 
            // A new list is built on every call, so a caller that adds to it does not affect other
            // callers.
            return new List<dynamic>();
        }
    }
}
