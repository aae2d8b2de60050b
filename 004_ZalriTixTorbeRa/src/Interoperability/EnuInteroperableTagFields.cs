/*
 * Defines a closed set of named string keys in the typed-enum style. Each public static readonly
 * instance wraps one of the private KEY_ strings, and that string, exposed through Value,
 * identifies it rather than the field name. Instances can only be created inside the class or a
 * subclass, so the public static fields form the catalogue of known keys. checkEnum reports
 * whether an arbitrary string equals the Value of any of these instances by reflecting over the
 * public fields at call time. The private constants must be set before the instances that read
 * them; C# does this here because static initialisers run in source order and every constant sits
 * above the instance list.
 */
using System;

namespace ZalriTix.TorbeRa.Interoperability
{
    /// <summary>
    /// No Equals or GetHashCode override is declared, so two references are equal only when they
    /// point at the same instance. Comparing against a field such as EnuInteroperableTagFields.Name
    /// works because each field is created once, but a subclass instance carrying the same string
    /// would not compare equal. Compare Value when matching strings that come from outside.
    /// </summary>
    public class EnuInteroperableTagFields
    {
        /// <summary>
        /// Backs the Unknown member, which is a public field like the rest, so checkEnum("Unknown")
        /// returns true; a true result does not by itself rule out this placeholder.
        /// </summary>
        private static readonly string KEY_UNKNOWN = "Unknown";

        /// <summary>
        /// Each KEY_ string becomes the Value of the public field built from it further down, and
        /// checkEnum matches these strings, not the C# field names. Editing a string here changes
        /// which input checkEnum accepts and what Value returns for that member, with no compile
        /// error anywhere.
        /// </summary>
        private static readonly string KEY_VERSIONMODEL = "VersionModel";
        private static readonly string KEY_VERSIONFIRMWARE = "VersionFirmware";
        /// <summary>
        /// The constant's name and its string do not line up. The member VersionTelvovo is built
        /// from it, so VersionTelvovo.Value is "VersionTelvovo"; search for uses by the string, not
        /// by the constant name.
        /// </summary>
        private static readonly string KEY_VERSIONELASON = "VersionTelvovo";
        private static readonly string KEY_APPLICATIONINFO = "ApplicationInfo";
        private static readonly string KEY_STACK_VERSION = "StackVersion";
        private static readonly string KEY_RELEASESTATE = "ReleaseState";
        private static readonly string KEY_TARGET_MICROPROCESSOR = "TargetMicroprocessor";
        /// <summary>
        /// The string is longer than the member name GitFirmCodeVersion that wraps it:
        /// checkEnum("GitFirmwareCodeVersion") is true, while checkEnum("GitFirmCodeVersion") is
        /// false.
        /// </summary>
        private static readonly string KEY_GIT_FIRM_CODE_VERSION = "GitFirmwareCodeVersion";

        private static readonly string KEY_ISENABLE = "IsEnable";
        private static readonly string KEY_NAME = "Name";

        private static readonly string KEY_SYNOVIOIDENTIFIANT = "SynovioIdentifiant";

        /// <summary>
        /// Matching is exact and case-sensitive, so this key must be passed with its lower-case
        /// leading i: "iBeaconUUID" is accepted and "IBeaconUUID" is not.
        /// </summary>
        private static readonly string KEY_IBEACONUUID = "iBeaconUUID";
        private static readonly string KEY_IBEACONMAJOR = "iBeaconMajor";
        private static readonly string KEY_IBEACONMINOR = "iBeaconMinor";

        private static readonly string KEY_EDDYSTONENID = "EddystoneNID";
        private static readonly string KEY_EDDYSTONEBID = "EddystoneBID";

        private static readonly string KEY_VIRTUALMACADDRESS = "VirtualMacAddress";

        /// <summary>
        /// Spelled "LoraDevEUI" with a lower-case r, while the LoRa protocol keys below spell
        /// "LoRa" with a capital R; each must be passed exactly as written here.
        /// </summary>
        private static readonly string KEY_LORADEVEUI = "LoraDevEUI";

        private static readonly string KEY_MANUFACTURERDATA = "ManufacturerData";

        /// <summary>
        /// Keys in this group use the prefix "ElaBleAppProtocole_", while the emulated and scanner
        /// groups below end their prefix in "Protocol_" without the final e. Code that builds a key
        /// from a prefix and a suffix must use each group's own spelling, or checkEnum will reject
        /// it.
        /// </summary>
        private static readonly string KEY_ELABLEAPPPROTOCOLE_TXCHANNEL = "ElaBleAppProtocole_TxChannel";
        private static readonly string KEY_ELABLEAPPPROTOCOLE_NULLPAYLOADNUMBER = "ElaBleAppProtocole_NullPayloadNumber";
        private static readonly string KEY_ELABLEAPPPROTOCOLE_ISBATTVOLTAGEINSCANRESP = "ElaBleAppProtocole_IsBattVoltageInScanResp";
        private static readonly string KEY_ELABLEAPPPROTOCOLE_ENABLEMANUFACTURERDATA = "ElaBleAppProtocole_EnableManufacturerData";
        /// <summary>
        /// The suffix _ProtocolTxPower appears in three keys (this group, the emulated group and
        /// the LoRa group). Only the prefix tells them apart, so any lookup that strips prefixes
        /// would merge three distinct members into one.
        /// </summary>
        private static readonly string KEY_ELABLEAPPPROTOCOLE_PROTOCOLTXPOWER = "ElaBleAppProtocole_ProtocolTxPower";
        private static readonly string KEY_ELABLEAPPPROTOCOLE_MACADDRESSTYPE = "ElaBleAppProtocole_MacAddressType";

        private static readonly string KEY_ELABLEEMULATEDAPPPROTOCOL_ENABLEBLEEMULATED = "ElaBleEmulatedAppProtocol_EnableBleEmulated";
        private static readonly string KEY_ELABLEEMULATEDAPPPROTOCOL_PERIODBLEEMULATED = "ElaBleEmulatedAppProtocol_PeriodBleEmulated";
        private static readonly string KEY_ELABLEEMULATEDAPPPROTOCOL_FORMATBLEEMULATED = "ElaBleEmulatedAppProtocol_FormatBleEmulated";
        private static readonly string KEY_ELABLEEMULATEDAPPPROTOCOL_PROTOCOLTXPOWER = "ElaBleEmulatedAppProtocol_ProtocolTxPower";

        private static readonly string KEY_ELABLESCANNERAPPPROTOCOL_SCANREQUESTONLY = "ElaBleScannerAppProtocol_ScanRequestOnly";
        private static readonly string KEY_ELABLESCANNERAPPPROTOCOL_SCANDURATION = "ElaBleScannerAppProtocol_ScanDuration";
        private static readonly string KEY_ELABLESCANNERAPPPROTOCOL_FILTERTYPE = "ElaBleScannerAppProtocol_FilterType";
        private static readonly string KEY_ELABLESCANNERAPPPROTOCOL_CINVALUE = "ElaBleScannerAppProtocol_CinValue";
        private static readonly string KEY_ELABLESCANNERAPPPROTOCOL_NUMMACADDRESS = "ElaBleScannerAppProtocol_NumMacAddress";
        private static readonly string KEY_ELABLESCANNERAPPPROTOCOL_MACADDRESSWHITELIST = "ElaBleScannerAppProtocol_MacAddressWhiteList";
        private static readonly string KEY_ELABLESCANNERAPPPROTOCOL_SECONDARY_FILTER = "ElaBleScannerAppProtocol_SecondaryFilter";
        /// <summary>
        /// The string ends in PeriodOfScan, but the member built from it is named
        /// ElaBleScannerAppProtocol_PeriodOfScanMs. checkEnum accepts only
        /// "ElaBleScannerAppProtocol_PeriodOfScan"; the member name with Ms is rejected.
        /// </summary>
        private static readonly string KEY_ELABLESCANNERAPPPROTOCOL_PERIOD_OF_SCAN = "ElaBleScannerAppProtocol_PeriodOfScan";


        /// <summary>
        /// The prefix here is "ElaLoRaAppProtocole_", with a capital R both in the prefix and in
        /// the LoRa part of the suffix, so "ElaLoraAppProtocole_LoRaAppEUI" would not match.
        /// </summary>
        private static readonly string KEY_ELALORAAPPPROTOCOLE_LORAAPPEUI = "ElaLoRaAppProtocole_LoRaAppEUI";
        private static readonly string KEY_ELALORAAPPPROTOCOLE_LORAAPPKEY = "ElaLoRaAppProtocole_LoRaAppKey";

        private static readonly string KEY_ELALORAAPPPROTOCOLE_LORACLASS = "ElaLoRaAppProtocole_LoRaClass";

        private static readonly string KEY_ELALORAAPPPROTOCOLE_LORADRMODE = "ElaLoRaAppProtocole_LoRaDrMode";
        private static readonly string KEY_ELALORAAPPPROTOCOLE_LORATXACK = "ElaLoRaAppProtocole_LoRaTxAck";
        private static readonly string KEY_ELALORAAPPPROTOCOLE_GPSREQUESTONLY = "ElaLoRaAppProtocole_GPSRequestOnly";
        private static readonly string KEY_ELALORAAPPPROTOCOLE_PROTOCOLTXPOWER = "ElaLoRaAppProtocole_ProtocolTxPower";

        private static readonly string KEY_ELAQUUPPAAPPPROTOCOLE_ENABLEACC = "ElaQuuppaAppProtocole_EnableAcc";
        private static readonly string KEY_ELAQUUPPAAPPPROTOCOLE_LONGSLEEPSTORAGE = "ElaQuuppaAppProtocole_LongSleepStorage";


        /// <summary>
        /// The prefix "RenroRioAppProtocole_" is part of each key, so "NetworkAddress" alone is not
        /// a member; only "RenroRioAppProtocole_NetworkAddress" passes checkEnum.
        /// </summary>
        private static readonly string KEY_RENRORIOAPPPROTOCOLE_NETWORKADDRESS = "RenroRioAppProtocole_NetworkAddress";
        private static readonly string KEY_RENRORIOAPPPROTOCOLE_NETWORKCHANNEL = "RenroRioAppProtocole_NetworkChannel";
        private static readonly string KEY_RENRORIOAPPPROTOCOLE_NETWORKCLASS = "RenroRioAppProtocole_NetworkClass";
        private static readonly string KEY_RENRORIOAPPPROTOCOLE_NETWORKROLE = "RenroRioAppProtocole_NetworkRole";

        private static readonly string KEY_RENRORIOAPPPROTOCOLE_BATT_VOLTAGE_PERIOD = "RenroRioAppProtocole_BattVoltagePeriod";

        /// <summary>
        /// Numbered keys are not formatted consistently: TxEmitPeriod uses two-digit suffixes 01
        /// and 02, while SensorMeasPeriod has no suffix for the first and a bare 2 for the second.
        /// A key cannot be built by formatting an index the same way for both, and
        /// "SensorMeasPeriod02" is rejected.
        /// </summary>
        private static readonly string KEY_TXEMITPERIOD01 = "TxEmitPeriod01";
        private static readonly string KEY_TXEMITPERIOD02 = "TxEmitPeriod02";
        private static readonly string KEY_SIMULTSENSORCONFIG = "SimultSensorConfig";
        private static readonly string KEY_SENSORMEASPERIOD = "SensorMeasPeriod";
        private static readonly string KEY_SENSORMEASPERIOD2 = "SensorMeasPeriod2";
        private static readonly string KEY_ACCLATENCY = "AccLatency";
        private static readonly string KEY_MAGLATENCY = "MagLatency";

        private static readonly string KEY_PIRSENSIVITYLEVEL = "PirSensivityLevel";
        private static readonly string KEY_TDRANGEMODE = "TdRangeMode";

        private static readonly string KEY_DOT_RSSI_LEVEL = "DotRssiLevel";
        private static readonly string KEY_DOT_ACTIVATION_DELAY = "DotActivationDelay";
        private static readonly string KEY_DOT_DISABLE_DELAY = "DotDisableDelay";
        private static readonly string KEY_DOT_RESET_TIME = "DotResetTime";

        /// <summary>
        /// These keys pair an enable flag with a value (HoldEnable with HoldDuration,
        /// MinimalDurationEnable with MinimalDurationValue). checkEnum treats each as an
        /// independent string and does not enforce the pairing.
        /// </summary>
        private static readonly string KEY_BINARYSENSOR_HOLD_ENABLE = "BinarySensorHoldEnable";
        private static readonly string KEY_BINARYSENSOR_HOLD_DURATION = "BinarySensorHoldDuration";
        private static readonly string KEY_BINARYSENSOR_MINIMAL_DURATION_ENABLE = "BinarySensorMinimalDurationEnable";
        private static readonly string KEY_BINARYSENSOR_MINIMAL_DURATION_VALUE = "BinarySensorMinimalDurationValue";

        /// <summary>
        /// The constant name ends in _VALUE but the string is just "SensorAverageDepth", and that
        /// string is what checkEnum matches.
        /// </summary>
        private static readonly string KEY_SENSOR_AVERAGE_DEPTH_VALUE = "SensorAverageDepth";

        private static readonly string KEY_SERIALNUMBER = "SerialNumber";
        private static readonly string KEY_COMMANDNUMBER = "CommandNumber";
        private static readonly string KEY_MANUFACTURINGDATE = "ManufacturingDate";

        private static readonly string KEY_ISLEDMOUNTED = "IsLedMounted";
        private static readonly string KEY_ISBUZZERMOUNTED = "IsBuzzerMounted";
        private static readonly string KEY_USEBOARDDETECTION = "UseBoardDetection";

        private static readonly string KEY_DIAGNOSTICFLAG = "DiagnosticFlag";
        private static readonly string KEY_PRODUCTRANGE = "ProductRange";
        private static readonly string KEY_COLDCHAINMODE = "ColdChainMode";
        private static readonly string KEY_FASTCONNECTAFTERNFRENABLE = "FastConnectAfterNfrEnable";
        private static readonly string KEY_FASTCONNECTAFTERNFCTIME = "FastConnectAfterNfcTime";

        /// <summary>
        /// The T and RH calibration groups share the same four suffixes and differ only in the
        /// infix; for example, "CalibrationT_CoeffPolynome" and "CalibrationRH_CoeffPolynome" are
        /// separate members.
        /// </summary>
        private static readonly string KEY_CALIBRATIONT_ISENABLE = "CalibrationT_IsEnable";
        private static readonly string KEY_CALIBRATIONT_NUMBERCALIBRATIONPOLY = "CalibrationT_NumberCalibrationPoly";
        private static readonly string KEY_CALIBRATIONT_COEFFPOLYNOME = "CalibrationT_CoeffPolynome";
        private static readonly string KEY_CALIBRATIONT_EXPONENTPOLYNOME = "CalibrationT_ExponentPolynome";

        private static readonly string KEY_CALIBRATIONRH_ISENABLE = "CalibrationRH_IsEnable";
        private static readonly string KEY_CALIBRATIONRH_NUMBERCALIBRATIONPOLY = "CalibrationRH_NumberCalibrationPoly";
        private static readonly string KEY_CALIBRATIONRH_COEFFPOLYNOME = "CalibrationRH_CoeffPolynome";
        private static readonly string KEY_CALIBRATIONRH_EXPONENTPOLYNOME = "CalibrationRH_ExponentPolynome";

        /// <summary>
        /// Only the key names are held here; the class stores no value behind any of these keys.
        /// </summary>
        private static readonly string KEY_NFCPASSWORD = "NFCPassword";
        private static readonly string KEY_BLEPASSWORDLV1 = "BLEPasswordLv1";
        private static readonly string KEY_BLEPASSWORDLV2 = "BLEPasswordLv2";
        private static readonly string KEY_BLEPASSWORDLV3 = "BLEPasswordLv3";

        /// <summary>
        /// The second key differs only by the trailing 2, and the first has no number, so
        /// "AesEcb128BitsKey1" is not a member.
        /// </summary>
        private static readonly string KEY_AESECB128BITSKEY = "AesEcb128BitsKey";
        private static readonly string KEY_AESECB128BITSKEY2 = "AesEcb128BitsKey2";

        private static readonly string KEY_SECURITYMODE = "SecurityMode";

        private static readonly string KEY_SUPERUSERAUTHENT = "SuperUserAuthent";
        private static readonly string KEY_READONLYAUTHENTICATION = "ReadOnlyAuthentication";

        /// <summary>
        /// The other enable keys end in "_IsEnable", but this one ends in "_isEnable" with a
        /// lower-case i, so checkEnum("ElaBaseDataLogger_IsEnable") returns false.
        /// </summary>
        private static readonly string KEY_ELABASEDATALOGGER_ISENABLE = "ElaBaseDataLogger_isEnable";
        private static readonly string KEY_DATALOGGERPERIOD = "DataloggerPeriod";
        private static readonly string KEY_DATALOGGERPERIOD2 = "DataloggerPeriod2";

        private static readonly string KEY_DATECALIBRATION = "DateCalibration";
        private static readonly string KEY_DATAVALUEREPORT = "DataValueReport";
        private static readonly string KEY_NUMBERREPORTVALUES = "NumberReportValues";
        private static readonly string KEY_MEASUREDVALUES = "MeasuredValues";
        private static readonly string KEY_TARGETVALUES = "TargetValues";
        private static readonly string KEY_REPORTRESULT = "ReportResult";

        private static readonly string KEY_BLOCSIZE = "BlocSize";

        private static readonly string KEY_MINIDATALOGGERSIZE = "MiniDataloggerSize";

        private static readonly string KEY_BLEFRAMETYPE = "BleFrameType";
        private static readonly string KEY_ELABASECUSTOMFRAME_BUFFER = "ElaBaseCustomFrame_Buffer";

        private static readonly string KEY_DATATRANSMITMODE = "DataTransmitMode";
        private static readonly string KEY_EVENTTXTIMEMS = "EventTxTimeMs";

        private static readonly string KEY_SENSOREDGEDETECTDT1 = "SensorEdgeDetectDT1";
        private static readonly string KEY_SENSOREDGEDETECTDT2 = "SensorEdgeDetectDT2";
        private static readonly string KEY_DTSENSORINFODETECT = "DTSensorInfoDetect";

        private static readonly string KEY_SENSORTHRESHOLD01 = "SensorThreshold01";
        private static readonly string KEY_SENSORTHRESHOLD02 = "SensorThreshold02";

        private static readonly string KEY_TIMERCOUNTERENABLE = "TimerCounterEnable";
        private static readonly string KEY_TIMERDATALOGMINIMUMPERIOD = "TimerDatalogMinimumPeriod";

        private static readonly string KEY_LEDALARMTIMEOUT = "LedAlarmTimeout";
        private static readonly string KEY_LEDALARMBLINKPERIOD = "LedAlarmBlinkPeriod";
        private static readonly string KEY_LEDALARMTOTALTIME = "LedAlarmTotalTime";

        private static readonly string KEY_NFCCHIPIDENTIFIANT = "NfcChipIdentifiant";

        private static readonly string KEY_LOCKNFCPASSWORD = "LockNfcPassword";
        private static readonly string KEY_LOCKNFCPACK = "LockNfcPack";

        /// <summary>
        /// The constant name includes DATA_, but its string is plain "MacAddress", which is
        /// distinct from "VirtualMacAddress" above. Both are separate members.
        /// </summary>
        private static readonly string KEY_DATA_MACADDRESS = "MacAddress";


        /// <summary>
        /// Being protected, the constructor lets only this class and subclasses create instances,
        /// so the public static fields below are the full set that outside code can obtain.
        /// Instances made in a subclass are not found by checkEnum.
        /// </summary>
        protected EnuInteroperableTagFields(string value)
        {
            // The string is stored as given, with no null or empty check. An instance built with
            // null would have a null Value, and checkEnum would throw a NullReferenceException on
            // reaching it.
            this.value = value;
        }

        /// <summary>
        /// The field is not readonly and is visible to subclasses, so a subclass could overwrite
        /// it. In this class only the constructor assigns it, so each shared instance keeps its key
        /// for the life of the program.
        /// </summary>
        protected string value;
        /// <summary>
        /// Returns the key string stored at construction. For the shared instances this is exactly
        /// the KEY_ constant passed in; for example, SerialNumber.Value is "SerialNumber".
        /// </summary>
        public string Value
        {
            get { return value; }
        }

        /// <summary>
        /// Static field initialisers run top to bottom, and every KEY_ constant is declared above
        /// this list, so each constructor call here receives a non-null string. Moving a member
        /// above its constant would give the constructor the constant's default, null, leaving that
        /// member's Value null.
        /// </summary>
        public static readonly EnuInteroperableTagFields Unknown = new EnuInteroperableTagFields(KEY_UNKNOWN);

        /// <summary>
        /// Each public static field is created once, when the type is first initialised, and shared
        /// by every caller. checkEnum discovers the fields by reflection, so adding a member needs
        /// only a new public static field of this type, with no separate list to update.
        /// </summary>
        public static readonly EnuInteroperableTagFields VersionModel = new EnuInteroperableTagFields(KEY_VERSIONMODEL);
        public static readonly EnuInteroperableTagFields VersionFirmware = new EnuInteroperableTagFields(KEY_VERSIONFIRMWARE);
        public static readonly EnuInteroperableTagFields VersionTelvovo = new EnuInteroperableTagFields(KEY_VERSIONELASON);
        public static readonly EnuInteroperableTagFields ApplicationInfo = new EnuInteroperableTagFields(KEY_APPLICATIONINFO);
        public static readonly EnuInteroperableTagFields StackVersion = new EnuInteroperableTagFields(KEY_STACK_VERSION);
        public static readonly EnuInteroperableTagFields ReleaseState = new EnuInteroperableTagFields(KEY_RELEASESTATE);
        public static readonly EnuInteroperableTagFields TargetMicroprocessor = new EnuInteroperableTagFields(KEY_TARGET_MICROPROCESSOR);
        /// <summary>
        /// Member name and Value differ here: code refers to GitFirmCodeVersion, but string callers
        /// must use its Value.
        /// </summary>
        public static readonly EnuInteroperableTagFields GitFirmCodeVersion = new EnuInteroperableTagFields(KEY_GIT_FIRM_CODE_VERSION);


        public static readonly EnuInteroperableTagFields IsEnable = new EnuInteroperableTagFields(KEY_ISENABLE);
        public static readonly EnuInteroperableTagFields Name = new EnuInteroperableTagFields(KEY_NAME);

        public static readonly EnuInteroperableTagFields SynovioIdentifiant = new EnuInteroperableTagFields(KEY_SYNOVIOIDENTIFIANT);

        public static readonly EnuInteroperableTagFields iBeaconUUID = new EnuInteroperableTagFields(KEY_IBEACONUUID);
        public static readonly EnuInteroperableTagFields iBeaconMajor = new EnuInteroperableTagFields(KEY_IBEACONMAJOR);
        public static readonly EnuInteroperableTagFields iBeaconMinor = new EnuInteroperableTagFields(KEY_IBEACONMINOR);

        public static readonly EnuInteroperableTagFields EddystoneNID = new EnuInteroperableTagFields(KEY_EDDYSTONENID);
        public static readonly EnuInteroperableTagFields EddystoneBID = new EnuInteroperableTagFields(KEY_EDDYSTONEBID);

        public static readonly EnuInteroperableTagFields VirtualMacAddress = new EnuInteroperableTagFields(KEY_VIRTUALMACADDRESS);

        public static readonly EnuInteroperableTagFields LoraDevEUI = new EnuInteroperableTagFields(KEY_LORADEVEUI);

        public static readonly EnuInteroperableTagFields ManufacturerData = new EnuInteroperableTagFields(KEY_MANUFACTURERDATA);

        public static readonly EnuInteroperableTagFields ElaBleAppProtocole_TxChannel = new EnuInteroperableTagFields(KEY_ELABLEAPPPROTOCOLE_TXCHANNEL);
        public static readonly EnuInteroperableTagFields ElaBleAppProtocole_NullPayloadNumber = new EnuInteroperableTagFields(KEY_ELABLEAPPPROTOCOLE_NULLPAYLOADNUMBER);
        public static readonly EnuInteroperableTagFields ElaBleAppProtocole_IsBattVoltageInScanResp = new EnuInteroperableTagFields(KEY_ELABLEAPPPROTOCOLE_ISBATTVOLTAGEINSCANRESP);
        public static readonly EnuInteroperableTagFields ElaBleAppProtocole_EnableManufacturerData = new EnuInteroperableTagFields(KEY_ELABLEAPPPROTOCOLE_ENABLEMANUFACTURERDATA);
        public static readonly EnuInteroperableTagFields ElaBleAppProtocole_ProtocolTxPower = new EnuInteroperableTagFields(KEY_ELABLEAPPPROTOCOLE_PROTOCOLTXPOWER);
        public static readonly EnuInteroperableTagFields ElaBleAppProtocole_MacAddressType = new EnuInteroperableTagFields(KEY_ELABLEAPPPROTOCOLE_MACADDRESSTYPE);

        public static readonly EnuInteroperableTagFields ElaBleEmulatedAppProtocol_EnableBleEmulated = new EnuInteroperableTagFields(KEY_ELABLEEMULATEDAPPPROTOCOL_ENABLEBLEEMULATED);
        public static readonly EnuInteroperableTagFields ElaBleEmulatedAppProtocol_PeriodBleEmulated = new EnuInteroperableTagFields(KEY_ELABLEEMULATEDAPPPROTOCOL_PERIODBLEEMULATED);
        public static readonly EnuInteroperableTagFields ElaBleEmulatedAppProtocol_FormatBleEmulated = new EnuInteroperableTagFields(KEY_ELABLEEMULATEDAPPPROTOCOL_FORMATBLEEMULATED);
        public static readonly EnuInteroperableTagFields ElaBleEmulatedAppProtocol_ProtocolTxPower = new EnuInteroperableTagFields(KEY_ELABLEEMULATEDAPPPROTOCOL_PROTOCOLTXPOWER);

        public static readonly EnuInteroperableTagFields ElaBleScannerAppProtocol_ScanRequestOnly = new EnuInteroperableTagFields(KEY_ELABLESCANNERAPPPROTOCOL_SCANREQUESTONLY);
        public static readonly EnuInteroperableTagFields ElaBleScannerAppProtocol_ScanDuration = new EnuInteroperableTagFields(KEY_ELABLESCANNERAPPPROTOCOL_SCANDURATION);
        public static readonly EnuInteroperableTagFields ElaBleScannerAppProtocol_FilterType = new EnuInteroperableTagFields(KEY_ELABLESCANNERAPPPROTOCOL_FILTERTYPE);
        public static readonly EnuInteroperableTagFields ElaBleScannerAppProtocol_CinValue = new EnuInteroperableTagFields(KEY_ELABLESCANNERAPPPROTOCOL_CINVALUE);
        public static readonly EnuInteroperableTagFields ElaBleScannerAppProtocol_NumMacAddress = new EnuInteroperableTagFields(KEY_ELABLESCANNERAPPPROTOCOL_NUMMACADDRESS);
        public static readonly EnuInteroperableTagFields ElaBleScannerAppProtocol_MacAddressWhiteList = new EnuInteroperableTagFields(KEY_ELABLESCANNERAPPPROTOCOL_MACADDRESSWHITELIST);
        public static readonly EnuInteroperableTagFields ElaBleScannerAppProtocol_SecondaryFilter = new EnuInteroperableTagFields(KEY_ELABLESCANNERAPPPROTOCOL_SECONDARY_FILTER);
        /// <summary>
        /// The Ms in this member's name is not in its Value, so string-based callers must not add
        /// it.
        /// </summary>
        public static readonly EnuInteroperableTagFields ElaBleScannerAppProtocol_PeriodOfScanMs = new EnuInteroperableTagFields(KEY_ELABLESCANNERAPPPROTOCOL_PERIOD_OF_SCAN);


        public static readonly EnuInteroperableTagFields ElaLoRaAppProtocole_LoRaAppEUI = new EnuInteroperableTagFields(KEY_ELALORAAPPPROTOCOLE_LORAAPPEUI);
        public static readonly EnuInteroperableTagFields ElaLoRaAppProtocole_LoRaAppKey = new EnuInteroperableTagFields(KEY_ELALORAAPPPROTOCOLE_LORAAPPKEY);

        public static readonly EnuInteroperableTagFields ElaLoRaAppProtocole_LoRaClass = new EnuInteroperableTagFields(KEY_ELALORAAPPPROTOCOLE_LORACLASS);


        public static readonly EnuInteroperableTagFields ElaLoRaAppProtocole_LoRaDrMode = new EnuInteroperableTagFields(KEY_ELALORAAPPPROTOCOLE_LORADRMODE);
        public static readonly EnuInteroperableTagFields ElaLoRaAppProtocole_LoRaTxAck = new EnuInteroperableTagFields(KEY_ELALORAAPPPROTOCOLE_LORATXACK);
        public static readonly EnuInteroperableTagFields ElaLoRaAppProtocole_GPSRequestOnly = new EnuInteroperableTagFields(KEY_ELALORAAPPPROTOCOLE_GPSREQUESTONLY);
        public static readonly EnuInteroperableTagFields ElaLoRaAppProtocole_ProtocolTxPower = new EnuInteroperableTagFields(KEY_ELALORAAPPPROTOCOLE_PROTOCOLTXPOWER);

        public static readonly EnuInteroperableTagFields ElaQuuppaAppProtocole_EnableAcc = new EnuInteroperableTagFields(KEY_ELAQUUPPAAPPPROTOCOLE_ENABLEACC);
        public static readonly EnuInteroperableTagFields ElaQuuppaAppProtocole_LongSleepStorage = new EnuInteroperableTagFields(KEY_ELAQUUPPAAPPPROTOCOLE_LONGSLEEPSTORAGE);


        public static readonly EnuInteroperableTagFields RenroRioAppProtocole_NetworkAddress = new EnuInteroperableTagFields(KEY_RENRORIOAPPPROTOCOLE_NETWORKADDRESS);
        public static readonly EnuInteroperableTagFields RenroRioAppProtocole_NetworkChannel = new EnuInteroperableTagFields(KEY_RENRORIOAPPPROTOCOLE_NETWORKCHANNEL);
        public static readonly EnuInteroperableTagFields RenroRioAppProtocole_NetworkClass = new EnuInteroperableTagFields(KEY_RENRORIOAPPPROTOCOLE_NETWORKCLASS);
        public static readonly EnuInteroperableTagFields RenroRioAppProtocole_NetworkRole = new EnuInteroperableTagFields(KEY_RENRORIOAPPPROTOCOLE_NETWORKROLE);

        public static readonly EnuInteroperableTagFields RenroRioAppProtocole_BattVoltagePeriod = new EnuInteroperableTagFields(KEY_RENRORIOAPPPROTOCOLE_BATT_VOLTAGE_PERIOD);

        public static readonly EnuInteroperableTagFields TxEmitPeriod01 = new EnuInteroperableTagFields(KEY_TXEMITPERIOD01);
        public static readonly EnuInteroperableTagFields TxEmitPeriod02 = new EnuInteroperableTagFields(KEY_TXEMITPERIOD02);
        public static readonly EnuInteroperableTagFields SimultSensorConfig = new EnuInteroperableTagFields(KEY_SIMULTSENSORCONFIG);
        public static readonly EnuInteroperableTagFields SensorMeasPeriod = new EnuInteroperableTagFields(KEY_SENSORMEASPERIOD);
        public static readonly EnuInteroperableTagFields SensorMeasPeriod2 = new EnuInteroperableTagFields(KEY_SENSORMEASPERIOD2);
        public static readonly EnuInteroperableTagFields AccLatency = new EnuInteroperableTagFields(KEY_ACCLATENCY);
        public static readonly EnuInteroperableTagFields MagLatency = new EnuInteroperableTagFields(KEY_MAGLATENCY);

        public static readonly EnuInteroperableTagFields PirSensivityLevel = new EnuInteroperableTagFields(KEY_PIRSENSIVITYLEVEL);
        public static readonly EnuInteroperableTagFields TdRangeMode = new EnuInteroperableTagFields(KEY_TDRANGEMODE);

        public static readonly EnuInteroperableTagFields DotRssiLevel = new EnuInteroperableTagFields(KEY_DOT_RSSI_LEVEL);
        public static readonly EnuInteroperableTagFields DotActivationDelay = new EnuInteroperableTagFields(KEY_DOT_ACTIVATION_DELAY);
        public static readonly EnuInteroperableTagFields DotDisableDelay = new EnuInteroperableTagFields(KEY_DOT_DISABLE_DELAY);
        public static readonly EnuInteroperableTagFields DotResetTime = new EnuInteroperableTagFields(KEY_DOT_RESET_TIME);

        public static readonly EnuInteroperableTagFields BinarySensorHoldEnable = new EnuInteroperableTagFields(KEY_BINARYSENSOR_HOLD_ENABLE);
        public static readonly EnuInteroperableTagFields BinarySensorHoldDuration = new EnuInteroperableTagFields(KEY_BINARYSENSOR_HOLD_DURATION);
        public static readonly EnuInteroperableTagFields BinarySensorMinimalDurationEnable = new EnuInteroperableTagFields(KEY_BINARYSENSOR_MINIMAL_DURATION_ENABLE);
        public static readonly EnuInteroperableTagFields BinarySensorMinimalDurationValue = new EnuInteroperableTagFields(KEY_BINARYSENSOR_MINIMAL_DURATION_VALUE);

        public static readonly EnuInteroperableTagFields SensorAverageDepth = new EnuInteroperableTagFields(KEY_SENSOR_AVERAGE_DEPTH_VALUE);

        public static readonly EnuInteroperableTagFields SerialNumber = new EnuInteroperableTagFields(KEY_SERIALNUMBER);
        public static readonly EnuInteroperableTagFields CommandNumber = new EnuInteroperableTagFields(KEY_COMMANDNUMBER);
        public static readonly EnuInteroperableTagFields ManufacturingDate = new EnuInteroperableTagFields(KEY_MANUFACTURINGDATE);

        public static readonly EnuInteroperableTagFields IsLedMounted = new EnuInteroperableTagFields(KEY_ISLEDMOUNTED);
        public static readonly EnuInteroperableTagFields IsBuzzerMounted = new EnuInteroperableTagFields(KEY_ISBUZZERMOUNTED);
        public static readonly EnuInteroperableTagFields UseBoardDetection = new EnuInteroperableTagFields(KEY_USEBOARDDETECTION);

        public static readonly EnuInteroperableTagFields DiagnosticFlag = new EnuInteroperableTagFields(KEY_DIAGNOSTICFLAG);
        public static readonly EnuInteroperableTagFields ProductRange = new EnuInteroperableTagFields(KEY_PRODUCTRANGE);
        public static readonly EnuInteroperableTagFields ColdChainMode = new EnuInteroperableTagFields(KEY_COLDCHAINMODE);
        public static readonly EnuInteroperableTagFields FastConnectAfterNfrEnable = new EnuInteroperableTagFields(KEY_FASTCONNECTAFTERNFRENABLE);
        public static readonly EnuInteroperableTagFields FastConnectAfterNfcTime = new EnuInteroperableTagFields(KEY_FASTCONNECTAFTERNFCTIME);

        public static readonly EnuInteroperableTagFields CalibrationT_IsEnable = new EnuInteroperableTagFields(KEY_CALIBRATIONT_ISENABLE);
        public static readonly EnuInteroperableTagFields CalibrationT_NumberCalibrationPoly = new EnuInteroperableTagFields(KEY_CALIBRATIONT_NUMBERCALIBRATIONPOLY);
        public static readonly EnuInteroperableTagFields CalibrationT_CoeffPolynome = new EnuInteroperableTagFields(KEY_CALIBRATIONT_COEFFPOLYNOME);
        public static readonly EnuInteroperableTagFields CalibrationT_ExponentPolynome = new EnuInteroperableTagFields(KEY_CALIBRATIONT_EXPONENTPOLYNOME);

        public static readonly EnuInteroperableTagFields CalibrationRH_IsEnable = new EnuInteroperableTagFields(KEY_CALIBRATIONRH_ISENABLE);
        public static readonly EnuInteroperableTagFields CalibrationRH_NumberCalibrationPoly = new EnuInteroperableTagFields(KEY_CALIBRATIONRH_NUMBERCALIBRATIONPOLY);
        public static readonly EnuInteroperableTagFields CalibrationRH_CoeffPolynome = new EnuInteroperableTagFields(KEY_CALIBRATIONRH_COEFFPOLYNOME);
        public static readonly EnuInteroperableTagFields CalibrationRH_ExponentPolynome = new EnuInteroperableTagFields(KEY_CALIBRATIONRH_EXPONENTPOLYNOME);

        public static readonly EnuInteroperableTagFields NFCPassword = new EnuInteroperableTagFields(KEY_NFCPASSWORD);
        public static readonly EnuInteroperableTagFields BLEPasswordLv1 = new EnuInteroperableTagFields(KEY_BLEPASSWORDLV1);
        public static readonly EnuInteroperableTagFields BLEPasswordLv2 = new EnuInteroperableTagFields(KEY_BLEPASSWORDLV2);
        public static readonly EnuInteroperableTagFields BLEPasswordLv3 = new EnuInteroperableTagFields(KEY_BLEPASSWORDLV3);

        public static readonly EnuInteroperableTagFields AesEcb128BitsKey = new EnuInteroperableTagFields(KEY_AESECB128BITSKEY);
        public static readonly EnuInteroperableTagFields AesEcb128BitsKey2 = new EnuInteroperableTagFields(KEY_AESECB128BITSKEY2);

        public static readonly EnuInteroperableTagFields SecurityMode = new EnuInteroperableTagFields(KEY_SECURITYMODE);

        public static readonly EnuInteroperableTagFields SuperUserAuthent = new EnuInteroperableTagFields(KEY_SUPERUSERAUTHENT);
        public static readonly EnuInteroperableTagFields ReadOnlyAuthentication = new EnuInteroperableTagFields(KEY_READONLYAUTHENTICATION);

        public static readonly EnuInteroperableTagFields ElaBaseDataLogger_isEnable = new EnuInteroperableTagFields(KEY_ELABASEDATALOGGER_ISENABLE);
        public static readonly EnuInteroperableTagFields DataloggerPeriod = new EnuInteroperableTagFields(KEY_DATALOGGERPERIOD);
        public static readonly EnuInteroperableTagFields DataloggerPeriod2 = new EnuInteroperableTagFields(KEY_DATALOGGERPERIOD2);

        public static readonly EnuInteroperableTagFields DateCalibration = new EnuInteroperableTagFields(KEY_DATECALIBRATION);
        public static readonly EnuInteroperableTagFields DataValueReport = new EnuInteroperableTagFields(KEY_DATAVALUEREPORT);
        public static readonly EnuInteroperableTagFields NumberReportValues = new EnuInteroperableTagFields(KEY_NUMBERREPORTVALUES);
        public static readonly EnuInteroperableTagFields MeasuredValues = new EnuInteroperableTagFields(KEY_MEASUREDVALUES);
        public static readonly EnuInteroperableTagFields TargetValues = new EnuInteroperableTagFields(KEY_TARGETVALUES);
        public static readonly EnuInteroperableTagFields ReportResult = new EnuInteroperableTagFields(KEY_REPORTRESULT);

        public static readonly EnuInteroperableTagFields BlocSize = new EnuInteroperableTagFields(KEY_BLOCSIZE);

        public static readonly EnuInteroperableTagFields MiniDataloggerSize = new EnuInteroperableTagFields(KEY_MINIDATALOGGERSIZE);

        public static readonly EnuInteroperableTagFields BleFrameType = new EnuInteroperableTagFields(KEY_BLEFRAMETYPE);
        public static readonly EnuInteroperableTagFields ElaBaseCustomFrame_Buffer = new EnuInteroperableTagFields(KEY_ELABASECUSTOMFRAME_BUFFER);

        public static readonly EnuInteroperableTagFields DataTransmitMode = new EnuInteroperableTagFields(KEY_DATATRANSMITMODE);
        public static readonly EnuInteroperableTagFields EventTxTimeMs = new EnuInteroperableTagFields(KEY_EVENTTXTIMEMS);

        public static readonly EnuInteroperableTagFields SensorEdgeDetectDT1 = new EnuInteroperableTagFields(KEY_SENSOREDGEDETECTDT1);
        public static readonly EnuInteroperableTagFields SensorEdgeDetectDT2 = new EnuInteroperableTagFields(KEY_SENSOREDGEDETECTDT2);
        public static readonly EnuInteroperableTagFields DTSensorInfoDetect = new EnuInteroperableTagFields(KEY_DTSENSORINFODETECT);

        public static readonly EnuInteroperableTagFields SensorThreshold01 = new EnuInteroperableTagFields(KEY_SENSORTHRESHOLD01);
        public static readonly EnuInteroperableTagFields SensorThreshold02 = new EnuInteroperableTagFields(KEY_SENSORTHRESHOLD02);

        public static readonly EnuInteroperableTagFields TimerCounterEnable = new EnuInteroperableTagFields(KEY_TIMERCOUNTERENABLE);
        public static readonly EnuInteroperableTagFields TimerDatalogMinimumPeriod = new EnuInteroperableTagFields(KEY_TIMERDATALOGMINIMUMPERIOD);

        public static readonly EnuInteroperableTagFields LedAlarmTimeout = new EnuInteroperableTagFields(KEY_LEDALARMTIMEOUT);
        public static readonly EnuInteroperableTagFields LedAlarmBlinkPeriod = new EnuInteroperableTagFields(KEY_LEDALARMBLINKPERIOD);
        public static readonly EnuInteroperableTagFields LedAlarmTotalTime = new EnuInteroperableTagFields(KEY_LEDALARMTOTALTIME);

        public static readonly EnuInteroperableTagFields NfcChipIdentifiant = new EnuInteroperableTagFields(KEY_NFCCHIPIDENTIFIANT);

        public static readonly EnuInteroperableTagFields LockNfcPassword = new EnuInteroperableTagFields(KEY_LOCKNFCPASSWORD);
        public static readonly EnuInteroperableTagFields LockNfcPack = new EnuInteroperableTagFields(KEY_LOCKNFCPACK);

        /// <summary>
        /// Spelled MAcAddress with a capital A, so code must reference it with that spelling.
        /// String callers of checkEnum must use its Value, "MacAddress"; checkEnum("MAcAddress")
        /// returns false.
        /// </summary>
        public static readonly EnuInteroperableTagFields MAcAddress = new EnuInteroperableTagFields(KEY_DATA_MACADDRESS);

        /// <summary>
        /// Returns true when strValue equals the Value of any public static member, walking the
        /// type's public fields on every call. The match is ordinal and case-sensitive, so "name"
        /// fails where "Name" succeeds. A null or empty strValue matches nothing and gives false,
        /// because every member's Value is a non-empty string. The scan repeats the reflection on
        /// each call and runs in linear time, and the result does not say which member matched.
        /// </summary>
        public static bool checkEnum(string strValue)
        {
            // GetFields() with no binding flags returns only public fields, so the private KEY_
            // strings and the protected value field are not visited. The order of the returned
            // array is not guaranteed, which does not matter because any match ends the search.
            System.Reflection.FieldInfo[] fields = typeof(EnuInteroperableTagFields).GetFields();
            foreach (System.Reflection.FieldInfo field in fields)
            {
                // GetValue(null) reads a static field, and every public field here is static, so
                // passing no target works; a public instance field added later would make this
                // call throw rather than be skipped. The type pattern skips fields of other types
                // and binds tmp, so only this type's members reach the string comparison.
                if (field.GetValue(null) is EnuInteroperableTagFields tmp && tmp.Value.Equals(strValue))
                {
                    // Stops at the first match. Even if two members shared a string, the answer
                    // would still be true.
                    return true;
                }
            }
            // Reached when no member's Value matched, which includes null, empty and wrongly cased
            // input such as "serialnumber".
            return false;
        }
    }
}
