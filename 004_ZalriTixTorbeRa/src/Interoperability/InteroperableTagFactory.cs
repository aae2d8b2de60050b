/*
 * Converts device tag objects (Telvovo, Bluetooth V200 and V300, Synovio, LoRa, Quuppa) to and
 * from a shared JalnotorBaseTag, and converts configuration entries (JsonField or ObjectValue) to
 * and from JalnotorPropertyObject properties. GetBaseTag picks a wrapper by the tag's runtime
 * type. GetFromBaseTag picks the reverse wrapper from the header's Telvovo version, application
 * info and firmware string. The remaining helpers rescale a property's value, init, minimum,
 * maximum and, for some, items: seconds to and from milliseconds, a hex acceleration threshold to
 * and from an int, and a hex Synovio id to an int. Every public method is static and shares no
 * state; the singleton instance has no fields of its own.
 */
using JalnotorSoftwareCommon.Model.Users;
using ZalriTix.JalnotorBase.Common.Page;
using ZalriTix.TorbeRa.Bluetooth;
using ZalriTix.TorbeRa.Bluetooth.Configuration.V200;
using ZalriTix.TorbeRa.Bluetooth.Configuration.V300;
using ZalriTix.TorbeRa.Common.Items;
using ZalriTix.TorbeRa.Common.Jobs;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Telvovo;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Interoperability.Model;
using ZalriTix.TorbeRa.Interoperability.Wrapper;
using ZalriTix.TorbeRa.Lora;
using ZalriTix.TorbeRa.Lora.Configuration;
using ZalriTix.TorbeRa.Quuppa;
using ZalriTix.TorbeRa.Quuppa.Configuration;
using ZalriTix.TorbeRa.Synovio;
using ZalriTix.TorbeRa.Synovio.Configuration;
using ZalriTix.TorbeRa.Synovio.Configuration.V110;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZalriTix.TorbeRa.Interoperability
{
    /// <summary>
    /// Class that creates the interoperable properties and tags. 
    /// </summary>
    public class InteroperableTagFactory
    {
        /// <summary>
        /// Keys matched by getPropertyTypeFromString with case-sensitive Equals. "float" maps to
        /// Double, and any other string, including "str" and "Bool", maps to String.
        /// </summary>
        public const string STR_KEY_BOOL = "bool";
        public const string STR_KEY_INT = "int";
        public const string STR_KEY_FLOAT = "float";
        public const string STR_KEY_STRING = "str";

        /// <summary>
        /// Set on the first call to getInstance and then returned unchanged by every later call.
        /// </summary>
        private static InteroperableTagFactory instance = null;

        /// <summary>
        /// A private constructor to create an instance of the class.
        /// </summary>
        private InteroperableTagFactory() { }

        /// <summary>
        /// Method that returns the current instance of the class.
        /// </summary>
        /// <returns></returns>
        public static InteroperableTagFactory getInstance()
        {
            if (instance == null)
            {
                instance = new InteroperableTagFactory();
            }
            return instance;
        }

        /// <summary>
        /// Method that returns the specific property type from an object.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static PropertyType getPropertyTypeFromObject(Object o)
        {
            // Boolean is tested first. All eight integral types map to Int, and Single and Double
            // map to Double. Anything else falls to String, including decimal, char, strings and
            // null, because every "is" test is false for null.
            if (o is Boolean)
            {
                return PropertyType.Bool;
            }
            else if (o is Byte || o is SByte || o is Int16 || o is Int32 || o is Int64 || o is UInt16 || o is UInt32 || o is UInt64)
            {
                return PropertyType.Int;
            }
            else if (o is Single || o is Double)
            {
                return PropertyType.Double;
            }
            else
            {
                return PropertyType.String;
            }
        }

        /// <summary>
        /// Method that returns the property type from a string.
        /// </summary>
        /// <param name="strType"></param>
        /// <returns></returns>
        public static PropertyType getPropertyTypeFromString(String strType)
        {
            // Calls Equals on strType, so a null strType throws NullReferenceException instead of
            // falling to String.
            if (strType.Equals(STR_KEY_BOOL))
            {
                return PropertyType.Bool;
            }
            else if (strType.Equals(STR_KEY_INT))
            {
                return PropertyType.Int;
            }
            else if (strType.Equals(STR_KEY_FLOAT))
            {
                return PropertyType.Double;
            }
            else
            {
                return PropertyType.String;
            }
        }

        /// <summary>
        /// Method that returns the interoperable property using a not interoperable json field.
        /// </summary>
        /// <param name="field"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public static JalnotorPropertyObject getPropertyFromJsonField(JsonField field, EnuUserType user)
        {
            // The type comes from the runtime type of field.value, so a null value yields
            // PropertyType.String even when the field holds numeric limits.
            JalnotorPropertyObject aux = new JalnotorPropertyObject();
            // Setting common components.
            aux.type = getPropertyTypeFromObject(field.value);
            aux.value = field.value;
            aux.minimum = field.minimum;
            aux.maximum = field.maximum;
            // A null or empty items list leaves aux.items at its default. Otherwise a new list
            // gets the same element references, so later changes to field.items do not reach the
            // property.
            if (field.items != null && field.items.Count > 0)
            {
                aux.items = new List<object>();
                foreach (Object i in field.items)
                {
                    aux.items.Add(i);
                }
            }
            aux.init = field.init;
            aux.user = user;
            return aux;
        }

        /// <summary>
        /// Method that returns the interoperable property using a not interoperable config object and value.
        /// </summary>
        /// <param name="config"></param>
        /// <param name="value"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public static JalnotorPropertyObject getPropertyFromJsonField(ObjectValue config, object value, EnuUserType user)
        {
            // Returns null when either argument is null, so callers must check the result before
            // use.
            if (value != null && config != null)
            {
                JalnotorPropertyObject aux = new JalnotorPropertyObject();
                // Setting common components.
                aux.type = getPropertyTypeFromString(config.type);
                aux.value = value;
                // Only an IntegerValue config supplies minimum and maximum. For other configs they
                // keep the JalnotorPropertyObject defaults.
                if (config is IntegerValue)
                {
                    aux.minimum = (config as IntegerValue).minimum;
                    aux.maximum = (config as IntegerValue).maximum;
                }
                if (config.enumeration != null && config.enumeration.Count > 0)
                {
                    aux.items = new List<object>();
                    foreach (Object i in config.enumeration)
                    {
                        aux.items.Add(i);
                    }
                }
                aux.init = config.default_value;
                aux.user = user;
                return aux;
            }
            return null;
        }

        /// <summary>
        /// Method that returns the not interoperable json field using a interoperable property.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static JsonField getJsonFieldFromProperty(JalnotorPropertyObject property)
        {
            // Reverse of getPropertyFromJsonField. Type and user have no JsonField counterpart and
            // are dropped, and each null source member leaves the JsonField default in place.
            JsonField aux = new JsonField();

            if (property.init != null)
            {
                aux.init = property.init;
            }

            if (property.minimum != null)
            {
                aux.minimum = property.minimum;
            }

            if (property.maximum != null)
            {
                aux.maximum = property.maximum;
            }

            if (property.value != null)
            {
                aux.value = property.value;
            }

            // An empty but non-null items list is copied as an empty list here.
            // getPropertyFromJsonField leaves items unset in that case, so a round trip can change
            // an empty list into an unset one.
            if (property.items != null)
            {
                aux.items = new List<object>();
                foreach (Object i in property.items)
                {
                    aux.items.Add(i);
                }
            }

            return aux;
        }

        /// <summary>
        /// Method that returns a time in miliseconds as int from seconds.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static JalnotorPropertyObject getTimeMs(JalnotorPropertyObject property)
        {
            // The result is always typed Int and keeps the source user. If the source is neither
            // Int nor Double, only type and user are set, and every other member keeps its
            // default.
            JalnotorPropertyObject aux = new JalnotorPropertyObject();
            aux.type = PropertyType.Int;
            aux.user = property.user;
            if (property.type.Equals(PropertyType.Int) || property.type.Equals(PropertyType.Double))
            {
                // Each member is parsed from its ToString text with Double.TryParse under the
                // current culture. Members that fail to parse stay unset rather than throwing.
                if (property.value != null && Double.TryParse(property.value.ToString(), out double value))
                {
                    // Example: 1.5 s gives 1500. Convert.ToInt32 rounds to the nearest integer,
                    // with ties going to the even value, instead of truncating. Inputs above about
                    // 2147483.647 s exceed int range and throw OverflowException.
                    aux.value = Convert.ToInt32(value * 1000);
                }
                if (property.init != null && Double.TryParse(property.init.ToString(), out double init))
                {
                    aux.init = Convert.ToInt32(init * 1000);
                }
                if (property.minimum != null && Double.TryParse(property.minimum.ToString(), out double minimum))
                {
                    aux.minimum = Convert.ToInt32(minimum * 1000);
                }
                if (property.maximum != null && Double.TryParse(property.maximum.ToString(), out double maximum))
                {
                    aux.maximum = Convert.ToInt32(maximum * 1000);
                }
                // Items that are null or do not parse are skipped, so the converted list can be
                // shorter than the source and its positions can shift.
                if (property.items != null)
                {
                    aux.items = new List<object>();
                    foreach (object i in property.items)
                    {
                        if (i != null && Double.TryParse(i.ToString(), out double iAux))
                        {
                            aux.items.Add(Convert.ToInt32(iAux * 1000));
                        }
                    }
                }
            }
            return aux;
        }

        /// <summary>
        /// Method that returns a time in seconds as int from miliseconds.
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static JsonField getTimeSecondsInt(JsonField field)
        {
            // Milliseconds back to whole seconds. Every member must parse as Int32, so text such
            // as "1500.0" or a stored double fails and that member stays unset.
            JsonField aux = new JsonField();

            if (field.value != null && Int32.TryParse(field.value.ToString(), out int value))
            {
                // Integer division truncates toward zero: 1500 gives 1, 999 gives 0, and -1500
                // gives -1. Convert.ToInt32 on the already-int result changes nothing.
                aux.value = Convert.ToInt32(value / 1000);
            }
            if (field.init != null && Int32.TryParse(field.init.ToString(), out int init))
            {
                aux.init = Convert.ToInt32(init / 1000);
            }
            if (field.minimum != null && Int32.TryParse(field.minimum.ToString(), out int minimum))
            {
                aux.minimum = Convert.ToInt32(minimum / 1000);
            }
            if (field.maximum != null && Int32.TryParse(field.maximum.ToString(), out int maximum))
            {
                aux.maximum = Convert.ToInt32(maximum / 1000);
            }
            // Unparsable or null items are dropped, as in getTimeMs.
            if (field.items != null)
            {
                aux.items = new List<object>();
                foreach (Object i in field.items)
                {
                    if (i != null && Int32.TryParse(i.ToString(), out int iAux))
                    {
                        aux.items.Add(Convert.ToInt32(iAux / 1000));
                    }
                }
            }
            return aux;
        }

        /// <summary>
        /// Method that returns a time in seconds as double from miliseconds.
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static JsonField getTimeSecondsDouble(JsonField field)
        {
            // Same Int32 parsing rules as getTimeSecondsInt, but the result keeps the fraction. It
            // is the inverse of getTimeMs for values with at most millisecond precision: 1.5 s
            // gives 1500, and 1500 gives 1.5.
            JsonField aux = new JsonField();

            if (field.value != null && Int32.TryParse(field.value.ToString(), out int value))
            {
                // Dividing by the double 1000.0 avoids integer division. Example: 1234 gives
                // 1.234, where the int version would give 1.
                aux.value = Convert.ToDouble(value / 1000.0);
            }
            if (field.init != null && Int32.TryParse(field.init.ToString(), out int init))
            {
                aux.init = Convert.ToDouble(init / 1000.0);
            }
            if (field.minimum != null && Int32.TryParse(field.minimum.ToString(), out int minimum))
            {
                aux.minimum = Convert.ToDouble(minimum / 1000.0);
            }
            if (field.maximum != null && Int32.TryParse(field.maximum.ToString(), out int maximum))
            {
                aux.maximum = Convert.ToDouble(maximum / 1000.0);
            }
            if (field.items != null)
            {
                aux.items = new List<object>();
                foreach (Object i in field.items)
                {
                    if (i != null && Int32.TryParse(i.ToString(), out int iAux))
                    {
                        // Items that are null or are not Int32 text are skipped.
                        aux.items.Add(Convert.ToDouble(iAux / 1000.0));
                    }
                }
            }
            return aux;
        }

        /// <summary>
        /// Method that returns the acceleration threshold as int from an hex string.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static JalnotorPropertyObject getAccThreshInt(JalnotorPropertyObject property)
        {
            // Converts only when the source type is String. Otherwise just type Int and the user
            // are set. Items are never converted, so aux.items stays at its default.
            JalnotorPropertyObject aux = new JalnotorPropertyObject();
            aux.type = PropertyType.Int;
            aux.user = property.user;
            if (property.type.Equals(PropertyType.String))
            {
                // NumberStyles.HexNumber takes bare hex digits such as "0010". A "0x" prefix fails
                // to parse and leaves the member unset.
                if (property.value != null && Int32.TryParse(property.value.ToString(), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out int value))
                {
                    // Hex "0100" (256) is special-cased to 1000, and every other value is
                    // multiplied by 4, so "0010" (16) gives 64. "00FA" (250) also gives 1000, the
                    // same result as "0100".
                    aux.value = (value == 256 ? 1000 : value * 4);
                }
                if (property.init != null && Int32.TryParse(property.init.ToString(), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out int init))
                {
                    aux.init = (init == 256 ? 1000 : init * 4);
                }
                if (property.minimum != null && Int32.TryParse(property.minimum.ToString(), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out int minimum))
                {
                    aux.minimum = (minimum == 256 ? 1000 : minimum * 4);
                }
                if (property.maximum != null && Int32.TryParse(property.maximum.ToString(), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out int maximum))
                {
                    aux.maximum = (maximum == 256 ? 1000 : maximum * 4);
                }
            }
            return aux;
        }

        /// <summary>
        /// Method that returns the acceleration threshold as an hex string from an int.
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static JsonField getAccThreshString(JsonField field)
        {
            // Inverse of getAccThreshInt for value, init, minimum and maximum. Items are not
            // carried over, and type and user have no JsonField counterpart.
            JsonField aux = new JsonField();

            if (field.value != null && Int32.TryParse(field.value.ToString(), out int value))
            {
                // 1000 maps back to "0100". Any other value is divided by 4 with truncation and
                // written as at least four uppercase hex digits: 64 gives 16, which gives "0010",
                // and 65 also gives "0010". A threshold that started as "00FA" returns as "0100".
                aux.value = (value == 1000 ? "0100" : (value / 4).ToString("X4"));
            }
            if (field.init != null && Int32.TryParse(field.init.ToString(), out int init))
            {
                aux.init = (init == 1000 ? "0100" : (init / 4).ToString("X4"));
            }
            if (field.minimum != null && Int32.TryParse(field.minimum.ToString(), out int minimum))
            {
                aux.minimum = (minimum == 1000 ? "0100" : (minimum / 4).ToString("X4"));
            }
            if (field.maximum != null && Int32.TryParse(field.maximum.ToString(), out int maximum))
            {
                aux.maximum = (maximum == 1000 ? "0100" : (maximum / 4).ToString("X4"));
            }
            return aux;
        }

        /// <summary>
        /// Method that returns the synovio id as int from an string hex.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static JalnotorPropertyObject getSynovioInt(JalnotorPropertyObject property)
        {
            // Parses value, init and items from hex with no scaling, so "1A" gives 26. Minimum and
            // maximum are not carried, and a source that is not String yields only type and user.
            JalnotorPropertyObject aux = new JalnotorPropertyObject();
            aux.type = PropertyType.Int;
            aux.user = property.user;
            if (property.type.Equals(PropertyType.String))
            {
                if (property.value != null && Int32.TryParse(property.value.ToString(), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out int value))
                {
                    aux.value = value;
                }
                if (property.init != null && Int32.TryParse(property.init.ToString(), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out int init))
                {
                    aux.init = init;
                }
                if (property.items != null)
                {
                    aux.items = new List<object>();
                    foreach (object i in property.items)
                    {
                        // Items that are null or not valid hex are skipped.
                        if (i != null && Int32.TryParse(i.ToString(), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out int iAux))
                        {
                            aux.items.Add(iAux);
                        }
                    }
                }
            }
            return aux;
        }

        #region BASE

        /// <summary>
        /// Method that returns the interoperable base tag from a not interoperable tag.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static JalnotorBaseTag GetBaseTag(Object tag)
        {
            // The branches are tested in order and the first matching type wins. A null or
            // unrecognised tag falls through and returns null.
            if (tag is TagTelvovoBase)
            {
                return InteroperableTagTelvovoWrapper.GetBaseTag(tag as TagTelvovoBase);
            }
            else if (tag is TagBleBase300)
            {
                return InteroperableTagBluetoothWrapper.GetBaseTag(tag as TagBleBase300);
            }
            else if (tag is TagBleBase200)
            {
                return InteroperableTagBluetoothWrapper.GetBaseTag(tag as TagBleBase200);
            }
            else if (tag is TagWle)
            {
                return InteroperableTagSynovioWrapper.GetBaseTag(tag as TagWle);
            }
            else if (tag is TagLora)
            {
                return InteroperableTagLoraWrapper.GetBaseTag(tag as TagLora);
            }
            else if (tag is TagQp)
            {
                return InteroperableTagQuuppaWrapper.GetBaseTag(tag as TagQp);
            }
            else if (tag is Tuple<object, object> && (tag as Tuple<object, object>).Item1 is TagWleConfig && (tag as Tuple<object, object>).Item2 is TagWleValues)
            {
                return InteroperableTagSynovioWrapper.GetBaseTag((tag as Tuple<object, object>).Item1 as TagWleConfig, (tag as Tuple<object, object>).Item2 as TagWleValues);
            }
            return null;
        }

        /// <summary>
        /// Method that returns the interoperable tag from a interoperable base tag.
        /// </summary>
        /// <param name="tagBase"></param>
        /// <returns></returns>
        public static Object GetFromBaseTag(JalnotorBaseTag tagBase)
        {
            // Returns null when tagBase or its header is null. The branches below also read
            // header.applicationInfo through Equals, so a header with a null applicationInfo and
            // no Telvovo version throws here.
            if (tagBase != null && tagBase.header != null)
            {
                // The Telvovo version is checked before the application type, so a header that
                // carries it is always treated as Telvovo, whatever its applicationInfo says.
                if (tagBase.header.versionTelvovo != null)
                {
                    return InteroperableTagTelvovoWrapper.GetTelvovoFromBaseTag(tagBase);
                }
                else if (tagBase.header.applicationInfo.Equals(ApplicationInfo.bluetoothApp1) && tagBase.header.versionFirmware != null)
                {
                    // Version 3 is matched by prefix against the short form of KEY_VERSION_3_0_0,
                    // so any firmware string that starts with it goes to the V300 converter.
                    if (tagBase.header.versionFirmware.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_3_0_0)))
                    {
                        return InteroperableTagBluetoothWrapper.GetBle300FromBaseTag(tagBase);
                    }
                    else if (tagBase.header.versionFirmware.Equals(TagBleFactory.KEY_VERSION_2_0_0) || tagBase.header.versionFirmware.Equals(TagBleFactory.KEY_VERSION_2_1_0) || tagBase.header.versionFirmware.Equals(TagBleFactory.KEY_VERSION_2_1_1) || tagBase.header.versionFirmware.Equals(TagBleFactory.KEY_VERSION_2_1_2) || tagBase.header.versionFirmware.Equals(TagBleFactory.KEY_VERSION_2_2_0) || tagBase.header.versionFirmware.Equals(TagBleFactory.KEY_VERSION_2_3_0))
                    {
                        return InteroperableTagBluetoothWrapper.GetBle200FromBaseTag(tagBase);
                    }
                }
                else if (tagBase.header.applicationInfo.Equals(ApplicationInfo.synovioApp1) || tagBase.header.applicationInfo.Equals(ApplicationInfo.synovioAppStack4))
                {
                    // Only the listed Synovio firmware keys are accepted. The first list goes to
                    // the current converter and the second, ID/SENSORS set goes to the old one.
                    // Any other version returns null.
                    if (tagBase.header.versionFirmware != null)
                    {
                        if (tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_2_0_0) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_2_1_0) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_2_1_1) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_2_1_2) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_2_2_0) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_2_2_1) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_2_2_2) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_2_2_4) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_1_1_0))
                        {
                            return InteroperableTagSynovioWrapper.GetWleFromBaseTag(tagBase);
                        }
                        else if (tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_0_0_6_ID) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_0_0_6_SENSORS) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_1_0_0_ID) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_1_0_1_ID) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_1_0_2_ID) || tagBase.header.versionFirmware.Equals(TagWleFactory.KEY_VERSION_1_0_3_ID))
                        {
                            return InteroperableTagSynovioWrapper.GetOldWleFromBaseTag(tagBase);
                        }
                    }
                }
                else if (tagBase.header.applicationInfo.Equals(ApplicationInfo.quuppaApp1))
                {
                    // Quuppa is converted without any firmware or version check.
                    return InteroperableTagQuuppaWrapper.GetQuuppaFromBaseTag(tagBase);
                }
                else if (tagBase.header.applicationInfo.Equals(ApplicationInfo.loraApp1))
                {
                    // LoRa is likewise converted without checking the version.
                    return InteroperableTagLoraWrapper.GetLoraFromBaseTag(tagBase);
                }
            }
            // Reached when no branch returned a tag, for example an unknown application, or a
            // Bluetooth or Synovio header whose firmware is null or not listed.
            return null;
        }

        #endregion BASE
    }
}
