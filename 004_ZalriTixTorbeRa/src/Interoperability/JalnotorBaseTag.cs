/*
 * Holds one tag's configuration as optional sections that MongoDB can store under a string id and
 * that System.Text.Json can read and write. fromJson parses into a temporary instance and copy
 * then moves its sections onto the receiver, while toJson writes the receiver with null members
 * left out. getProperty and setProperty give string-keyed access: a key from
 * EnuInteroperableTagFields is matched against a long if/else chain and routed to one nested
 * member, reading through null-conditional chains and creating missing sections on write. Protocol
 * settings are entries of properties.appProtocols, located by runtime type.
 */
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Interoperability.Model;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Interoperability.PolymorphicSerialization;

namespace ZalriTix.TorbeRa.Interoperability;

/// <summary>
/// Every section field may be null at any time, so each reader in this class goes through ?.
/// chains, and each setProperty branch creates the section it needs before writing. fromJson and
/// toJson work on this instance in place: fromJson replaces the sections of the receiver rather
/// than returning a new tag, and toJson reads the receiver's current state.
/// </summary>
public class JalnotorBaseTag : IJson
{
    /// <summary>
    /// The MongoDB driver uses _id as the document key, and the representation attribute makes it
    /// convert this string to and from an ObjectId when the document is stored or loaded.
    /// System.Text.Json ignores these attributes and writes the member simply as "_id".
    /// </summary>
    [BsonId]
    [BsonRepresentation(BsonType.ObjectId)]
    public string _id { get; set; }
    /// <summary>
    /// Read and written by the keys from VersionModel through GitFirmCodeVersion. Most of them
    /// carry plain strings, and ApplicationInfo carries an ApplicationInfo object that is stored by
    /// reference.
    /// </summary>
    public JalnotorHeader header { get; set; }
    /// <summary>
    /// The section that the most keys reach. It holds isEnable, the naming sub-section, the two
    /// TxEmitPeriod values and the appProtocols list. The protocol branches of setProperty create
    /// it before they check the value's type.
    /// </summary>
    public JalnotorGenericProperties properties { get; set; }
    /// <summary>
    /// Sensor timing, latency and detection settings. SimultSensorConfig is the only list here, and
    /// setProperty stores a copy of it.
    /// </summary>
    public JalnotorBaseSensor sensor { get; set; }
    /// <summary>
    /// Production data: strings, bools, uints and a DateTimeOffset. Every setProperty branch for it
    /// requires the exact boxed type.
    /// </summary>
    public JalnotorBaseProduction production { get; set; }
    /// <summary>
    /// Has two independent sub-sections, calibrationT and calibrationRH. Each is created on its own
    /// the first time one of its keys is written.
    /// </summary>
    public JalnotorGenericCalibration calibration { get; set; }
    /// <summary>
    /// Credentials and key strings plus the bool SecurityMode. getProperty returns them exactly as
    /// stored.
    /// </summary>
    public JalnotorBaseSecurty security { get; set; }
    /// <summary>
    /// Data logger settings and value lists. Its isEnable flag is separate from properties.isEnable
    /// and is reached through its own key.
    /// </summary>
    public JalnotorBaseDataLogger dataLogger { get; set; }
    public JalnotorBaseCustomFrame customFrame { get; set; }
    public JalnotorBaseIntelligentMode intelligentMode { get; set; }
    /// <summary>
    /// Read and written by the three LedAlarm keys. It is not mixed into GetHashCode.
    /// </summary>
    public JalnotorBaseAlarm alarm { get; set; }
    public JalnotorBaseNfcInfos nfcInfos { get; set; }
    /// <summary>
    /// No key in getProperty or setProperty reaches this section. Only copy and JSON serialization
    /// move it, and it is not part of the hash.
    /// </summary>
    public JalnotorBaseSynovioCommand synovioCommand { get; set; }
    /// <summary>
    /// getProperty reads only the last entry's identification, for the MAcAddress key. Apart from
    /// that, only copy, JSON and the hash touch this list.
    /// </summary>
    public List<JalnotorBaseData> datas { get; set; }
    /// <summary>
    /// Only copy, JSON serialization and GetHashCode use this list. No key maps to it.
    /// </summary>
    public List<JalnotorBaseCommandInfo> commands { get; set; }

    /// <summary>
    /// A shallow copy: every section reference is moved from o onto this, and _id is left as it
    /// was. Afterwards both tags share the same section objects and lists. If o.sensor was
    /// non-null, a later setProperty(SensorMeasPeriod, x) on this also changes o.sensor. If
    /// o.sensor was null, the write creates a fresh section on this only and o is unaffected. A
    /// null o throws at the first assignment, before any field has changed.
    /// </summary>
    public void copy(JalnotorBaseTag o)
    {
        this.header = o.header;
        this.properties = o.properties;
        this.sensor = o.sensor;
        this.production = o.production;
        this.calibration = o.calibration;
        this.dataLogger = o.dataLogger;
        this.security = o.security;
        this.customFrame = o.customFrame;
        this.intelligentMode = o.intelligentMode;
        this.alarm = o.alarm;
        this.nfcInfos = o.nfcInfos;
        this.synovioCommand = o.synovioCommand;
        // datas and commands are shared List instances after the copy. Adding an item to
        // this.datas therefore also grows o.datas, and the reverse.
        this.datas = o.datas;
        this.commands = o.commands;
    }

    /// <summary>
    /// Equality is decided entirely by ObjectEquality.ObjectEquals and does not compare the fields
    /// here one by one. GetHashCode below combines its own fixed set of fields, so the two methods
    /// are maintained separately.
    /// </summary>
    public override bool Equals(object o)
    {
       return ObjectEquality.ObjectEquals(this, o);
    }

    /// <summary>
    /// Parses json into a new JalnotorBaseTag and, only when parsing succeeds, overwrites this
    /// instance's sections through copy. Any exception is swallowed and reported as false, whether
    /// it comes from malformed JSON, a value of the wrong type, or a literal null document
    /// (Deserialize returns null and copy then dereferences it). copy is the last step and
    /// dereferences o in its first statement, so a failed call leaves this unchanged. The _id is
    /// never taken from the JSON.
    /// </summary>
    public bool fromJson(string json)
    {
       try
        {
            // The options are rebuilt on every call. WhenWritingNull applies only to output, so it
            // has no effect while reading. JalnotorBaseAppProtocoleConverter and
            // JsonStringEnumConverter are also registered by toJson, so both directions share
            // those mappings. ObjectToInferredTypesConverter is registered only here, for reading.
            // JsonStringEnumConverter accepts enums given as names, and by default as numbers too.
            var options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                Converters =
                    {
                        new JalnotorBaseAppProtocoleConverter(),
                        new JsonStringEnumConverter(),
                        new ObjectToInferredTypesConverter()
                    },
            };
            // Deserialization targets a fresh instance rather than this. An exception raised
            // partway through therefore leaves no partial state on the receiver.
            var o = JsonSerializer.Deserialize<JalnotorBaseTag>(json, options);
            // Merging through copy keeps this object's identity and its _id while replacing every
            // section. A section the JSON leaves out becomes null on the receiver, even if it was
            // set before the call.
            this.copy(o);
            return true;
        }
        catch (Exception)
        {
            // The exception detail is dropped, so callers only learn that the text could not be
            // applied. The caller cannot tell a syntax error from a type mismatch or a null
            // document.
            return false;
        }
    }

    /// <summary>
    /// Serializes this instance, including _id, leaving out every null member at any depth and
    /// writing enums as names. Example: a tag whose only non-null members are _id and header comes
    /// out as an object with just those two properties. Empty lists are not null, so they are still
    /// written, as [].
    /// </summary>
    public string toJson()
    {
        var options = new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,

            Converters =
                {
                    new JalnotorBaseAppProtocoleConverter(),
                    new JsonStringEnumConverter()
                },
        };
        return JsonSerializer.Serialize(this, options).Replace("\\u002B", "+");
    }

    /// <summary>
    /// Reads one setting by its EnuInteroperableTagFields key and returns it boxed as object. It
    /// returns null when the key matches no branch, when a section on the path is null, or when no
    /// protocol entry of the needed type exists. Results are the tag's own references: lists such
    /// as MeasuredValues or CoeffPolynome come back as the stored list, so changing the returned
    /// list changes the tag. A null field throws at the first Equals call.
    /// </summary>
    public object getProperty(string field)
    {
        // The key is compared with each branch's key in turn, top to bottom, until one matches.
        // Keys further down the chain, such as the NFC and MAcAddress keys, therefore pass through
        // every earlier comparison first.
        if (field.Equals(EnuInteroperableTagFields.VersionModel.Value))
        {
            // The ?. on header gives null instead of throwing when the header section was never
            // set. The same pattern protects every section read below.
            return this.header?.versionModel;
        }
        else if (field.Equals(EnuInteroperableTagFields.VersionFirmware.Value))
        {
            return this.header?.versionFirmware;
        }
        else if (field.Equals(EnuInteroperableTagFields.VersionTelvovo.Value))
        {
            return this.header?.versionTelvovo;
        }
        else if (field.Equals(EnuInteroperableTagFields.ApplicationInfo.Value))
        {
            return this.header?.applicationInfo;
        }
        else if (field.Equals(EnuInteroperableTagFields.StackVersion.Value))
        {
            return this.header?.stackVersion;
        }
        else if (field.Equals(EnuInteroperableTagFields.ReleaseState.Value))
        {
            return this.header?.releaseState;
        }
        else if (field.Equals(EnuInteroperableTagFields.TargetMicroprocessor.Value))
        {
            return this.header?.targetMicroprocessor;
        }
        else if (field.Equals(EnuInteroperableTagFields.GitFirmCodeVersion.Value))
        {
            return this.header?.gitFirmwareCodeVersion;
        }
        else if (field.Equals(EnuInteroperableTagFields.IsEnable.Value))
        {
            // A missing properties section gives null here, not false. A caller that unboxes the
            // result with (bool) has to check for null first.
            return this.properties?.isEnable;
        }
        else if (field.Equals(EnuInteroperableTagFields.Name.Value))
        {
            // Naming values sit two levels deep. Either properties or naming being null gives
            // null.
            return this.properties?.naming?.name;
        }
        else if (field.Equals(EnuInteroperableTagFields.SynovioIdentifiant.Value))
        {
            return this.properties?.naming?.synovioIdentifiant;
        }
        else if (field.Equals(EnuInteroperableTagFields.iBeaconUUID.Value))
        {
            return this.properties?.naming?.iBeaconUUID;
        }
        else if (field.Equals(EnuInteroperableTagFields.iBeaconMajor.Value))
        {
            return this.properties?.naming?.iBeaconMajor;
        }
        else if (field.Equals(EnuInteroperableTagFields.iBeaconMinor.Value))
        {
            return this.properties?.naming?.iBeaconMinor;
        }
        else if (field.Equals(EnuInteroperableTagFields.EddystoneNID.Value))
        {
            return this.properties?.naming?.eddystoneNID;
        }
        else if (field.Equals(EnuInteroperableTagFields.EddystoneBID.Value))
        {
            return this.properties?.naming?.eddystoneBID;
        }
        else if (field.Equals(EnuInteroperableTagFields.VirtualMacAddress.Value))
        {
            return this.properties?.naming?.virtualMacAddress;
        }
        else if (field.Equals(EnuInteroperableTagFields.LoraDevEUI.Value))
        {
            return this.properties?.naming?.loraDevEUI;
        }
        else if (field.Equals(EnuInteroperableTagFields.ManufacturerData.Value))
        {
            return this.properties?.naming?.manufacturerData;
        }
        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_TxChannel.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_NullPayloadNumber.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_IsBattVoltageInScanResp.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_EnableManufacturerData.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_ProtocolTxPower.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_MacAddressType.Value)
            )
        {
            // The six BLE keys share one outer test, so appProtocols is scanned only for these
            // keys; inside the loop the key is tested again to pick the member. The first
            // JalnotorBleAppProtocole entry in list order answers. Example: with appProtocols =
            // [LoRa entry, BLE entry] and key TxChannel, the loop skips the LoRa entry and returns
            // the BLE entry's TxChannel. With no BLE entry the loop ends and the method falls
            // through to its final return null.
            if (this.properties?.appProtocols != null)
            {
                foreach (var item in this.properties.appProtocols)
                {
                    // The is-pattern both filters by runtime type and gives a typed variable. It
                    // finds entries only when the list holds concrete protocol subclasses, which
                    // is what setProperty appends.
                    if (item is JalnotorBleAppProtocole obj)
                    {
                        if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_TxChannel.Value))
                        {
                            // The stored member is returned even when it is null. An entry that
                            // setProperty created for another key has only that key's member
                            // written; the others keep what the entry's constructor gave them.
                            return obj.TxChannel;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_NullPayloadNumber.Value))
                        {
                            return obj.NullPayloadNumber;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_IsBattVoltageInScanResp.Value))
                        {
                            return obj.IsBattVoltageInScanResp;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_EnableManufacturerData.Value))
                        {
                            return obj.EnableManufacturerData;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_ProtocolTxPower.Value))
                        {
                            return obj.ProtocolTxPower;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_MacAddressType.Value))
                        {
                            return obj.MacAddressType;
                        }
                    }
                }
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_EnableBleEmulated.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_PeriodBleEmulated.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_FormatBleEmulated.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_ProtocolTxPower.Value)
            )
        {
            // The same first-entry search, for the emulated BLE protocol. FormatBleEmulated comes
            // back as the entry's own list, which setProperty filled with a copy of the caller's
            // list.
            if (this.properties?.appProtocols != null)
            {
                foreach (var item in this.properties.appProtocols)
                {
                    if (item is JalnotorBleEmulatedAppProtocol obj)
                    {
                        if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_EnableBleEmulated.Value))
                        {
                            return obj.EnableBleEmulated;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_PeriodBleEmulated.Value))
                        {
                            return obj.PeriodBleEmulated;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_FormatBleEmulated.Value))
                        {
                            return obj.FormatBleEmulated;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_ProtocolTxPower.Value))
                        {
                            return obj.ProtocolTxPower;
                        }
                    }
                }
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_ScanRequestOnly.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_ScanDuration.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_FilterType.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_CinValue.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_NumMacAddress.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_MacAddressWhiteList.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_SecondaryFilter.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_PeriodOfScanMs.Value)
            )
        {
            // The same first-entry search, for the scanner protocol. Two keys differ from the
            // member they read: SecondaryFilter reads SecondFilter, and PeriodOfScanMs reads
            // ScannerPeriodMs.
            if (this.properties?.appProtocols != null)
            {
                foreach (var item in this.properties.appProtocols)
                {
                    if (item is JalnotorBleScannerAppProtocol obj)
                    {
                        if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_ScanRequestOnly.Value))
                        {
                            return obj.ScanRequestOnly;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_ScanDuration.Value))
                        {
                            return obj.ScanDuration;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_FilterType.Value))
                        {
                            return obj.FilterType;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_CinValue.Value))
                        {
                            return obj.CinValue;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_NumMacAddress.Value))
                        {
                            return obj.NumMacAddress;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_MacAddressWhiteList.Value))
                        {
                            // Returns the stored List<JalnotorPropertyObject>. To write this key
                            // back, setProperty needs the elements as a JalnotorPropertyObject[]
                            // array, for example through ToArray().
                            return obj.MacAddressWhiteList;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_SecondaryFilter.Value))
                        {
                            return obj.SecondFilter;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_PeriodOfScanMs.Value))
                        {
                            return obj.ScannerPeriodMs;
                        }
                    }
                }
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaAppEUI.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaAppKey.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaClass.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaDrMode.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaTxAck.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_GPSRequestOnly.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_ProtocolTxPower.Value)
            )
        {
            // The same first-entry search, for LoRa. LoRaAppKey and LoRaAppEUI are returned as the
            // stored wrapper objects, not as copies.
            if (this.properties?.appProtocols != null)
            {
                foreach (var item in this.properties.appProtocols)
                {
                    if (item is JalnotorLoRaAppProtocole obj)
                    {
                        if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaAppEUI.Value))
                        {
                            return obj.LoRaAppEUI;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaAppKey.Value))
                        {
                            return obj.LoRaAppKey;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaClass.Value))
                        {
                            return obj.LoRaClass;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaDrMode.Value))
                        {
                            return obj.LoRaDrMode;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaTxAck.Value))
                        {
                            return obj.LoRaTxAck;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_GPSRequestOnly.Value))
                        {
                            return obj.GPSRequestOnly;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_ProtocolTxPower.Value))
                        {
                            return obj.ProtocolTxPower;
                        }
                    }
                }
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.JalnotorQuuppaAppProtocole_EnableAcc.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorQuuppaAppProtocole_LongSleepStorage.Value)
            )
        {
            // The same search, for Quuppa. Both members are written as plain bools by setProperty.
            if (this.properties?.appProtocols != null)
            {
                foreach (var item in this.properties.appProtocols)
                {
                    if (item is JalnotorQuuppaAppProtocole obj)
                    {
                        if (field.Equals(EnuInteroperableTagFields.JalnotorQuuppaAppProtocole_EnableAcc.Value))
                        {
                            return obj.EnableAcc;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.JalnotorQuuppaAppProtocole_LongSleepStorage.Value))
                        {
                            return obj.LongSleepStorage;
                        }
                    }
                }
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkAddress.Value) ||
                 field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkChannel.Value) ||
                 field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkClass.Value) ||
                 field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkRole.Value) ||
                 field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_BattVoltagePeriod.Value)
            )
        {
            // First Synovio protocol entry wins. If there is none, the result is null.
            if (this.properties?.appProtocols != null)
            {
                foreach (var item in this.properties.appProtocols)
                {
                    if (item is RenroRioAppProtocole obj)
                    {
                        if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkAddress.Value))
                        {
                            return obj.NetworkAddress;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkChannel.Value))
                        {
                            return obj.NetworkChannel;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkClass.Value))
                        {
                            return obj.NetworkClass;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkRole.Value))
                        {
                            return obj.NetworkRole;
                        }
                        else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_BattVoltagePeriod.Value))
                        {
                            return obj.BattVoltagePeriod;
                        }
                    }
                }
            }
        }
        else
        {
            // The keys of the fixed sections are tested only after none of the protocol groups
            // matched, so a protocol key never reaches this part of the chain.
            if (field.Equals(EnuInteroperableTagFields.TxEmitPeriod01.Value))
            {
                // The TxEmitPeriod values sit directly on properties, not under naming or inside
                // appProtocols.
                return this.properties?.TxEmitPeriod01;
            }
            else if (field.Equals(EnuInteroperableTagFields.TxEmitPeriod02.Value))
            {
                return this.properties?.TxEmitPeriod02;
            }
            else if (field.Equals(EnuInteroperableTagFields.SimultSensorConfig.Value))
            {
                // SimultSensorConfig is returned as the sensor section's own list. Editing the
                // returned list edits the tag.
                return this.sensor?.SimultSensorConfig;
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorMeasPeriod.Value))
            {
                return this.sensor?.SensorMeasPeriod;
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorMeasPeriod2.Value))
            {
                return this.sensor?.SensorMeasPeriod2;
            }
            else if (field.Equals(EnuInteroperableTagFields.AccLatency.Value))
            {
                return this.sensor?.AccLatency;
            }
            else if (field.Equals(EnuInteroperableTagFields.MagLatency.Value))
            {
                return this.sensor?.MagLatency;
            }
            else if (field.Equals(EnuInteroperableTagFields.PirSensivityLevel.Value))
            {
                return this.sensor?.PirSensivityLevel;
            }
            else if (field.Equals(EnuInteroperableTagFields.TdRangeMode.Value))
            {
                return this.sensor?.TdRangeMode;
            }
            else if (field.Equals(EnuInteroperableTagFields.DotRssiLevel.Value))
            {
                return this.sensor?.DotRssiLevel;
            }
            else if (field.Equals(EnuInteroperableTagFields.DotActivationDelay.Value))
            {
                return this.sensor?.DotActivationDelay;
            }
            else if (field.Equals(EnuInteroperableTagFields.DotDisableDelay.Value))
            {
                return this.sensor?.DotDisableDelay;
            }
            else if (field.Equals(EnuInteroperableTagFields.DotResetTime.Value))
            {
                return this.sensor?.DotResetTime;
            }
            else if (field.Equals(EnuInteroperableTagFields.BinarySensorHoldEnable.Value))
            {
                return this.sensor?.BinarySensorHoldEnable;
            }
            else if (field.Equals(EnuInteroperableTagFields.BinarySensorHoldDuration.Value))
            {
                return this.sensor?.BinarySensorHoldDuration;
            }
            else if (field.Equals(EnuInteroperableTagFields.BinarySensorMinimalDurationEnable.Value))
            {
                return this.sensor?.BinarySensorMinimalDurationEnable;
            }
            else if (field.Equals(EnuInteroperableTagFields.BinarySensorMinimalDurationValue.Value))
            {
                return this.sensor?.BinarySensorMinimalDurationValue;
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorAverageDepth.Value))
            {
                return this.sensor?.SensorAverageDepth;
            }
            else if (field.Equals(EnuInteroperableTagFields.SerialNumber.Value))
            {
                // SerialNumber, CommandNumber and ProductRange are stored as strings. Only a
                // non-null string can set them through setProperty.
                return this.production?.SerialNumber;
            }
            else if (field.Equals(EnuInteroperableTagFields.CommandNumber.Value))
            {
                return this.production?.CommandNumber;
            }
            else if (field.Equals(EnuInteroperableTagFields.ManufacturingDate.Value))
            {
                // setProperty stores this value only from a boxed DateTimeOffset. When the
                // production section exists and holds a value, the result unboxes as
                // DateTimeOffset; a missing production section gives null.
                return this.production?.ManufacturingDate;
            }
            else if (field.Equals(EnuInteroperableTagFields.IsLedMounted.Value))
            {
                return this.production?.IsLedMounted;
            }
            else if (field.Equals(EnuInteroperableTagFields.IsBuzzerMounted.Value))
            {
                return this.production?.IsBuzzerMounted;
            }
            else if (field.Equals(EnuInteroperableTagFields.UseBoardDetection.Value))
            {
                return this.production?.UseBoardDetection;
            }
            else if (field.Equals(EnuInteroperableTagFields.DiagnosticFlag.Value))
            {
                // DiagnosticFlag is written only from a boxed uint, so a caller reading it back
                // can expect that type whenever setProperty was the writer.
                return this.production?.DiagnosticFlag;
            }
            else if (field.Equals(EnuInteroperableTagFields.ProductRange.Value))
            {
                return this.production?.ProductRange;
            }
            else if (field.Equals(EnuInteroperableTagFields.ColdChainMode.Value))
            {
                return this.production?.ColdChainMode;
            }
            else if (field.Equals(EnuInteroperableTagFields.FastConnectAfterNfrEnable.Value))
            {
                return this.production?.FastConnectAfterNfrEnable;
            }
            else if (field.Equals(EnuInteroperableTagFields.FastConnectAfterNfcTime.Value))
            {
                return this.production?.FastConnectAfterNfcTime;
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationT_IsEnable.Value))
            {
                // The calibration keys reach one of two sub-sections, calibrationT or
                // calibrationRH, and a null at either level gives null. Only calibrationT has a
                // NumberCalibrationPoly key in this chain.
                return this.calibration?.calibrationT?.IsEnable;
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationT_NumberCalibrationPoly.Value))
            {
                return this.calibration?.calibrationT?.NumberCalibrationPoly;
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationT_CoeffPolynome.Value))
            {
                // Returns the sub-section's own List<int>. setProperty stores a copy of the
                // caller's list, so this is the tag's list and not the one originally passed in.
                return this.calibration?.calibrationT?.CoeffPolynome;
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationT_ExponentPolynome.Value))
            {
                return this.calibration?.calibrationT?.ExponentPolynome;
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationRH_IsEnable.Value))
            {
                return this.calibration?.calibrationRH?.IsEnable;
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationRH_CoeffPolynome.Value))
            {
                return this.calibration?.calibrationRH?.CoeffPolynome;
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationRH_ExponentPolynome.Value))
            {
                return this.calibration?.calibrationRH?.ExponentPolynome;
            }
            else if (field.Equals(EnuInteroperableTagFields.NFCPassword.Value))
            {
                // The security values are returned exactly as stored, with no masking or
                // transformation in this method.
                return this.security?.NFCPassword;
            }
            else if (field.Equals(EnuInteroperableTagFields.BLEPasswordLv1.Value))
            {
                return this.security?.BLEPasswordLv1;
            }
            else if (field.Equals(EnuInteroperableTagFields.BLEPasswordLv2.Value))
            {
                return this.security?.BLEPasswordLv2;
            }
            else if (field.Equals(EnuInteroperableTagFields.BLEPasswordLv3.Value))
            {
                return this.security?.BLEPasswordLv3;
            }
            else if (field.Equals(EnuInteroperableTagFields.AesEcb128BitsKey.Value))
            {
                // The two AES key strings are read the same way, each from its own member on the
                // security section.
                return this.security?.AesEcb128BitsKey;
            }
            else if (field.Equals(EnuInteroperableTagFields.AesEcb128BitsKey2.Value))
            {
                return this.security?.AesEcb128BitsKey2;
            }
            else if (field.Equals(EnuInteroperableTagFields.SecurityMode.Value))
            {
                return this.security?.SecurityMode;
            }
            else if (field.Equals(EnuInteroperableTagFields.SuperUserAuthent.Value))
            {
                return this.security?.SuperUserAuthent;
            }
            else if (field.Equals(EnuInteroperableTagFields.ReadOnlyAuthentication.Value))
            {
                return this.security?.ReadOnlyAuthentication;
            }
            else if (field.Equals(EnuInteroperableTagFields.JalnotorBaseDataLogger_isEnable.Value))
            {
                // The data logger has its own enable flag, reached through
                // JalnotorBaseDataLogger_isEnable. It is separate from the IsEnable key, which
                // reads properties.isEnable.
                return this.dataLogger?.isEnable;
            }
            else if (field.Equals(EnuInteroperableTagFields.DataloggerPeriod.Value))
            {
                return this.dataLogger?.DataloggerPeriod;
            }
            else if (field.Equals(EnuInteroperableTagFields.DataloggerPeriod2.Value))
            {
                return this.dataLogger?.DataloggerPeriod2;
            }
            else if (field.Equals(EnuInteroperableTagFields.DateCalibration.Value))
            {
                return this.dataLogger?.DateCalibration;
            }
            else if (field.Equals(EnuInteroperableTagFields.DataValueReport.Value))
            {
                return this.dataLogger?.DataValueReport;
            }
            else if (field.Equals(EnuInteroperableTagFields.NumberReportValues.Value))
            {
                // The key NumberReportValues reads the member spelled NumberReportValules.
                // setProperty uses the same pairing.
                return this.dataLogger?.NumberReportValules;
            }
            else if (field.Equals(EnuInteroperableTagFields.MeasuredValues.Value))
            {
                // MeasuredValues and TargetValues come back as the data logger's own lists.
                // Changing the result changes the tag.
                return this.dataLogger?.MeasuredValues;
            }
            else if (field.Equals(EnuInteroperableTagFields.TargetValues.Value))
            {
                return this.dataLogger?.TargetValues;
            }
            else if (field.Equals(EnuInteroperableTagFields.ReportResult.Value))
            {
                return this.dataLogger?.ReportResult;
            }
            else if (field.Equals(EnuInteroperableTagFields.BlocSize.Value))
            {
                return this.dataLogger?.BlocSize;
            }
            else if (field.Equals(EnuInteroperableTagFields.MiniDataloggerSize.Value))
            {
                return this.dataLogger?.MiniDataloggerSize;
            }
            else if (field.Equals(EnuInteroperableTagFields.BleFrameType.Value))
            {
                return this.customFrame?.BleFrameType;
            }
            else if (field.Equals(EnuInteroperableTagFields.JalnotorBaseCustomFrame_Buffer.Value))
            {
                // Buffer is written only as a string by setProperty and is returned as stored.
                return this.customFrame?.Buffer;
            }
            else if (field.Equals(EnuInteroperableTagFields.DataTransmitMode.Value))
            {
                // All the intelligent-mode members share one section, so a null intelligentMode
                // gives null for each of these keys.
                return this.intelligentMode?.DataTransmitMode;
            }
            else if (field.Equals(EnuInteroperableTagFields.EventTxTimeMs.Value))
            {
                return this.intelligentMode?.EventTxTimeMs;
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorEdgeDetectDT1.Value))
            {
                return this.intelligentMode?.SensorEdgeDetectDT1;
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorEdgeDetectDT2.Value))
            {
                return this.intelligentMode?.SensorEdgeDetectDT2;
            }
            else if (field.Equals(EnuInteroperableTagFields.DTSensorInfoDetect.Value))
            {
                return this.intelligentMode?.DTSensorInfoDetect;
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorThreshold01.Value))
            {
                return this.intelligentMode?.SensorThreshold01;
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorThreshold02.Value))
            {
                return this.intelligentMode?.SensorThreshold02;
            }
            else if (field.Equals(EnuInteroperableTagFields.TimerCounterEnable.Value))
            {
                return this.intelligentMode?.TimerCounterEnable;
            }
            else if (field.Equals(EnuInteroperableTagFields.TimerDatalogMinimumPeriod.Value))
            {
                return this.intelligentMode?.TimerDatalogMinimumPeriod;
            }
            else if (field.Equals(EnuInteroperableTagFields.LedAlarmTimeout.Value))
            {
                // The three alarm timings are read from the alarm section and give null when it
                // was never set.
                return this.alarm?.LedAlarmTimeout;
            }
            else if (field.Equals(EnuInteroperableTagFields.LedAlarmBlinkPeriod.Value))
            {
                return this.alarm?.LedAlarmBlinkPeriod;
            }
            else if (field.Equals(EnuInteroperableTagFields.LedAlarmTotalTime.Value))
            {
                return this.alarm?.LedAlarmTotalTime;
            }
            else if (field.Equals(EnuInteroperableTagFields.NfcChipIdentifiant.Value))
            {
                // nfcInfos is read through three keys. LockNfcPassword and LockNfcPack read the
                // members NfcPassword and NfcPack.
                return this.nfcInfos?.NfcChipIdentifiant;
            }
            else if (field.Equals(EnuInteroperableTagFields.LockNfcPassword.Value))
            {
                return this.nfcInfos?.NfcPassword;
            }
            else if (field.Equals(EnuInteroperableTagFields.LockNfcPack.Value))
            {
                return this.nfcInfos?.NfcPack;
            }
            else if (field.Equals(EnuInteroperableTagFields.MAcAddress.Value))
            {
                // The MAC address is taken from the last entry of datas, the most recently
                // appended one. It is wrapped in a new JalnotorPropertyObject rather than returned
                // raw. An empty or null datas list gives null.
                if (this.datas?.Count > 0)
                {
                    // Only the last entry is inspected. If its identification is null, this branch
                    // does nothing and control reaches the final return null, even when earlier
                    // entries carry a MAC address. Example: with three entries, datas[2] is read;
                    // if datas[2].identification is null, the result is null.
                    if(this.datas[this.datas.Count - 1].identification != null)
                    {
                        // A new wrapper is built on each call, so two calls return different
                        // JalnotorPropertyObject instances that hold the same value. Assigning a
                        // new value to the returned wrapper does not change the tag.
                        return new JalnotorPropertyObject { value = this.datas[this.datas.Count - 1].identification.macaddress };
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        // The shared exit for keys that matched no branch, for protocol keys with no entry of the
        // needed type, and for the MAcAddress case whose last entry lacks identification.
        return null;
    }

    /// <summary>
    /// Writes one tag setting by its field key. It returns true only when the key is known and the
    /// value has the exact runtime type that branch tests for. A boxed int does not satisfy "is
    /// uint", and a List&lt;JalnotorPropertyObject&gt; does not satisfy "is
    /// JalnotorPropertyObject[]". On a type mismatch nothing is changed and the result is false,
    /// except that the protocol branches still create properties and appProtocols first. Missing
    /// sections are created on demand, so a successful write never needs a prior setup call. A null
    /// field throws.
    /// </summary>
    public bool setProperty(string field, object value)
    {
        // The key order follows getProperty. For the header strings, "as string" turns a null or
        // non-string value into null, so such a call returns false and leaves header as it was.
        // header is created only once a string actually arrives. Across the whole method no branch
        // accepts null, so a setting cannot be cleared through setProperty.
        if (field.Equals(EnuInteroperableTagFields.VersionModel.Value))
        {
            string str = value as string;
            if (str != null)
            {
                if (this.header == null) this.header = new JalnotorHeader();
                this.header.versionModel = str;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.VersionFirmware.Value))
        {
            string str = value as string;
            if (str != null)
            {
                if (this.header == null) this.header = new JalnotorHeader();
                this.header.versionFirmware = str;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.VersionTelvovo.Value))
        {
            string str = value as string;
            if (str != null)
            {
                if (this.header == null) this.header = new JalnotorHeader();
                this.header.versionTelvovo = str;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.ApplicationInfo.Value))
        {
            // The ApplicationInfo object is stored by reference, so later changes to the caller's
            // object show through this tag.
            if (value is ApplicationInfo appInfoElement)
            {
                if (this.header == null) this.header = new JalnotorHeader();
                this.header.applicationInfo = appInfoElement;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.StackVersion.Value))
        {
            string str = value as string;
            if (str != null)
            {
                if (this.header == null) this.header = new JalnotorHeader();
                this.header.stackVersion = str;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.ReleaseState.Value))
        {
            string str = value as string;
            if (str != null)
            {
                if (this.header == null) this.header = new JalnotorHeader();
                this.header.releaseState = str;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.TargetMicroprocessor.Value))
        {
            string str = value as string;
            if (str != null)
            {
                if (this.header == null) this.header = new JalnotorHeader();
                this.header.targetMicroprocessor = str;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.GitFirmCodeVersion.Value))
        {
            string str = value as string;
            if (str != null)
            {
                if (this.header == null) this.header = new JalnotorHeader();
                this.header.gitFirmwareCodeVersion = str;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.IsEnable.Value))
        {
            // Only a boxed bool passes. A bool? that holds a value boxes to bool and passes too,
            // while a string such as "true" is rejected.
            if (value is bool b)
            {
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                this.properties.isEnable = b;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.Name.Value))
        {
            // Naming values must be JalnotorPropertyObject instances. They are stored by
            // reference.
            if (value is JalnotorPropertyObject obj)
            {
                // properties is created before naming because naming hangs off properties. Each is
                // created only if null, so naming values that are already there are kept.
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                if (this.properties.naming == null) this.properties.naming = new JalnotorNamingProperties();
                this.properties.naming.name = obj;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.SynovioIdentifiant.Value))
        {
            if (value is JalnotorPropertyObject obj)
            {
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                if (this.properties.naming == null) this.properties.naming = new JalnotorNamingProperties();
                this.properties.naming.synovioIdentifiant = obj;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.iBeaconUUID.Value))
        {
            if (value is JalnotorPropertyObject obj)
            {
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                if (this.properties.naming == null) this.properties.naming = new JalnotorNamingProperties();
                this.properties.naming.iBeaconUUID = obj;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.iBeaconMajor.Value))
        {
            if (value is JalnotorPropertyObject obj)
            {
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                if (this.properties.naming == null) this.properties.naming = new JalnotorNamingProperties();
                this.properties.naming.iBeaconMajor = obj;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.iBeaconMinor.Value))
        {
            if (value is JalnotorPropertyObject obj)
            {
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                if (this.properties.naming == null) this.properties.naming = new JalnotorNamingProperties();
                this.properties.naming.iBeaconMinor = obj;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.EddystoneNID.Value))
        {
            if (value is JalnotorPropertyObject obj)
            {
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                if (this.properties.naming == null) this.properties.naming = new JalnotorNamingProperties();
                this.properties.naming.eddystoneNID = obj;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.EddystoneBID.Value))
        {
            if (value is JalnotorPropertyObject obj)
            {
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                if (this.properties.naming == null) this.properties.naming = new JalnotorNamingProperties();
                this.properties.naming.eddystoneBID = obj;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.VirtualMacAddress.Value))
        {
            if (value is JalnotorPropertyObject obj)
            {
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                if (this.properties.naming == null) this.properties.naming = new JalnotorNamingProperties();
                this.properties.naming.virtualMacAddress = obj;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.LoraDevEUI.Value))
        {
            if (value is JalnotorPropertyObject obj)
            {
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                if (this.properties.naming == null) this.properties.naming = new JalnotorNamingProperties();
                this.properties.naming.loraDevEUI = obj;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.ManufacturerData.Value))
        {
            if (value is JalnotorPropertyObject obj)
            {
                if (this.properties == null) this.properties = new JalnotorGenericProperties();
                if (this.properties.naming == null) this.properties.naming = new JalnotorNamingProperties();
                this.properties.naming.manufacturerData = obj;
                return true;
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_TxChannel.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_NullPayloadNumber.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_IsBattVoltageInScanResp.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_EnableManufacturerData.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_ProtocolTxPower.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_MacAddressType.Value)
            )
        {
            // These two lines run before any type check. Even a rejected value therefore leaves
            // appProtocols non-null, possibly empty, which toJson then writes as an empty array
            // instead of leaving it out.
            if (this.properties == null) this.properties = new JalnotorGenericProperties();
            if (this.properties.appProtocols == null) this.properties.appProtocols = new List<JalnotorBaseAppProtocole>();

            // isDone records that a BLE entry exists, not that the write succeeded. Once it is
            // set, no new entry is appended, even when the value is rejected.
            bool isDone = false;
            // Scans in list order, and the first BLE entry receives the write and the method
            // returns at once. If the value has the wrong type, the loop moves on to any later BLE
            // entry, which rejects it the same way, and the method ends with false.
            foreach (var item in this.properties.appProtocols)
            {
                if (item is JalnotorBleAppProtocole obj)
                {
                    isDone = true;
                    if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_TxChannel.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.TxChannel = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_NullPayloadNumber.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.NullPayloadNumber = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_IsBattVoltageInScanResp.Value))
                    {
                        // IsBattVoltageInScanResp and EnableManufacturerData take a plain bool.
                        // The other BLE settings take a JalnotorPropertyObject.
                        if (value is bool b)
                        {
                            obj.IsBattVoltageInScanResp = b;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_EnableManufacturerData.Value))
                    {
                        if (value is bool ob)
                        {
                            obj.EnableManufacturerData = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_ProtocolTxPower.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.ProtocolTxPower = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_MacAddressType.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.MacAddressType = ob;
                            return true;
                        }
                    }
                }
            }

            // Reached only when the list held no BLE entry. Example: with an empty list, key
            // ProtocolTxPower and a JalnotorPropertyObject value, one new BLE entry with only
            // ProtocolTxPower set is appended, the list count becomes 1, and the result is true.
            if (!isDone)
            {
                // The entry is created before the type test. If the value is rejected, it is
                // dropped without being added, so the list is unchanged.
                var newobj = new JalnotorBleAppProtocole();
                if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_TxChannel.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.TxChannel = ob;
                        // The member is set before Add, so the entry is already in its final state
                        // when it joins the list.
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_NullPayloadNumber.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.NullPayloadNumber = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_IsBattVoltageInScanResp.Value))
                {
                    if (value is bool b)
                    {
                        newobj.IsBattVoltageInScanResp = b;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_EnableManufacturerData.Value))
                {
                    if (value is bool ob)
                    {
                        newobj.EnableManufacturerData = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_ProtocolTxPower.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.ProtocolTxPower = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleAppProtocole_MacAddressType.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.MacAddressType = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }

            }
        }
        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_EnableBleEmulated.Value)
           || field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_PeriodBleEmulated.Value)
           || field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_FormatBleEmulated.Value)
           || field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_ProtocolTxPower.Value)
           )
        {
            if (this.properties == null) this.properties = new JalnotorGenericProperties();
            if (this.properties.appProtocols == null) this.properties.appProtocols = new List<JalnotorBaseAppProtocole>();

            // Emulated BLE follows the same find-or-append rule as the BLE block above. Only
            // FormatBleEmulated needs a List<JalnotorSensorProperty>; the other settings take a
            // JalnotorPropertyObject.
            bool isDone = false;
            foreach (var item in this.properties.appProtocols)
            {
                if (item is JalnotorBleEmulatedAppProtocol obj)
                {
                    isDone = true;
                    if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_EnableBleEmulated.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.EnableBleEmulated = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_PeriodBleEmulated.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.PeriodBleEmulated = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_FormatBleEmulated.Value))
                    {
                        if (value is List<JalnotorSensorProperty> ob)
                        {
                            // The incoming list is copied into a fresh list, so later changes to
                            // the caller's list do not reach the tag. The JalnotorSensorProperty
                            // items themselves are shared, not cloned.
                            obj.FormatBleEmulated = new List<JalnotorSensorProperty>();
                            // Each call replaces the stored list instead of merging into it, so
                            // earlier items in FormatBleEmulated are dropped. An empty input list
                            // leaves an empty, non-null list.
                            for (int i = 0; i < ob.Count; i++)
                            {
                                obj.FormatBleEmulated.Add(ob[i]);
                            }
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_ProtocolTxPower.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.ProtocolTxPower = ob;
                            return true;
                        }
                    }
                }
            }

            // No emulated entry existed, so a new one is appended, but only when the value's type
            // passes.
            if (!isDone)
            {
                var newobj = new JalnotorBleEmulatedAppProtocol();
                if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_EnableBleEmulated.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.EnableBleEmulated = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_PeriodBleEmulated.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.PeriodBleEmulated = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_FormatBleEmulated.Value))
                {
                    // The same element-by-element copy as on the existing-entry path, so a newly
                    // created entry does not hold the caller's list either.
                    if (value is List<JalnotorSensorProperty> ob)
                    {
                        newobj.FormatBleEmulated = new List<JalnotorSensorProperty>();
                        for (int i = 0; i < ob.Count; i++)
                        {
                            newobj.FormatBleEmulated.Add(ob[i]);
                        }
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleEmulatedAppProtocol_ProtocolTxPower.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.ProtocolTxPower = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_ScanRequestOnly.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_ScanDuration.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_FilterType.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_CinValue.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_NumMacAddress.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_MacAddressWhiteList.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_PeriodOfScanMs.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_SecondaryFilter.Value)
            )
        {
            if (this.properties == null) this.properties = new JalnotorGenericProperties();
            if (this.properties.appProtocols == null) this.properties.appProtocols = new List<JalnotorBaseAppProtocole>();

            // Find-or-append rule for the scanner protocol. ScanRequestOnly takes a bool. Every
            // other scanner setting takes a JalnotorPropertyObject, except the whitelist.
            bool isDone = false;
            // With several scanner entries in the list, a successful write updates only the first,
            // because the method returns right after assigning.
            foreach (var item in this.properties.appProtocols)
            {
                if (item is JalnotorBleScannerAppProtocol obj)
                {
                    isDone = true;
                    if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_ScanRequestOnly.Value))
                    {
                        // value is bool also matches a boxed bool? that holds a value, but not a
                        // JalnotorPropertyObject. ScanRequestOnly therefore cannot take the
                        // wrapper form used by the other scanner keys.
                        if (value is bool o)
                        {
                            obj.ScanRequestOnly = o;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_ScanDuration.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.ScanDuration = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_FilterType.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.FilterType = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_CinValue.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.CinValue = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_NumMacAddress.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.NumMacAddress = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_MacAddressWhiteList.Value))
                    {
                        // The whitelist must arrive as a JalnotorPropertyObject[] array. It is
                        // stored as a new List, so the caller's array is not kept. The elements
                        // are shared references.
                        if (value is JalnotorPropertyObject[] ob)
                        {
                            obj.MacAddressWhiteList = new List<JalnotorPropertyObject>();
                            // An empty array gives an empty list. toJson writes that as [] rather
                            // than leaving it out.
                            for (int i = 0; i < ob.Length; i++)
                            {
                                obj.MacAddressWhiteList.Add(ob[i]);
                            }
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_SecondaryFilter.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.SecondFilter = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_PeriodOfScanMs.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.ScannerPeriodMs = ob;
                            return true;
                        }
                    }
                }
            }

            // No scanner entry existed. A new one is appended holding only the written member, and
            // only when the value's type passes.
            if (!isDone)
            {
                var newobj = new JalnotorBleScannerAppProtocol();
                if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_ScanRequestOnly.Value))
                {
                    if (value is bool o)
                    {
                        newobj.ScanRequestOnly = o;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_ScanDuration.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.ScanDuration = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_FilterType.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.FilterType = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_CinValue.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.CinValue = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_NumMacAddress.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.NumMacAddress = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_MacAddressWhiteList.Value))
                {
                    // The new entry gets the whitelist copied element by element from the array;
                    // the array itself is not stored.
                    if (value is JalnotorPropertyObject[] ob)
                    {
                        newobj.MacAddressWhiteList = new List<JalnotorPropertyObject>();
                        for (int i = 0; i < ob.Length; i++)
                        {
                            newobj.MacAddressWhiteList.Add(ob[i]);
                        }
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_SecondaryFilter.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.SecondFilter = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorBleScannerAppProtocol_PeriodOfScanMs.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.ScannerPeriodMs = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaAppEUI.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaAppKey.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaClass.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaDrMode.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaTxAck.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_GPSRequestOnly.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_ProtocolTxPower.Value)
            )
        {
            if (this.properties == null) this.properties = new JalnotorGenericProperties();
            if (this.properties.appProtocols == null) this.properties.appProtocols = new List<JalnotorBaseAppProtocole>();

            // Find-or-append rule for LoRa. Every LoRa setting takes a JalnotorPropertyObject.
            bool isDone = false;
            // A LoRa entry that is found suppresses creation of another, so this method never adds
            // a second LoRa entry. A deserialized list may still hold more than one.
            foreach (var item in this.properties.appProtocols)
            {
                if (item is JalnotorLoRaAppProtocole obj)
                {
                    isDone = true;
                    if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaAppEUI.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.LoRaAppEUI = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaAppKey.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            // The key wrapper is stored by reference, so the caller and the tag
                            // share the same JalnotorPropertyObject afterwards.
                            obj.LoRaAppKey = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaClass.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.LoRaClass = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaDrMode.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.LoRaDrMode = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaTxAck.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.LoRaTxAck = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_GPSRequestOnly.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.GPSRequestOnly = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_ProtocolTxPower.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.ProtocolTxPower = ob;
                            return true;
                        }
                    }
                }
            }

            // No LoRa entry existed. A new one is appended with just this member set, and only
            // when the value is a JalnotorPropertyObject.
            if (!isDone)
            {
                var newobj = new JalnotorLoRaAppProtocole();
                if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaAppEUI.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.LoRaAppEUI = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaAppKey.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.LoRaAppKey = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaClass.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.LoRaClass = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaDrMode.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.LoRaDrMode = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_LoRaTxAck.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.LoRaTxAck = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_GPSRequestOnly.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.GPSRequestOnly = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorLoRaAppProtocole_ProtocolTxPower.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.ProtocolTxPower = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.JalnotorQuuppaAppProtocole_EnableAcc.Value)
            || field.Equals(EnuInteroperableTagFields.JalnotorQuuppaAppProtocole_LongSleepStorage.Value)
            )
        {
            if (this.properties == null) this.properties = new JalnotorGenericProperties();
            if (this.properties.appProtocols == null) this.properties.appProtocols = new List<JalnotorBaseAppProtocole>();

            bool isDone = false;
            foreach (var item in this.properties.appProtocols)
            {
                if (item is JalnotorQuuppaAppProtocole obj)
                {
                    isDone = true;
                    if (field.Equals(EnuInteroperableTagFields.JalnotorQuuppaAppProtocole_EnableAcc.Value))
                    {
                        // Both Quuppa settings are plain bools, so a JalnotorPropertyObject value
                        // is rejected here.
                        if (value is bool ob)
                        {
                            obj.EnableAcc = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.JalnotorQuuppaAppProtocole_LongSleepStorage.Value))
                    {
                        if (value is bool ob)
                        {
                            obj.LongSleepStorage = ob;
                            return true;
                        }
                    }
                }
            }

            if (!isDone)
            {
                // Example: with an empty list, EnableAcc with true appends one Quuppa entry whose
                // EnableAcc is true and returns true. The same call with the string "true" leaves
                // the list empty and returns false.
                var newobj = new JalnotorQuuppaAppProtocole();
                if (field.Equals(EnuInteroperableTagFields.JalnotorQuuppaAppProtocole_EnableAcc.Value))
                {
                    if (value is bool ob)
                    {
                        newobj.EnableAcc = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.JalnotorQuuppaAppProtocole_LongSleepStorage.Value))
                {
                    if (value is bool ob)
                    {
                        newobj.LongSleepStorage = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
            }
        }
        else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkAddress.Value) ||
                 field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkChannel.Value) ||
                 field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkClass.Value) ||
                 field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkRole.Value) ||
                 field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_BattVoltagePeriod.Value)
            )
        {
            if (this.properties == null) this.properties = new JalnotorGenericProperties();
            if (this.properties.appProtocols == null) this.properties.appProtocols = new List<JalnotorBaseAppProtocole>();

            // Find-or-append rule for Synovio. Every setting takes a JalnotorPropertyObject.
            bool IsDone = false;
            // The match test uses RenroRioAppProtocole. The flag IsDone plays the same role as
            // isDone in the other protocol blocks.
            foreach (var item in this.properties.appProtocols)
            {
                if (item is RenroRioAppProtocole obj)
                {
                    IsDone = true;
                    if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkAddress.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.NetworkAddress = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkChannel.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.NetworkChannel = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkClass.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.NetworkClass = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkRole.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.NetworkRole = ob;
                            return true;
                        }
                    }
                    else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_BattVoltagePeriod.Value))
                    {
                        if (value is JalnotorPropertyObject ob)
                        {
                            obj.BattVoltagePeriod = ob;
                            return true;
                        }
                    }
                }
            }

            // No RenroRioAppProtocole entry existed. A new one is appended with only the written
            // member set, and only when the value's type passes.
            if (!IsDone)
            {
                var newobj = new RenroRioAppProtocole();
                if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkAddress.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.NetworkAddress = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkChannel.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.NetworkChannel = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkClass.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.NetworkClass = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_NetworkRole.Value))
                {

                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.NetworkRole = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }
                else if (field.Equals(EnuInteroperableTagFields.RenroRioAppProtocole_BattVoltagePeriod.Value))
                {
                    if (value is JalnotorPropertyObject ob)
                    {
                        newobj.BattVoltagePeriod = ob;
                        this.properties.appProtocols.Add(newobj);
                        return true;
                    }
                }


            }

        }
        else
        {
            // In the fixed-section writes below, each branch checks the value's type before
            // creating its section. Unlike the protocol blocks, a rejected value here never
            // creates a section.
            if (field.Equals(EnuInteroperableTagFields.TxEmitPeriod01.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.properties == null) this.properties = new JalnotorGenericProperties();
                    // TxEmitPeriod01 and TxEmitPeriod02 sit directly on properties, and writing
                    // them does not create naming or appProtocols.
                    this.properties.TxEmitPeriod01 = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.TxEmitPeriod02.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.properties == null) this.properties = new JalnotorGenericProperties();
                    this.properties.TxEmitPeriod02 = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SimultSensorConfig.Value))
            {
                // SimultSensorConfig is replaced by a new list filled with AddRange. The caller's
                // list is copied, while its JalnotorSensorProperty items are shared.
                if (value is List<JalnotorSensorProperty> obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    // The list is replaced rather than appended to: a call with [c] after a call
                    // with [a, b] leaves exactly [c].
                    this.sensor.SimultSensorConfig = new List<JalnotorSensorProperty>();
                    this.sensor.SimultSensorConfig.AddRange(obj);
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorMeasPeriod.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.SensorMeasPeriod = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorMeasPeriod2.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.SensorMeasPeriod2 = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.AccLatency.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.AccLatency = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.MagLatency.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.MagLatency = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.PirSensivityLevel.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.PirSensivityLevel = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.TdRangeMode.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.TdRangeMode = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DotRssiLevel.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.DotRssiLevel = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DotActivationDelay.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.DotActivationDelay = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DotDisableDelay.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.DotDisableDelay = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DotResetTime.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.DotResetTime = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.BinarySensorHoldEnable.Value))
            {
                // Only a bool passes here. The duration that goes with this flag is written
                // separately, through BinarySensorHoldDuration, as a JalnotorPropertyObject.
                if (value is bool b)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.BinarySensorHoldEnable = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.BinarySensorHoldDuration.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.BinarySensorHoldDuration = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.BinarySensorMinimalDurationEnable.Value))
            {
                if (value is bool b)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.BinarySensorMinimalDurationEnable = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.BinarySensorMinimalDurationValue.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.BinarySensorMinimalDurationValue = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorAverageDepth.Value))
            {
                if (value is JalnotorPropertyObject obj)
                {
                    if (this.sensor == null) this.sensor = new JalnotorBaseSensor();
                    this.sensor.SensorAverageDepth = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SerialNumber.Value))
            {
                // "is string" matches only non-null strings, so passing null returns false and
                // leaves SerialNumber as it was.
                if (value is string obj)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.SerialNumber = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.CommandNumber.Value))
            {
                if (value is string obj)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.CommandNumber = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.ManufacturingDate.Value))
            {
                // Only a DateTimeOffset is accepted. A DateTime fails the is test and returns
                // false, even though it could be converted.
                if (value is DateTimeOffset obj)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.ManufacturingDate = obj;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.IsLedMounted.Value))
            {
                if (value is bool b)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.IsLedMounted = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.IsBuzzerMounted.Value))
            {
                if (value is bool b)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.IsBuzzerMounted = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.UseBoardDetection.Value))
            {
                // UseBoardDetection, DiagnosticFlag and FastConnectAfterNfcTime need a boxed uint.
                // Example: setProperty(key, 5) boxes an int and returns false, while
                // setProperty(key, 5u) succeeds.
                if (value is uint b)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.UseBoardDetection = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DiagnosticFlag.Value))
            {
                if (value is uint b)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.DiagnosticFlag = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.ProductRange.Value))
            {
                if (value is string b)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.ProductRange = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.ColdChainMode.Value))
            {
                if (value is bool b)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.ColdChainMode = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.FastConnectAfterNfrEnable.Value))
            {
                if (value is bool b)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.FastConnectAfterNfrEnable = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.FastConnectAfterNfcTime.Value))
            {
                if (value is uint b)
                {
                    if (this.production == null) this.production = new JalnotorBaseProduction();
                    this.production.FastConnectAfterNfcTime = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationT_IsEnable.Value))
            {
                if (value is bool b)
                {
                    if (this.calibration == null) this.calibration = new JalnotorGenericCalibration();
                    if (this.calibration.calibrationT == null) this.calibration.calibrationT = new JalnotorBaseCalibration();
                    this.calibration.calibrationT.IsEnable = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationT_NumberCalibrationPoly.Value))
            {
                // NumberCalibrationPoly also needs a boxed uint; a boxed int or long returns false
                // and creates no calibration section.
                if (value is uint b)
                {
                    if (this.calibration == null) this.calibration = new JalnotorGenericCalibration();
                    if (this.calibration.calibrationT == null) this.calibration.calibrationT = new JalnotorBaseCalibration();
                    this.calibration.calibrationT.NumberCalibrationPoly = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationT_CoeffPolynome.Value))
            {
                if (value is List<int> ob)
                {
                    if (this.calibration == null) this.calibration = new JalnotorGenericCalibration();
                    if (this.calibration.calibrationT == null) this.calibration.calibrationT = new JalnotorBaseCalibration();
                    // new List<int>(ob.ToArray()) and new List<int>(ob) in the other branches both
                    // give an independent copy of the ints. The ToArray call only adds an
                    // intermediate array.
                    this.calibration.calibrationT.CoeffPolynome = new List<int>(ob.ToArray());
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationT_ExponentPolynome.Value))
            {
                if (value is List<int> ob)
                {
                    if (this.calibration == null) this.calibration = new JalnotorGenericCalibration();
                    if (this.calibration.calibrationT == null) this.calibration.calibrationT = new JalnotorBaseCalibration();
                    // The coefficient and exponent lists are written by separate keys, and nothing
                    // here compares their lengths, so each can hold a different count.
                    this.calibration.calibrationT.ExponentPolynome = new List<int>(ob);
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationRH_IsEnable.Value))
            {
                if (value is bool b)
                {
                    if (this.calibration == null) this.calibration = new JalnotorGenericCalibration();
                    if (this.calibration.calibrationRH == null) this.calibration.calibrationRH = new JalnotorBaseCalibration();
                    this.calibration.calibrationRH.IsEnable = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationRH_CoeffPolynome.Value))
            {
                if (value is List<int> ob)
                {
                    if (this.calibration == null) this.calibration = new JalnotorGenericCalibration();
                    if (this.calibration.calibrationRH == null) this.calibration.calibrationRH = new JalnotorBaseCalibration();
                    this.calibration.calibrationRH.CoeffPolynome = new List<int>(ob);
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.CalibrationRH_ExponentPolynome.Value))
            {
                if (value is List<int> ob)
                {
                    if (this.calibration == null) this.calibration = new JalnotorGenericCalibration();
                    if (this.calibration.calibrationRH == null) this.calibration.calibrationRH = new JalnotorBaseCalibration();
                    this.calibration.calibrationRH.ExponentPolynome = new List<int>(ob);
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.NFCPassword.Value))
            {
                // The security strings are stored as given, with no length or format check in this
                // method. The same holds for the key strings below.
                if (value is string b)
                {
                    if (this.security == null) this.security = new JalnotorBaseSecurty();
                    this.security.NFCPassword = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.BLEPasswordLv1.Value))
            {
                if (value is string b)
                {
                    if (this.security == null) this.security = new JalnotorBaseSecurty();
                    this.security.BLEPasswordLv1 = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.BLEPasswordLv2.Value))
            {
                if (value is string b)
                {
                    if (this.security == null) this.security = new JalnotorBaseSecurty();
                    this.security.BLEPasswordLv2 = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.BLEPasswordLv3.Value))
            {
                if (value is string b)
                {
                    if (this.security == null) this.security = new JalnotorBaseSecurty();
                    this.security.BLEPasswordLv3 = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.AesEcb128BitsKey.Value))
            {
                // Both AES key members take strings only. A byte array value fails the is test and
                // returns false.
                if (value is string b)
                {
                    if (this.security == null) this.security = new JalnotorBaseSecurty();
                    this.security.AesEcb128BitsKey = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.AesEcb128BitsKey2.Value))
            {
                if (value is string b)
                {
                    if (this.security == null) this.security = new JalnotorBaseSecurty();
                    this.security.AesEcb128BitsKey2 = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SecurityMode.Value))
            {
                // SecurityMode is the only bool in the security section. Every other security key
                // takes a string.
                if (value is bool b)
                {
                    if (this.security == null) this.security = new JalnotorBaseSecurty();
                    this.security.SecurityMode = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SuperUserAuthent.Value))
            {
                if (value is string b)
                {
                    if (this.security == null) this.security = new JalnotorBaseSecurty();
                    this.security.SuperUserAuthent = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.ReadOnlyAuthentication.Value))
            {
                if (value is string b)
                {
                    if (this.security == null) this.security = new JalnotorBaseSecurty();
                    this.security.ReadOnlyAuthentication = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.JalnotorBaseDataLogger_isEnable.Value))
            {
                // This writes dataLogger.isEnable, not properties.isEnable, and it creates only
                // the dataLogger section.
                if (value is bool b)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.isEnable = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DataloggerPeriod.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.DataloggerPeriod = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DataloggerPeriod2.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.DataloggerPeriod2 = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DateCalibration.Value))
            {
                // DateCalibration and DataValueReport both require a DateTimeOffset, matching the
                // production date rule above.
                if (value is DateTimeOffset ob)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.DateCalibration = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DataValueReport.Value))
            {
                if (value is DateTimeOffset ob)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.DataValueReport = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.NumberReportValues.Value))
            {
                // NumberReportValues needs a boxed uint and writes the member spelled
                // NumberReportValules.
                if (value is uint ob)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.NumberReportValules = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.MeasuredValues.Value))
            {
                // MeasuredValues and TargetValues are copied value by value into new lists. An
                // input of [1.5, 2.0] stores its own [1.5, 2.0], and later edits to the caller's
                // list do not change the tag. getProperty hands back this stored list itself.
                if (value is List<double> ob)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.MeasuredValues = new List<double>();
                    for (int i = 0; i < ob.Count; i++)
                    {
                        this.dataLogger.MeasuredValues.Add(ob[i]);
                    }
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.TargetValues.Value))
            {
                if (value is List<double> ob)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.TargetValues = new List<double>();
                    for (int i = 0; i < ob.Count; i++)
                    {
                        this.dataLogger.TargetValues.Add(ob[i]);
                    }
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.ReportResult.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.ReportResult = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.BlocSize.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.BlocSize = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.MiniDataloggerSize.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.dataLogger == null) this.dataLogger = new JalnotorBaseDataLogger();
                    this.dataLogger.MiniDataloggerSize = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.BleFrameType.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.customFrame == null) this.customFrame = new JalnotorBaseCustomFrame();
                    this.customFrame.BleFrameType = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.JalnotorBaseCustomFrame_Buffer.Value))
            {
                // Buffer takes a string, while BleFrameType in the same section takes a
                // JalnotorPropertyObject.
                if (value is string ob)
                {
                    if (this.customFrame == null) this.customFrame = new JalnotorBaseCustomFrame();
                    this.customFrame.Buffer = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DataTransmitMode.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.intelligentMode == null) this.intelligentMode = new JalnotorBaseIntelligentMode();
                    this.intelligentMode.DataTransmitMode = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.EventTxTimeMs.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.intelligentMode == null) this.intelligentMode = new JalnotorBaseIntelligentMode();
                    this.intelligentMode.EventTxTimeMs = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorEdgeDetectDT1.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.intelligentMode == null) this.intelligentMode = new JalnotorBaseIntelligentMode();
                    this.intelligentMode.SensorEdgeDetectDT1 = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorEdgeDetectDT2.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.intelligentMode == null) this.intelligentMode = new JalnotorBaseIntelligentMode();
                    this.intelligentMode.SensorEdgeDetectDT2 = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.DTSensorInfoDetect.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.intelligentMode == null) this.intelligentMode = new JalnotorBaseIntelligentMode();
                    this.intelligentMode.DTSensorInfoDetect = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorThreshold01.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.intelligentMode == null) this.intelligentMode = new JalnotorBaseIntelligentMode();
                    this.intelligentMode.SensorThreshold01 = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.SensorThreshold02.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.intelligentMode == null) this.intelligentMode = new JalnotorBaseIntelligentMode();
                    this.intelligentMode.SensorThreshold02 = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.TimerCounterEnable.Value))
            {
                // TimerCounterEnable is the only bool in the intelligent-mode section. Its other
                // keys take JalnotorPropertyObject values.
                if (value is bool b)
                {
                    if (this.intelligentMode == null) this.intelligentMode = new JalnotorBaseIntelligentMode();
                    this.intelligentMode.TimerCounterEnable = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.TimerDatalogMinimumPeriod.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.intelligentMode == null) this.intelligentMode = new JalnotorBaseIntelligentMode();
                    this.intelligentMode.TimerDatalogMinimumPeriod = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.LedAlarmTimeout.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.alarm == null) this.alarm = new JalnotorBaseAlarm();
                    this.alarm.LedAlarmTimeout = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.LedAlarmBlinkPeriod.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.alarm == null) this.alarm = new JalnotorBaseAlarm();
                    this.alarm.LedAlarmBlinkPeriod = ob;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.LedAlarmTotalTime.Value))
            {
                if (value is JalnotorPropertyObject ob)
                {
                    if (this.alarm == null) this.alarm = new JalnotorBaseAlarm();
                    this.alarm.LedAlarmTotalTime = ob;
                    return true;
                }
            }

            else if (field.Equals(EnuInteroperableTagFields.LockNfcPassword.Value))
            {
                // The three NFC keys all take strings and share the nfcInfos section, which the
                // first successful write among them creates.
                if (value is string b)
                {
                    if (this.nfcInfos == null) this.nfcInfos = new JalnotorBaseNfcInfos();
                    this.nfcInfos.NfcPassword = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.LockNfcPack.Value))
            {
                if (value is string b)
                {
                    if (this.nfcInfos == null) this.nfcInfos = new JalnotorBaseNfcInfos();
                    this.nfcInfos.NfcPack = b;
                    return true;
                }
            }
            else if (field.Equals(EnuInteroperableTagFields.NfcChipIdentifiant.Value))
            {
                // NfcChipIdentifiant is written here through its own key, separately from the two
                // lock values above.
                if (value is string b)
                {
                    if (this.nfcInfos == null) this.nfcInfos = new JalnotorBaseNfcInfos();
                    this.nfcInfos.NfcChipIdentifiant = b;
                    return true;
                }
            }
        }
        // The shared exit for keys with no write branch, MAcAddress among them, and for every
        // value whose runtime type a branch rejected.
        return false;
    }

    /// <summary>
    /// Combines the field hashes in a fixed order by multiply-and-add. Null fields add 0 but are
    /// still multiplied, so which fields are null changes the result. alarm and synovioCommand are
    /// not part of the hash. Each section contributes its own GetHashCode.
    /// </summary>
    public override int GetHashCode()
    {
        // The seed and the multiplier are fixed constants used for every field. Because each step
        // multiplies the running value, reordering the lines below changes every hash.
        int hashCode = 1361710176;
        // unchecked lets the repeated multiplications wrap around on overflow instead of throwing
        // when the project is built with overflow checking on.
        unchecked
        {
            // _id takes part in the hash even though copy and fromJson never change it, so two
            // tags with identical sections but different ids hash differently.
            hashCode = hashCode * -1521134295 + (_id?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (header?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (properties?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (sensor?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (production?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (calibration?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (security?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (dataLogger?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (customFrame?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (intelligentMode?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (nfcInfos?.GetHashCode() ?? 0);
            // datas and commands contribute List<T> hashes, which depend on the list instance.
            // Adding an item to the same list keeps the hash, while swapping in an equal new list
            // changes it.
            hashCode = hashCode * -1521134295 + (datas?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (commands?.GetHashCode() ?? 0);
        }
        return hashCode;
    }
}
