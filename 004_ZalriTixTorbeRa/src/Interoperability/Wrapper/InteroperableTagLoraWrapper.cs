/*
 * Converts a LoRa tag description (TagLora, whose settings are JsonField entries with init, value
 * and items parts) into the protocol-neutral JalnotorBaseTag, and back again. GetBaseTag copies
 * the header text, the enable flag, the two periods, the naming and the LoRa settings into a
 * single JalnotorLoRaAppProtocole. It rebuilds the sensor list from the Sensors items and the
 * Sensor1 to Sensor7 slots, and sets to null the fields that have no LoRa counterpart.
 * GetLoraFromBaseTag walks the same fields in the other direction and turns the sensor list back
 * into items, slots and NbSensors counts. Sensor keys and SensorFormats flags are translated by
 * getFormatFromString and getLoraSensor, while individual values go through
 * InteroperableTagFactory helpers.
 */
using System.Collections.Generic;

using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Interoperability.Model;
using ZalriTix.TorbeRa.Lora;
using ZalriTix.TorbeRa.Lora.Configuration;

using SyvoMex.Model.Users;

using static ZalriTix.TorbeRa.Lora.TagLoraFormatTranslate;

namespace ZalriTix.TorbeRa.Interoperability.Wrapper
{
    /// <summary>
    /// Converts between TagLora and JalnotorBaseTag in both directions. All conversion methods are
    /// static and need no instance.
    /// </summary>
    public class InteroperableTagLoraWrapper
    {
        /// <summary>
        /// Holds the instance handed out by getInstance; it stays null until the first call.
        /// </summary>
        static InteroperableTagLoraWrapper? instance = null;

        /// <summary>
        /// The constructor is private by default, so getInstance is the only way to get an object
        /// of this class.
        /// </summary>
        InteroperableTagLoraWrapper() { }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static InteroperableTagLoraWrapper getInstance()
        {
            if (instance == null)
            {
                instance = new InteroperableTagLoraWrapper();
            }
            return instance;
        }

        //--------------------------------------

        public static JalnotorBaseTag GetBaseTag(TagLora tag)
        {
            // A null tag still returns an empty JalnotorBaseTag instead of null, so callers always
            // get an object back.
            JalnotorBaseTag tagBase = new JalnotorBaseTag();

            // When tag is null, every member of the new JalnotorBaseTag keeps its default value;
            // no header, properties or sensor objects are created.
            if (tag != null)
            {
                // header
                tagBase.header = new JalnotorHeader();
                // The model version comes from JalnotorModelVersion rather than from the tag. The
                // firmware version is taken from tag.title, which GetLoraFromBaseTag writes back
                // from versionFirmware.
                tagBase.header.versionModel = JalnotorModelVersion.get();
                tagBase.header.versionFirmware = tag.title;
                // Every tag converted here is labelled with the fixed ApplicationInfo.loraApp1,
                // whatever the source tag contains.
                tagBase.header.applicationInfo = ApplicationInfo.loraApp1;
                tagBase.header.releaseState = null;
                tagBase.header.versionTelvovo = null;
                tagBase.header.stackVersion = null;

                // Properties, naming, app protocols, sensor and intelligentMode are only built
                // when tag.properties is present. Without it, those members of tagBase keep their
                // defaults.
                if (tag.properties != null)
                {
                    // properties
                    tagBase.properties = new JalnotorGenericProperties();
                    if (tag.properties.EN != null)
                    {
                        if (tag.properties.EN.value != null)
                        {
                            int valInt;
                            // Only a value whose text parses as an integer changes isEnable: 1
                            // gives true and any other integer gives false. Non-numeric text
                            // leaves isEnable unset. GetLoraFromBaseTag writes 1 or 0 back, so a
                            // true value survives a round trip.
                            if (int.TryParse(tag.properties.EN.value.ToString(), out valInt))
                            {
                                tagBase.properties.isEnable = (1 == valInt);
                            }
                        }
                    }
                    if (tag.properties.StandardPeriod != null)
                    {
                        // Each call to getPropertyFromJsonField in this method passes
                        // EnuUserType.PRODUCTION. The period is then passed through getTimeMs, and
                        // the reverse direction uses getTimeSecondsInt.
                        tagBase.properties.TxEmitPeriod01 = InteroperableTagFactory.getTimeMs(InteroperableTagFactory.getPropertyFromJsonField(tag.properties.StandardPeriod, EnuUserType.PRODUCTION));
                    }
                    if (tag.properties.MotionPeriod != null)
                    {
                        tagBase.properties.TxEmitPeriod02 = InteroperableTagFactory.getTimeMs(InteroperableTagFactory.getPropertyFromJsonField(tag.properties.MotionPeriod, EnuUserType.PRODUCTION));
                    }

                    // naming
                    tagBase.properties.naming = new JalnotorNamingProperties();
                    if (tag.properties.Name != null)
                    {
                        tagBase.properties.naming.name = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Name, EnuUserType.PRODUCTION);
                    }
                    tagBase.properties.naming.synovioIdentifiant = null;
                    tagBase.properties.naming.iBeaconUUID = null;
                    tagBase.properties.naming.iBeaconMajor = null;
                    tagBase.properties.naming.iBeaconMinor = null;
                    tagBase.properties.naming.eddystoneNID = null;
                    tagBase.properties.naming.eddystoneBID = null;
                    tagBase.properties.naming.virtualMacAddress = null;
                    // The device EUI is stored under naming, while the application EUI and key
                    // below go into the protocol entry. GetLoraFromBaseTag reads them back from
                    // those same two places.
                    if (tag.properties.LoRaDEVEUI != null)
                    {
                        tagBase.properties.naming.loraDevEUI = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.LoRaDEVEUI, EnuUserType.PRODUCTION);
                    }
                    tagBase.properties.naming.manufacturerData = null;

                    // app protocols
                    tagBase.properties.appProtocols = new List<JalnotorBaseAppProtocole>();
                    // Exactly one LoRa protocol entry is built and added, even when none of the
                    // LoRa fields below are set.
                    var prot = new JalnotorLoRaAppProtocole();
                    prot.format = ProtocolFormat.LoRa;
                    if (tag.properties.LoRaAppEUI != null)
                    {
                        prot.LoRaAppEUI = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.LoRaAppEUI, EnuUserType.PRODUCTION);
                    }
                    if (tag.properties.LoRaAppKEY != null)
                    {
                        prot.LoRaAppKey = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.LoRaAppKEY, EnuUserType.PRODUCTION);
                    }
                    if (tag.properties.LoRaClass != null)
                    {
                        prot.LoRaClass = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.LoRaClass, EnuUserType.PRODUCTION);
                    }
                    if (tag.properties.tagDRMode != null)
                    {
                        prot.LoRaDrMode = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.tagDRMode, EnuUserType.PRODUCTION);
                    }
                    if (tag.properties.tagLoRaAck != null)
                    {
                        prot.LoRaTxAck = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.tagLoRaAck, EnuUserType.PRODUCTION);
                    }
                    prot.GPSRequestOnly = null;
                    if (tag.properties.tagPower != null)
                    {
                        prot.ProtocolTxPower = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.tagPower, EnuUserType.PRODUCTION);
                    }
                    tagBase.properties.appProtocols.Add(prot);

                    // sensors
                    tagBase.sensor = new JalnotorBaseSensor();
                    // The sensor list is created only when NbSensors, its value and Sensors are
                    // all non-null. Otherwise SimultSensorConfig keeps its default, while the
                    // other sensor fields below are still set to null.
                    if (tag.properties.NbSensors != null)
                    {
                        if (tag.properties.NbSensors.value != null)
                        {
                            if (tag.properties.Sensors != null)
                            {
                                tagBase.sensor.SimultSensorConfig = new List<JalnotorSensorProperty>();
                                if (tag.properties.Sensors.items != null)
                                {
                                    // Each item is turned into a format through its ToString text,
                                    // and duplicates are skipped. Any text that matches no known
                                    // key becomes SensorFormats.Unknown, so several unrecognised
                                    // items collapse into one Unknown entry. Entries start neither
                                    // active nor default; the slots below set those flags.
                                    foreach (object obj in tag.properties.Sensors.items)
                                    {
                                        SensorFormats format = getFormatFromString(obj.ToString());
                                        if (!tagBase.sensor.SimultSensorConfig.Exists(x => x.sensor.Equals(format)))
                                        {
                                            tagBase.sensor.SimultSensorConfig.Add(new JalnotorSensorProperty
                                            {
                                                sensor = format,
                                                isActive = false,
                                                isDefault = false
                                            });
                                        }
                                    }
                                }

                                var nbValueInt = -1;
                                var nbInitInt = -1;
                                // Both counts must parse. If NbSensors.init is null, the ?. yields
                                // null, int.TryParse fails, and no slot is applied at all, even
                                // when value is a valid number.
                                if (int.TryParse(tag.properties.NbSensors.value.ToString(), out nbValueInt) && int.TryParse(tag.properties.NbSensors.init?.ToString(), out nbInitInt))
                                {
                                    // Slots are gated by position. SensorK's value is applied only
                                    // when nbValueInt is at least K, and its init only when
                                    // nbInitInt is at least K. For example, value 2 and init 1
                                    // mark Sensor1 and Sensor2 as active but only Sensor1 as
                                    // default.
                                    if (tag.properties.Sensors.Sensor1 != null)
                                    {
                                        if (nbValueInt > 0 && tag.properties.Sensors.Sensor1.value != null)
                                        {
                                            setSensorValue(tag.properties.Sensors.Sensor1.value, tagBase.sensor.SimultSensorConfig);
                                        }
                                        if (nbInitInt > 0 && tag.properties.Sensors.Sensor1.init != null)
                                        {
                                            setSensorInit(tag.properties.Sensors.Sensor1.init, tagBase.sensor.SimultSensorConfig);
                                        }
                                    }
                                    if (tag.properties.Sensors.Sensor2 != null)
                                    {
                                        if (nbValueInt > 1 && tag.properties.Sensors.Sensor2.value != null)
                                        {
                                            setSensorValue(tag.properties.Sensors.Sensor2.value, tagBase.sensor.SimultSensorConfig);
                                        }
                                        if (nbInitInt > 1 && tag.properties.Sensors.Sensor2.init != null)
                                        {
                                            setSensorInit(tag.properties.Sensors.Sensor2.init, tagBase.sensor.SimultSensorConfig);
                                        }
                                    }
                                    if (tag.properties.Sensors.Sensor3 != null)
                                    {
                                        if (nbValueInt > 2 && tag.properties.Sensors.Sensor3.value != null)
                                        {
                                            setSensorValue(tag.properties.Sensors.Sensor3.value, tagBase.sensor.SimultSensorConfig);
                                        }
                                        if (nbInitInt > 2 && tag.properties.Sensors.Sensor3.init != null)
                                        {
                                            setSensorInit(tag.properties.Sensors.Sensor3.init, tagBase.sensor.SimultSensorConfig);
                                        }
                                    }
                                    if (tag.properties.Sensors.Sensor4 != null)
                                    {
                                        if (nbValueInt > 3 && tag.properties.Sensors.Sensor4.value != null)
                                        {
                                            setSensorValue(tag.properties.Sensors.Sensor4.value, tagBase.sensor.SimultSensorConfig);
                                        }
                                        if (nbInitInt > 3 && tag.properties.Sensors.Sensor4.init != null)
                                        {
                                            setSensorInit(tag.properties.Sensors.Sensor4.init, tagBase.sensor.SimultSensorConfig);
                                        }
                                    }
                                    if (tag.properties.Sensors.Sensor5 != null)
                                    {
                                        if (nbValueInt > 4 && tag.properties.Sensors.Sensor5.value != null)
                                        {
                                            setSensorValue(tag.properties.Sensors.Sensor5.value, tagBase.sensor.SimultSensorConfig);
                                        }
                                        if (nbInitInt > 4 && tag.properties.Sensors.Sensor5.init != null)
                                        {
                                            setSensorInit(tag.properties.Sensors.Sensor5.init, tagBase.sensor.SimultSensorConfig);
                                        }
                                    }
                                    if (tag.properties.Sensors.Sensor6 != null)
                                    {
                                        if (nbValueInt > 5 && tag.properties.Sensors.Sensor6.value != null)
                                        {
                                            setSensorValue(tag.properties.Sensors.Sensor6.value, tagBase.sensor.SimultSensorConfig);
                                        }
                                        if (nbInitInt > 5 && tag.properties.Sensors.Sensor6.init != null)
                                        {
                                            setSensorInit(tag.properties.Sensors.Sensor6.init, tagBase.sensor.SimultSensorConfig);
                                        }
                                    }
                                    if (tag.properties.Sensors.Sensor7 != null)
                                    {
                                        if (nbValueInt > 6 && tag.properties.Sensors.Sensor7.value != null)
                                        {
                                            setSensorValue(tag.properties.Sensors.Sensor7.value, tagBase.sensor.SimultSensorConfig);
                                        }
                                        if (nbInitInt > 6 && tag.properties.Sensors.Sensor7.init != null)
                                        {
                                            setSensorInit(tag.properties.Sensors.Sensor7.init, tagBase.sensor.SimultSensorConfig);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The sensor fields below have no counterpart in TagLora, so they are cleared
                    // explicitly whatever the sensor list contains.
                    tagBase.sensor.SensorMeasPeriod = null;
                    tagBase.sensor.SensorMeasPeriod2 = null;
                    tagBase.sensor.AccLatency = null;
                    tagBase.sensor.MagLatency = null;
                    tagBase.sensor.PirSensivityLevel = null;
                    tagBase.sensor.TdRangeMode = null;
                    tagBase.sensor.DotRssiLevel = null;
                    tagBase.sensor.DotActivationDelay = null;
                    tagBase.sensor.DotDisableDelay = null;
                    tagBase.sensor.DotResetTime = null;
                    tagBase.sensor.BinarySensorHoldEnable = null;
                    tagBase.sensor.BinarySensorHoldDuration = null;
                    tagBase.sensor.BinarySensorMinimalDurationEnable = null;
                    tagBase.sensor.BinarySensorMinimalDurationValue = null;
                    tagBase.sensor.SensorAverageDepth = null;

                    // intelligentMode
                    tagBase.intelligentMode = new JalnotorBaseIntelligentMode();
                    tagBase.intelligentMode.DataTransmitMode = null;
                    tagBase.intelligentMode.EventTxTimeMs = null;
                    tagBase.intelligentMode.SensorEdgeDetectDT1 = null;
                    tagBase.intelligentMode.SensorEdgeDetectDT2 = null;
                    tagBase.intelligentMode.DTSensorInfoDetect = null;
                    if (tag.properties.AccThresh != null)
                    {
                        // Only the first threshold is mapped, through getAccThreshInt;
                        // GetLoraFromBaseTag reverses it with getAccThreshString.
                        tagBase.intelligentMode.SensorThreshold01 = InteroperableTagFactory.getAccThreshInt(InteroperableTagFactory.getPropertyFromJsonField(tag.properties.AccThresh, EnuUserType.PRODUCTION));
                    }
                    tagBase.intelligentMode.SensorThreshold02 = null;
                    tagBase.intelligentMode.TimerCounterEnable = null;
                    tagBase.intelligentMode.TimerDatalogMinimumPeriod = null;

                    // alarm
                    tagBase.alarm = null;
                }

                // production
                tagBase.production = null;

                // calibration
                tagBase.calibration = null;

                // dataLogger
                tagBase.dataLogger = null;

                // security
                tagBase.security = null;

                // customFrame
                tagBase.customFrame = null;
            }

            // This is a new object even for a null tag, so callers can dereference the result
            // without a null check.
            return tagBase;
        }

        /// <summary>
        /// Like GetBaseTag, this returns a fresh TagLora for a null argument, with only its
        /// defaults set.
        /// </summary>
        public static TagLora GetLoraFromBaseTag(JalnotorBaseTag tagBase)
        {
            TagLora tagLora = new TagLora();
            if (tagBase != null)
            {
                // header
                if (tagBase.header != null)
                {
                    tagLora.title = tagBase.header.versionFirmware;
                    // The info field is set to TagLoraFactory.KEY_SYNOVIO_INFO only when a header
                    // exists, and is not derived from any field of tagBase.
                    tagLora.info = TagLoraFactory.KEY_SYNOVIO_INFO;
                }

                // properties
                tagLora.properties = new TagLora.LoRaProperties();
                if (tagBase.properties != null)
                {
                    if (tagBase.properties.isEnable != null)
                    {
                        // The init part is fixed at 0, and the value part is 1 for true and 0 for
                        // false. This matches the integer parse in GetBaseTag.
                        tagLora.properties.EN = new JsonField { init = 0, value = true == tagBase.properties.isEnable.Value ? 1 : 0 };
                    }
                    if (tagBase.properties.TxEmitPeriod01 != null)
                    {
                        tagLora.properties.StandardPeriod = InteroperableTagFactory.getTimeSecondsInt(InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.TxEmitPeriod01));
                    }
                    if (tagBase.properties.TxEmitPeriod02 != null)
                    {
                        tagLora.properties.MotionPeriod = InteroperableTagFactory.getTimeSecondsInt(InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.TxEmitPeriod02));
                    }

                    // naming
                    if (tagBase.properties.naming != null)
                    {
                        if (tagBase.properties.naming != null)
                        {
                            tagLora.properties.Name = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.name);
                        }
                        if (tagBase.properties.naming.loraDevEUI != null)
                        {
                            tagLora.properties.LoRaDEVEUI = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.loraDevEUI);
                        }
                    }

                    // app protocols
                    if (tagBase.properties.appProtocols != null)
                    {
                        // Every LoRa protocol entry in the list is visited, and non-LoRa entries
                        // fail the as cast and are skipped. With several LoRa entries, each
                        // non-null field overwrites the previous one, so the last entry to set a
                        // field decides its value.
                        foreach (JalnotorBaseAppProtocole prot in tagBase.properties.appProtocols)
                        {
                            var loraApp = prot as JalnotorLoRaAppProtocole;
                            if (loraApp != null)
                            {
                                if (loraApp.LoRaAppEUI != null)
                                {
                                    tagLora.properties.LoRaAppEUI = InteroperableTagFactory.getJsonFieldFromProperty(loraApp.LoRaAppEUI);
                                }
                                if (loraApp.LoRaAppKey != null)
                                {
                                    tagLora.properties.LoRaAppKEY = InteroperableTagFactory.getJsonFieldFromProperty(loraApp.LoRaAppKey);
                                }
                                if (loraApp.LoRaClass != null)
                                {
                                    tagLora.properties.LoRaClass = InteroperableTagFactory.getJsonFieldFromProperty(loraApp.LoRaClass);
                                }
                                if (loraApp.LoRaDrMode != null)
                                {
                                    tagLora.properties.tagDRMode = InteroperableTagFactory.getJsonFieldFromProperty(loraApp.LoRaDrMode);
                                }
                                if (loraApp.LoRaTxAck != null)
                                {
                                    tagLora.properties.tagLoRaAck = InteroperableTagFactory.getJsonFieldFromProperty(loraApp.LoRaTxAck);
                                }
                                if (loraApp.ProtocolTxPower != null)
                                {
                                    tagLora.properties.tagPower = InteroperableTagFactory.getJsonFieldFromProperty(loraApp.ProtocolTxPower);
                                }
                            }
                        }
                    }
                }

                // The sensor block runs on tagBase.sensor alone, independent of
                // tagBase.properties, because tagLora.properties was already created above.
                if (tagBase.sensor != null)
                {
                    if (tagBase.sensor.SimultSensorConfig != null)
                    {
                        tagLora.properties.Sensors = new TagLora.SensorsProperties();
                        tagLora.properties.Sensors.items = new List<object>();

                        int nbSensorActiv = 0;
                        int nbSensorDefault = 0;
                        // The list of allowed sensor counts starts at 0 and gains i + 1 for each
                        // entry. With three configured sensors it ends as {0, 1, 2, 3}.
                        List<object> nbSensorItems = new List<object> { 0 };

                        tagLora.clearSensors();
                        for (int i = 0; i < tagBase.sensor.SimultSensorConfig.Count; i++)
                        {
                            // The key is written both to items and to the matching slot, so
                            // GetBaseTag can rebuild the same list from items and mark its flags
                            // from the slots.
                            string objJson = getLoraSensor(tagBase.sensor.SimultSensorConfig[i].sensor);

                            tagLora.properties.Sensors.items.Add(objJson);
                            if (tagBase.sensor.SimultSensorConfig[i].isDefault)
                            {
                                nbSensorDefault++;
                            }
                            if (tagBase.sensor.SimultSensorConfig[i].isActive)
                            {
                                nbSensorActiv++;
                            }

                            // List positions 0 to 6 fill Sensor1 to Sensor7. Entries at position 7
                            // or later are still added to items and counted, but get no slot.
                            if (0 == i)
                            {
                                // Each slot's init holds the key only for a default entry, and its
                                // value only for an active entry; otherwise they are null. These
                                // are the fields GetBaseTag later checks before calling
                                // setSensorInit and setSensorValue.
                                tagLora.properties.Sensors.Sensor1 = new JsonField
                                {
                                    init = (tagBase.sensor.SimultSensorConfig[i].isDefault ? objJson : null),
                                    value = (tagBase.sensor.SimultSensorConfig[i].isActive ? objJson : null)
                                };
                            }
                            else if (1 == i)
                            {
                                tagLora.properties.Sensors.Sensor2 = new JsonField
                                {
                                    init = (tagBase.sensor.SimultSensorConfig[i].isDefault ? objJson : null),
                                    value = (tagBase.sensor.SimultSensorConfig[i].isActive ? objJson : null)
                                };
                            }
                            else if (2 == i)
                            {
                                tagLora.properties.Sensors.Sensor3 = new JsonField
                                {
                                    init = (tagBase.sensor.SimultSensorConfig[i].isDefault ? objJson : null),
                                    value = (tagBase.sensor.SimultSensorConfig[i].isActive ? objJson : null)
                                };
                            }
                            else if (3 == i)
                            {
                                tagLora.properties.Sensors.Sensor4 = new JsonField
                                {
                                    init = (tagBase.sensor.SimultSensorConfig[i].isDefault ? objJson : null),
                                    value = (tagBase.sensor.SimultSensorConfig[i].isActive ? objJson : null)
                                };
                            }
                            else if (4 == i)
                            {
                                tagLora.properties.Sensors.Sensor5 = new JsonField
                                {
                                    init = (tagBase.sensor.SimultSensorConfig[i].isDefault ? objJson : null),
                                    value = (tagBase.sensor.SimultSensorConfig[i].isActive ? objJson : null)
                                };
                            }
                            else if (5 == i)
                            {
                                tagLora.properties.Sensors.Sensor6 = new JsonField
                                {
                                    init = (tagBase.sensor.SimultSensorConfig[i].isDefault ? objJson : null),
                                    value = (tagBase.sensor.SimultSensorConfig[i].isActive ? objJson : null)
                                };
                            }
                            else if (6 == i)
                            {
                                tagLora.properties.Sensors.Sensor7 = new JsonField
                                {
                                    init = (tagBase.sensor.SimultSensorConfig[i].isDefault ? objJson : null),
                                    value = (tagBase.sensor.SimultSensorConfig[i].isActive ? objJson : null)
                                };
                            }

                            nbSensorItems.Add(i + 1);
                        }

                        // Here init counts default entries and value counts active ones. For
                        // example, two active entries and one default entry give value 2 and init
                        // 1, which GetBaseTag uses as the slot gates.
                        tagLora.properties.NbSensors = new JsonField { items = new List<object>(nbSensorItems), init = nbSensorDefault, value = nbSensorActiv };
                    }
                }

                // intelligentMode
                if (tagBase.intelligentMode != null)
                {
                    if (tagBase.intelligentMode.SensorThreshold01 != null)
                    {
                        tagLora.properties.AccThresh = InteroperableTagFactory.getAccThreshString(InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.SensorThreshold01));
                    }
                }
            }
            return tagLora;
        }

        /// <summary>
        /// Marks the list entry with the format of o as default, and appends a new default,
        /// inactive entry when that format is not yet in the list. Entries are matched by their
        /// SensorFormats value, so at most one entry exists per format.
        /// </summary>
        private static void setSensorInit(object o, List<JalnotorSensorProperty> list)
        {
            SensorFormats format = getFormatFromString(o.ToString());
            if (list.Exists(x => x.sensor.Equals(format)))
            {
                list.Find(x => x.sensor.Equals(format)).isDefault = true;
            }
            else
            {
                list.Add(new JalnotorSensorProperty
                {
                    sensor = format,
                    isActive = false,
                    isDefault = true
                });
            }
        }
        /// <summary>
        /// This works the same way as setSensorInit but sets isActive instead. A slot naming a
        /// format that was absent from items is therefore appended as an active, non-default entry.
        /// </summary>
        private static void setSensorValue(object o, List<JalnotorSensorProperty> list)
        {
            SensorFormats format = getFormatFromString(o.ToString());
            if (list.Exists(x => x.sensor.Equals(format)))
            {
                list.Find(x => x.sensor.Equals(format)).isActive = true;
            }
            else
            {
                list.Add(new JalnotorSensorProperty
                {
                    sensor = format,
                    isActive = true,
                    isDefault = false
                });
            }
        }

        /// <summary>
        /// Matches the exact, case-sensitive text against the firmware key constants in order. A
        /// string matching none of them yields SensorFormats.Unknown.
        /// </summary>
        private static SensorFormats getFormatFromString(string strFormat)
        {
            if (strFormat.Equals(STR_OFFICIAL_FIRM_KEY_T))
            {
                return SensorFormats.T;
            }
            else if (strFormat.Equals(STR_OFFICIAL_FIRM_KEY_RHT))
            {
                // The humidity key maps to two combined flags, T and RH, not to a single flag.
                return SensorFormats.T | SensorFormats.RH;
            }
            else if (strFormat.Equals(STR_OFFICIAL_FIRM_KEY_MAG))
            {
                return SensorFormats.MAG;
            }
            else if (strFormat.Equals(STR_OFFICIAL_FIRM_KEY_MOV))
            {
                return SensorFormats.MOV;
            }
            else if (strFormat.Equals(STR_OFFICIAL_FIRM_KEY_ANG))
            {
                return SensorFormats.ANG;
            }
            else if (strFormat.Equals(STR_OFFICIAL_FIRM_KEY_LUX))
            {
                return SensorFormats.LUX;
            }
            else if (strFormat.Equals(STR_OFFICIAL_FIRM_KEY_GPS))
            {
                return SensorFormats.GPS;
            }
            return SensorFormats.Unknown;
        }

        private static string getLoraSensor(SensorFormats format)
        {
            // This check must come before the plain T check. A T | RH value also has the T flag
            // set, so testing T first would return the temperature key for a humidity sensor.
            if (format.HasFlag(SensorFormats.T | SensorFormats.RH))
            {
                return STR_OFFICIAL_FIRM_KEY_RHT;
            }
            else if (format.HasFlag(SensorFormats.T))
            {
                return STR_OFFICIAL_FIRM_KEY_T;
            }
            else if (format.HasFlag(SensorFormats.MAG))
            {
                return STR_OFFICIAL_FIRM_KEY_MAG;
            }
            else if (format.HasFlag(SensorFormats.MOV))
            {
                return STR_OFFICIAL_FIRM_KEY_MOV;
            }
            else if (format.HasFlag(SensorFormats.ANG))
            {
                return STR_OFFICIAL_FIRM_KEY_ANG;
            }
            else if (format.HasFlag(SensorFormats.LUX))
            {
                return STR_OFFICIAL_FIRM_KEY_LUX;
            }
            else if (format.HasFlag(SensorFormats.GPS))
            {
                return STR_OFFICIAL_FIRM_KEY_GPS;
            }
            // A format with none of the checked flags yields string.Empty. That empty text is then
            // stored as the item and as the slot text in GetLoraFromBaseTag.
            return string.Empty;
        }
    }
}
