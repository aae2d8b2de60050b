/*
 * Maps a Quuppa tag record (TagQp) to the shared JalnotorBaseTag model and back, field by field.
 * GetBaseTag reads the Quuppa JSON fields and turns integer flags into booleans. It also reformats
 * the production date, product range and password, and fills the shared-model fields Quuppa lacks
 * with null or zero. GetQuuppaFromBaseTag walks the same fields in reverse, picking Quuppa
 * protocol entries out of the protocol list and rebuilding the integer, date and hex encodings.
 * Name, MAC address, latency and threshold fields go through InteroperableTagFactory helpers in
 * both directions.
 */
using JalnotorSoftwareCommon.Model.Users;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Interoperability.Model;
using ZalriTix.TorbeRa.Quuppa;
using ZalriTix.TorbeRa.Quuppa.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZalriTix.TorbeRa.Interoperability.Wrapper
{
    /// <summary>
    /// Converts between the Quuppa tag record TagQp and the shared JalnotorBaseTag model in both
    /// directions. Both conversions are static and hold no state.
    /// </summary>
    public class InteroperableTagQuuppaWrapper
    {
        /// <summary>
        /// Holds the object handed out by getInstance; it stays null until the first call.
        /// </summary>
        private static InteroperableTagQuuppaWrapper instance = null;

        /// <summary>
        /// Private so that getInstance is the only way to obtain an object of this class.
        /// </summary>
        private InteroperableTagQuuppaWrapper()
        {
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call;
        /// the two conversion methods are static and do not use it.
        /// </summary>
        public static InteroperableTagQuuppaWrapper getInstance()
        {

            if (instance == null)
            {
                instance = new InteroperableTagQuuppaWrapper();
            }

            return instance;
        }

        /// <summary>
        /// A null tag yields an empty JalnotorBaseTag rather than null. Fields that Quuppa has no
        /// counterpart for are set to null or zero explicitly, and any source field that cannot be
        /// parsed is left unset.
        /// </summary>
        public static JalnotorBaseTag GetBaseTag(TagQp tag)
        {
            // Created before the null check, so callers get an object back for every input.
            JalnotorBaseTag result = new JalnotorBaseTag();

            if (tag != null)
            {
                // The header is rebuilt from scratch: the model version comes from
                // JalnotorModelVersion, the application is fixed to quuppaApp1, and title and
                // FW_RS are copied only when present.
                result.header = new JalnotorHeader();
                result.header.versionModel = JalnotorModelVersion.get();
                if (tag.title != null)
                {
                    result.header.versionFirmware = tag.title;
                }
                result.header.applicationInfo = ApplicationInfo.quuppaApp1;
                if (tag.FW_RS != null)
                {
                    result.header.releaseState = tag.FW_RS;
                }
                result.header.versionTelvovo = null;
                result.header.stackVersion = null;
                // Everything from properties through intelligentMode and alarm is built only when
                // the Quuppa record has a properties block; otherwise those members stay as a new
                // JalnotorBaseTag leaves them.
                if (tag.properties != null)
                {
                    result.properties = new JalnotorGenericProperties();
                    int buffer1;
                    // The JSON value is read through ToString and parsed as an integer; only 1
                    // gives true, so 0 or 2 give false, while text such as "yes" leaves isEnable
                    // unset.
                    if (tag.properties.EN != null
                        && tag.properties.EN.value != null
                        && Int32.TryParse(tag.properties.EN.value.ToString(), out buffer1))
                    {
                        result.properties.isEnable = (1 == buffer1);
                    }
                    result.properties.TxEmitPeriod01 = null;
                    result.properties.TxEmitPeriod02 = null;
                    result.properties.naming = new JalnotorNamingProperties();
                    if (tag.properties.Name != null)
                    {
                        // Conversion of the JSON field is delegated to InteroperableTagFactory
                        // with EnuUserType.ELDERLY passed along; the same call handles MacAddr,
                        // MovLat and AccThresh below.
                        result.properties.naming.name = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Name, EnuUserType.ELDERLY);
                    }
                    result.properties.naming.synovioIdentifiant = null;
                    result.properties.naming.iBeaconUUID = null;
                    result.properties.naming.iBeaconMajor = null;
                    result.properties.naming.iBeaconMinor = null;
                    result.properties.naming.eddystoneNID = null;
                    result.properties.naming.eddystoneBID = null;
                    if (tag.properties.MacAddr != null)
                    {
                        result.properties.naming.virtualMacAddress = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.MacAddr, EnuUserType.ELDERLY);
                    }
                    result.properties.naming.loraDevEUI = null;
                    result.properties.naming.manufacturerData = null;
                    // When properties exist, the list gets exactly one entry, a
                    // JalnotorQuuppaAppProtocole tagged ProtocolFormat.Quuppa, even if AccEN and
                    // StorageLS are both absent; GetQuuppaFromBaseTag looks for this type when
                    // converting back.
                    result.properties.appProtocols = new List<JalnotorBaseAppProtocole>();
                    JalnotorQuuppaAppProtocole buffer = new JalnotorQuuppaAppProtocole();
                    buffer.format = ProtocolFormat.Quuppa;
                    int buffer2;
                    // AccEN and StorageLS follow the same rule as EN: integer 1 is true, any other
                    // integer is false, and unparseable values leave the flag unset.
                    if (tag.properties.AccEN != null
                        && tag.properties.AccEN.value != null
                        && Int32.TryParse(tag.properties.AccEN.value.ToString(), out buffer2))
                    {
                        buffer.EnableAcc = (1 == buffer2);
                    }
                    int buffer3;
                    if (tag.properties.StorageLS != null
                        && tag.properties.StorageLS.value != null
                        && Int32.TryParse(tag.properties.StorageLS.value.ToString(), out buffer3))
                    {
                        buffer.LongSleepStorage = (1 == buffer3);
                    }
                    result.properties.appProtocols.Add(buffer);
                    // The sensor block exists only when MovLat is present, since latency is the
                    // only sensor value read from the Quuppa record.
                    if (tag.properties.MovLat != null)
                    {
                        result.sensor = new JalnotorBaseSensor();
                        result.sensor.AccLatency = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.MovLat, EnuUserType.ELDERLY);
                    }
                    result.intelligentMode = new JalnotorBaseIntelligentMode();
                    result.intelligentMode.DataTransmitMode = null;
                    result.intelligentMode.EventTxTimeMs = null;
                    result.intelligentMode.SensorEdgeDetectDT1 = null;
                    result.intelligentMode.SensorEdgeDetectDT2 = null;
                    result.intelligentMode.DTSensorInfoDetect = null;
                    if (tag.properties.AccThresh != null)
                    {
                        result.intelligentMode.SensorThreshold01 = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.AccThresh, EnuUserType.ELDERLY);
                    }
                    result.intelligentMode.SensorThreshold02 = null;
                    result.intelligentMode.TimerCounterEnable = null;
                    result.intelligentMode.TimerDatalogMinimumPeriod = null;

                    // alarm is cleared only inside the properties branch; without properties it
                    // keeps whatever a new JalnotorBaseTag holds.
                    result.alarm = null;
                }
                if (tag.production != null)
                {
                    result.production = new JalnotorBaseProduction();
                    if (tag.production.HW != null)
                    {
                        // HW and CMD_N are copied as text without validation; the reverse method
                        // parses SerialNumber back to an integer.
                        result.production.SerialNumber = tag.production.HW.ToString();
                    }
                    if (tag.production.CMD_N != null)
                    {
                        result.production.CommandNumber = tag.production.CMD_N.ToString();
                    }
                    // Date is read as ddMMyyyy, so "15032021" gives day 15, month 3, year 2021 at
                    // UTC. Values shorter than 8 characters are skipped. Non-digit text or an
                    // impossible day or month is skipped as well.
                    int jour;
                    int mois;
                    int annee;
                    if (tag.production.Date != null
                        && tag.production.Date.ToString().Length >= 8
                        && Int32.TryParse(tag.production.Date.ToString().Substring(0, 2), out jour)
                        && Int32.TryParse(tag.production.Date.ToString().Substring(2, 2), out mois)
                        && Int32.TryParse(tag.production.Date.ToString().Substring(4, 4), out annee)
                        && annee >= 1 && mois >= 1 && mois <= 12
                        && jour >= 1 && jour <= DateTime.DaysInMonth(annee, mois))
                    {
                        result.production.ManufacturingDate = new DateTimeOffset(new DateTime(annee, mois, jour), TimeSpan.Zero);
                    }
                    int buffer1;
                    // LED and Buzz use the 1-means-true rule, but unlike the property flags they
                    // have no separate value member; the field itself is converted with ToString.
                    if (tag.production.LED != null
                        && Int32.TryParse(tag.production.LED.ToString(), out buffer1))
                    {
                        result.production.IsLedMounted = (1 == buffer1);
                    }
                    int buffer2;
                    if (tag.production.Buzz != null
                        && Int32.TryParse(tag.production.Buzz.ToString(), out buffer2))
                    {
                        result.production.IsBuzzerMounted = (1 == buffer2);
                    }
                    result.production.UseBoardDetection = 0;
                    result.production.DiagnosticFlag = 0;
                    byte buffer3;
                    // Byte.TryParse limits PR to 0 through 255, and larger or negative values are
                    // skipped. The result is padded to four hex digits, so PR 26 becomes "001A",
                    // which the reverse method reads back from its last two characters.
                    if (tag.production.PR != null
                        && Byte.TryParse(tag.production.PR.ToString(), out buffer3))
                    {
                        result.production.ProductRange = "00" + buffer3.ToString("X2");
                    }
                    result.production.FastConnectAfterNfrEnable = false;
                    result.production.FastConnectAfterNfcTime = 0;
                    // The security block is created whenever PWD is present, with the other
                    // credentials nulled, even if PWD then fails to parse and
                    // ReadOnlyAuthentication stays unset.
                    if (tag.production.PWD != null)
                    {
                        result.security = new JalnotorBaseSecurty();
                        result.security.NFCPassword = null;
                        result.security.BLEPasswordLv1 = null;
                        result.security.BLEPasswordLv2 = null;
                        result.security.BLEPasswordLv3 = null;
                        result.security.AesEcb128BitsKey = null;
                        result.security.SuperUserAuthent = null;
                        UInt32 buffer4;
                        // PWD is read as a decimal unsigned 32-bit number; negative values or ones
                        // above 4294967295 fail the parse.
                        if (UInt32.TryParse(tag.production.PWD.ToString(), out buffer4))
                        {
                            byte[] buffer5 = ConvertHexadecimal.getUnsignedInterger32ToByteArray(buffer4, true);
                            // BitConverter.ToString writes each byte as two hex digits separated
                            // by dashes; removing the dashes leaves one continuous hex string, the
                            // form the reverse method parses with NumberStyles.HexNumber.
                            result.security.ReadOnlyAuthentication = BitConverter.ToString(buffer5).Replace("-", "");
                        }
                    }
                }
                // These three are cleared only for a non-null input; a null tag returns them as
                // the constructor set them.
                result.calibration = null;
                result.dataLogger = null;
                result.customFrame = null;
            }

            return result;
        }

        public static TagQp GetQuuppaFromBaseTag(JalnotorBaseTag tagBase)
        {
            // As in GetBaseTag, a null input still yields a new, mostly empty TagQp rather than
            // null.
            TagQp tag = new TagQp();

            if (tagBase != null)
            {
                if (tagBase.header != null)
                {
                    tag.title = tagBase.header.versionFirmware;
                    tag.FW_RS = tagBase.header.releaseState;
                    // info is set to TagQpFactory.KEY_TARGET_FIRMWARE only when a header exists.
                    tag.info = TagQpFactory.KEY_TARGET_FIRMWARE;
                }
                // properties is created for any non-null input, so the sensor and intelligentMode
                // steps below can write into it even when tagBase.properties is null.
                tag.properties = new TagQp.Properties();
                if (tagBase.properties != null)
                {
                    if (tagBase.properties.isEnable != null)
                    {
                        tag.properties.EN = new Common.Json.JsonField();
                        // EN is written with init 0, while AccEN and StorageLS below are written
                        // with init 1.
                        tag.properties.EN.init = 0;
                        tag.properties.EN.value = (true == tagBase.properties.isEnable ? 1 : 0);
                    }
                    if (tagBase.properties.naming != null)
                    {
                        tag.properties.Name = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.name);
                        // MacAddr is created whenever naming exists; if virtualMacAddress is null
                        // its value is null rather than the field being left out.
                        tag.properties.MacAddr = new Common.Json.JsonField();
                        tag.properties.MacAddr.value = tagBase.properties.naming.virtualMacAddress?.value;
                    }
                    if (tagBase.properties.appProtocols != null)
                    {
                        // Entries that are not JalnotorQuuppaAppProtocole are skipped. If the list
                        // holds several Quuppa entries, each non-null flag replaces the field
                        // written by an earlier one, so the last entry with a value wins.
                        foreach (var itemBaseProtocol in tagBase.properties.appProtocols)
                        {
                            JalnotorQuuppaAppProtocole? itemQuuppaProtocol = itemBaseProtocol as JalnotorQuuppaAppProtocole;
                            if (itemQuuppaProtocol != null)
                            {
                                if (itemQuuppaProtocol.EnableAcc != null)
                                {
                                    tag.properties.AccEN = new Common.Json.JsonField();
                                    tag.properties.AccEN.init = 1;
                                    tag.properties.AccEN.value = (itemQuuppaProtocol.EnableAcc.Value == true ? 1 : 0);
                                }
                                if (itemQuuppaProtocol.LongSleepStorage != null)
                                {
                                    tag.properties.StorageLS = new Common.Json.JsonField();
                                    tag.properties.StorageLS.init = 1;
                                    tag.properties.StorageLS.value = (itemQuuppaProtocol.LongSleepStorage.Value == true ? 1 : 0);
                                }
                            }
                        }
                    }
                }
                if (tagBase.sensor != null)
                {
                    if (tagBase.sensor.AccLatency != null)
                    {
                        tag.properties.MovLat = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.AccLatency);
                    }
                }
                if (tagBase.intelligentMode != null)
                {
                    if (tagBase.intelligentMode.SensorThreshold01 != null)
                    {
                        tag.properties.AccThresh = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.SensorThreshold01);
                    }
                }

                if (tagBase.production != null)
                {
                    tag.production = new TagQp.Production();
                    int buffer1;
                    // TryParse fails on a null or non-numeric serial number, leaving HW unset.
                    if (Int32.TryParse(tagBase.production.SerialNumber, out buffer1))
                    {
                        tag.production.HW = buffer1;
                    }
                    // CommandNumber is copied as it is, without the integer parse applied to the
                    // serial number.
                    tag.production.CMD_N = tagBase.production.CommandNumber;
                    if (tagBase.production.ManufacturingDate != null)
                    {
                        // The date is formatted from the offset's own calendar date, not converted
                        // to UTC first; 15 March 2021 gives "15032021", the form GetBaseTag
                        // parses.
                        tag.production.Date = ((System.DateTimeOffset)tagBase.production.ManufacturingDate).ToString("ddMMyyyy");
                    }
                    if (tagBase.production.IsLedMounted != null)
                    {
                        tag.production.LED = (tagBase.production.IsLedMounted == true ? 1 : 0);
                    }
                    if (tagBase.production.IsBuzzerMounted != null)
                    {
                        tag.production.Buzz = (tagBase.production.IsBuzzerMounted == true ? 1 : 0);
                    }
                    int buffer3;
                    // Only the last two characters are parsed as hex: "001A" gives "1A", which is
                    // 26. A one-character or non-hex range leaves PR unset.
                    if (tagBase.production.ProductRange != null
                        && tagBase.production.ProductRange.Length >= 2
                        && Int32.TryParse(tagBase.production.ProductRange.Substring(tagBase.production.ProductRange.Length - 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out buffer3))
                    {
                        tag.production.PR = buffer3;
                    }
                }
                if (tagBase.security != null)
                {
                    // The password is stored in the production block, so one is created here when
                    // tagBase had no production data.
                    if (tag.production == null)
                    {
                        tag.production = new TagQp.Production();
                    }
                    UInt32 buffer5;
                    // ReadOnlyAuthentication is parsed as up to eight hex digits; a "0x" prefix or
                    // a value needing more digits fails the parse and leaves PWD unset.
                    if (tagBase.security.ReadOnlyAuthentication != null
                        && UInt32.TryParse(tagBase.security.ReadOnlyAuthentication, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out buffer5))
                    {
                        // BitConverter.GetBytes uses the machine's byte order and the bytes are
                        // rejoined in array order. On a little-endian machine, "12345678" becomes
                        // bytes 78 56 34 12, the string "78563412" and PWD 2018915346. The string
                        // always has eight hex digits, so the Parse below cannot fail.
                        byte[] buffer6 = BitConverter.GetBytes(buffer5);
                        String buffer7 = "";
                        foreach (byte item in buffer6)
                        {
                            buffer7 = buffer7 + item.ToString("X2");
                        }
                        tag.production.PWD = UInt32.Parse(buffer7, NumberStyles.HexNumber);

                    }
                }
            }

            return tag;
        }

    }

}
