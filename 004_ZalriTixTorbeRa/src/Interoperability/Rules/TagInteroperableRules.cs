/*
 * Validates tag configuration values, and each public method returns true when a value is
 * acceptable. Most methods take a JalnotorPropertyObject and either check its value against that
 * object's own minimum and maximum through matchMinMax, check it against its own items list
 * through matchItems, or pass it to a rule class for Bluetooth, LoRa, Quuppa, Wle, Telvovo or NFC
 * values. matchName chooses among those rule classes from the ApplicationInfo and version it is
 * given. The two shared helpers turn any exception into false, but the checks written elsewhere in
 * this class catch nothing.
 */
using ZalriTix.TorbeRa.Bluetooth.Rules;
using ZalriTix.TorbeRa.Telvovo.Rules;
using ZalriTix.TorbeRa.Interoperability.Model;
using ZalriTix.TorbeRa.Lora;
using ZalriTix.TorbeRa.Nfc;
using ZalriTix.TorbeRa.Quuppa;
using ZalriTix.TorbeRa.Synovio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalriTix.TorbeRa.Interoperability.Rules
{
    public static class TagInteroperableRules
    {
        /// <summary>
        /// Matches one or more ASCII letters, digits, spaces, underscores or hyphens and nothing
        /// else. "Tag_01 A-2" matches, while "Tag#1" and the empty string do not.
        /// </summary>
        private static readonly string REG_MATCH_NAME = "^[a-zA-Z0-9 _-]+$";
        /// <summary>
        /// Matches one or more ASCII letters or digits, and any letter passes. "zz12" matches as
        /// well as "FF12", while an empty buffer or one containing spaces does not.
        /// </summary>
        private static readonly string REG_MATCH_HEX = "^[a-zA-Z0-9]+$";
        /// <summary>
        /// Matches between 4 and 32 ASCII letters or digits. "04A1" matches, while "04A" and a
        /// 33-character value do not.
        /// </summary>
        private static readonly string REG_MATCH_NFC_CHIP_ID = "^[a-zA-Z0-9]{4,32}$";

        /// <summary>
        /// Returns true when the value equals any entry of items. Integer and floating types are
        /// compared as doubles after a round trip through text, so int 5 matches an item of 5L, 5.0
        /// or "5". Other types, including decimal, sbyte, bool and enums, are compared by their
        /// ToString text, case-sensitively, so true matches "True" but not "true". An empty list
        /// gives false. A null value, or an item that cannot be parsed, throws inside the try and
        /// gives false, unless an earlier item already matched, because Any stops at the first
        /// match.
        /// </summary>
        private static bool matchItems(object value, List<object> items)
        {
            try
            {
                if (value is byte || value is short || value is int || value is long || value is ushort || value is uint || value is ulong || value is float || value is double)
                {
                    double parsed = double.Parse(value.ToString());
                    return items.Any(x => parsed == double.Parse(x.ToString()));
                }
                return items.Any(x => x.ToString().Equals(value.ToString()));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Inclusive range check for numeric values only: value 10 with minimum 5 and maximum 10
        /// passes, while 11 fails. A numeric string such as "7" is never accepted, because only the
        /// listed numeric types are tested. A null or unparseable bound throws inside the try and
        /// gives false.
        /// </summary>
        private static bool matchMinMax(object value, object min, object max)
        {
            try
            {
                if (value is byte || value is short || value is int || value is long || value is ushort || value is uint || value is ulong || value is float || value is double)
                {
                    double current = double.Parse(value.ToString());
                    double minValue = double.Parse(min.ToString());
                    double maxValue = double.Parse(max.ToString());
                    return minValue <= current && current <= maxValue;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Selects the name rule by application. Bluetooth and Synovio applications share the
        /// Bluetooth name rule. LoRa version 1.0.5 is tested before the general LoRa case, and that
        /// order must be kept. Any other application falls back to the generic name pattern.
        /// </summary>
        public static bool matchName(JalnotorPropertyObject o, ApplicationInfo info = ApplicationInfo.unknown, string version = "")
        {
            if (info.Equals(ApplicationInfo.bluetoothApp1) || info.Equals(ApplicationInfo.bluetoothApp400S132) || info.Equals(ApplicationInfo.bluetoothAppS132) || info.Equals(ApplicationInfo.bluetoothApp2))
            {
                return TagBluetoothRules.matchName(o.value);
            }
            if (info.Equals(ApplicationInfo.synovioApp1) || info.Equals(ApplicationInfo.synovioAppStack4) || info.Equals(ApplicationInfo.synovioAppStack5) || info.Equals(ApplicationInfo.synovioAppStack54))
            {
                return TagBluetoothRules.matchName(o.value);
            }
            if (info.Equals(ApplicationInfo.quuppaApp1))
            {
                return TagQpRules.matchTagName(o.value);
            }
            if (info.Equals(ApplicationInfo.loraApp1) && version.Equals(TagLoraFactory.KEY_VERSION_1_0_5))
            {
                return TagLoraRules.matchLoraName105(o.value);
            }
            if (info.Equals(ApplicationInfo.loraApp1))
            {
                return TagLoraRules.matchLoraName(o.value);
            }
            // Fallback for applications without their own rule. Only string values are tested
            // against REG_MATCH_NAME, so a number or a null gives false.
            if (o.value is string)
            {
                Regex regex = new Regex(REG_MATCH_NAME);
                return regex.Match(o.value as string).Success;
            }
            return false;
        }

        public static bool matchSynovioIdentifiant(JalnotorPropertyObject o)
        {
            return TagWleRules.matchTagNameId_110(o.value);
        }

        public static bool matchiBeaconUUID(JalnotorPropertyObject o)
        {
            return TagBluetoothRules.matchiBeaconUUID(o.value);
        }

        public static bool matchiBeaconMajor(JalnotorPropertyObject o)
        {
            return TagBluetoothRules.matchiBeaconMajor(o.value);
        }

        public static bool matchiBeaconMinor(JalnotorPropertyObject o)
        {
            return TagBluetoothRules.matchiBeaconMinor(o.value);
        }

        public static bool matchEddystoneNID(JalnotorPropertyObject o)
        {
            return TagBluetoothRules.matchEddyNID(o.value);
        }

        public static bool matchEddystoneBID(JalnotorPropertyObject o)
        {
            return TagBluetoothRules.matchEddyBID(o.value);
        }

        public static bool matchVirtualMacAddress(JalnotorPropertyObject o)
        {
            return TagTelvovoRules.matchVirtualMacAddress(o.value);
        }

        public static bool matchLoraDEVEUI(JalnotorPropertyObject o)
        {
            return TagLoraRules.matchLoraDEVEUI(o.value);
        }

        public static bool matchManufacturerData(JalnotorPropertyObject o)
        {
            return TagTelvovoRules.matchManufacturerID(o.value);
        }

        /// <summary>
        /// The bounds come from the property object itself, so each property carries its own
        /// allowed range and this class holds no limits.
        /// </summary>
        public static bool matchTxEmiPeriod(JalnotorPropertyObject o)
        {
            return matchMinMax(o.value, o.minimum, o.maximum);
        }

        /// <summary>
        /// The allowed values come from the property's items list; matchItems explains how numbers
        /// and text are compared.
        /// </summary>
        public static bool matchTxChannel(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        public static bool matchNullPayloadNumber(JalnotorPropertyObject o)
        {
            return matchMinMax(o.value, o.minimum, o.maximum);
        }

        public static bool matchEnableBleEmulated(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        public static bool matchPeriodBleEmulated(JalnotorPropertyObject o)
        {
            return matchMinMax(o.value, o.minimum, o.maximum);
        }

        /// <summary>
        /// Applies the same rule as matchSensor to the emulated BLE format list.
        /// </summary>
        public static bool matchFormatBleEmulated(List<JalnotorSensorProperty> lSensors)
        {
            return matchSensor(lSensors);
        }

        public static bool matchLoRaAppEUI(JalnotorPropertyObject o)
        {
            return TagLoraRules.matchLoraAPPEUI(o.value);
        }

        public static bool matchLoRaAppKey(JalnotorPropertyObject o)
        {
            return TagLoraRules.matchLoraAPPKEY(o.value);
        }

        public static bool matchLoRaClass(JalnotorPropertyObject o)
        {
            return TagLoraRules.matchClass(o.value);
        }

        public static bool matchLoRaDrMode(JalnotorPropertyObject o)
        {
            return TagLoraRules.matchDRMode(o.value);
        }

        public static bool matchLoRaTxAck(JalnotorPropertyObject o)
        {
            return TagLoraRules.matchAck(o.value);
        }

        /// <summary>
        /// Accepts any value, including null, without looking at it.
        /// </summary>
        public static bool matchGPSRequestOnly(JalnotorPropertyObject o)
        {
            return true;
        }

        public static bool matchEnableAcc(JalnotorPropertyObject o)
        {
            return TagQpRules.matchAcceleroEnable(o.value);
        }

        public static bool matchLongSleepStorage(JalnotorPropertyObject o)
        {
            return TagQpRules.matchLongSleepEnable(o.value);
        }

        /// <summary>
        /// The network address, channel and class checks all pass the value to TagWleRules.
        /// </summary>
        public static bool matchNetworkAddress(JalnotorPropertyObject o)
        {
            return TagWleRules.matchSynovioAddress110(o.value);
        }

        public static bool matchNetworkChannel(JalnotorPropertyObject o)
        {
            return TagWleRules.matchSynovioChannel110(o.value);
        }

        public static bool matchNetworkClass(JalnotorPropertyObject o)
        {
            return TagWleRules.matchTagClassInteger(o.value, null, null);
        }

        /// <summary>
        /// Applies only when the property type is NetworkRoles, and any other type gives false. The
        /// value may be a NetworkRoles or text naming one, and it must not resolve to Unknown.
        /// Every item is parsed the same way, and an item that resolves to Unknown makes the whole
        /// result false, even after a match. Value A with items [A, an entry parsing to Unknown]
        /// gives false. An empty items list gives false.
        /// </summary>
        public static bool matchNetworkRole(JalnotorPropertyObject o)
        {
            bool found = false;
            if (o.type.Equals(PropertyType.NetworkRoles))
            {
                NetworkRoles role = NetworkRoles.Unknown;
                if (o.value is NetworkRoles valueRole)
                {
                    role = valueRole;
                }
                else
                {
                    // Enum.TryParse here is case-sensitive. A null value throws, because ToString
                    // is called on it and nothing in this method catches the exception.
                    Enum.TryParse(o.value.ToString(), out role);
                }
                if (!role.Equals(NetworkRoles.Unknown))
                {
                    foreach (object item in o.items)
                    {
                        NetworkRoles itemRole = NetworkRoles.Unknown;
                        if (item is NetworkRoles typedRole)
                        {
                            itemRole = typedRole;
                        }
                        else
                        {
                            Enum.TryParse(item.ToString(), out itemRole);
                        }
                        if (itemRole.Equals(NetworkRoles.Unknown))
                        {
                            return false;
                        }
                        if (itemRole.Equals(role))
                        {
                            found = true;
                        }
                    }
                    return found;
                }
            }
            return false;
        }

        public static bool matchBattVoltagePeriod(JalnotorPropertyObject o)
        {
            return matchMinMax(o.value, o.minimum, o.maximum);
        }

        public static bool matchProtocolTxPower(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        /// <summary>
        /// True only when at least one entry is active and no entry, active or not, has format
        /// Unknown; the Unknown check returns at once. An empty list gives false, and so does [an
        /// active entry, an inactive Unknown entry].
        /// </summary>
        public static bool matchSensor(List<JalnotorSensorProperty> lSensors)
        {
            bool anyActive = false;
            foreach (JalnotorSensorProperty sensorProperty in lSensors)
            {
                if (sensorProperty.isActive)
                {
                    anyActive = true;
                }
                if (sensorProperty.sensor.Equals(SensorFormats.Unknown))
                {
                    return false;
                }
            }
            return anyActive;
        }

        public static bool matchSensorMeasPeriod(JalnotorPropertyObject o)
        {
            return matchMinMax(o.value, o.minimum, o.maximum);
        }

        public static bool matchAccLatency(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        public static bool matchMagLatency(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        public static bool matchPirSensivityLevel(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        public static bool matchTdRangeMode(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        /// <summary>
        /// Both lists must hold exactly the declared number of terms: a count of 3 with three
        /// coefficients and two exponents gives false. A null list throws.
        /// </summary>
        public static bool matchCalibrationPoly(uint numberCalibrationPoly, List<int> coeffPolynome, List<int> exponentPolynome)
        {
            return numberCalibrationPoly == coeffPolynome.Count && numberCalibrationPoly == exponentPolynome.Count;
        }

        /// <summary>
        /// The password and security-mode checks below pass their argument straight to
        /// TagTelvovoRules, so their format rules are kept there.
        /// </summary>
        public static bool matchNFCPassword(string password)
        {
            return TagTelvovoRules.matchNfcPassword(password);
        }

        public static bool matchBLEPassword(string password)
        {
            return TagTelvovoRules.matchPasswordBle(password);
        }

        public static bool matchAesEcb128BitsKey(string password)
        {
            return TagTelvovoRules.matchPasswordAes128(password);
        }

        public static bool matchSecurityMode(bool? securityMode)
        {
            return TagTelvovoRules.matchSecurityMode(securityMode);
        }

        public static bool matchSuperUserAuthent(string password)
        {
            return TagTelvovoRules.matchPasswordSuperUser(password);
        }

        public static bool matchDataloggerPeriod(JalnotorPropertyObject o)
        {
            return matchMinMax(o.value, o.minimum, o.maximum);
        }

        public static bool matchBleFrameType(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        /// <summary>
        /// A null buffer makes Regex.Match throw ArgumentNullException instead of returning false.
        /// </summary>
        public static bool matchCustomFrameBuffer(string buffer)
        {
            Regex regex = new Regex(REG_MATCH_HEX);
            return regex.Match(buffer).Success;
        }

        public static bool matchDataTransmitMode(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        public static bool matchEventTxTimeMs(JalnotorPropertyObject o)
        {
            return matchMinMax(o.value, o.minimum, o.maximum);
        }

        public static bool matchSensorEdgeDetectDT(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        public static bool matchDTSensorInfoDetect(JalnotorPropertyObject o)
        {
            return matchItems(o.value, o.items);
        }

        public static bool matchSensorThreshold(JalnotorPropertyObject o)
        {
            return matchMinMax(o.value, o.minimum, o.maximum);
        }

        public static bool matchNfcLockPassword(string password)
        {
            return NfcSecureElementRules.matchRulesPassword(password);
        }

        public static bool matchNfcLockPack(string pack)
        {
            return NfcSecureElementRules.matchRulesPack(pack);
        }

        /// <summary>
        /// The argument is checked against REG_MATCH_NFC_CHIP_ID. As in matchCustomFrameBuffer, a
        /// null argument throws ArgumentNullException.
        /// </summary>
        public static bool matchNfcChipIdentifiant(string pack)
        {
            Regex regex = new Regex(REG_MATCH_NFC_CHIP_ID);
            return regex.Match(pack).Success;
        }
    }
}
