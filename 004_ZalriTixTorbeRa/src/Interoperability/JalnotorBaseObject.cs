/*
 * Models a sensor message exchanged as JSON, holding transport fields such as technology, MAC
 * address, local name, RSSI and payload, plus an optional identification block and a sensor block.
 * The two setSensorProperty overloads place copies of measurement or counter objects into the
 * sensor field selected by an EnuTagBleFormat value, and each overload rejects the formats handled
 * by the other. copy rebuilds the sensor block from another instance by matching its firmware
 * format key and calling those overloads. fromJson deserializes into a temporary instance and
 * copies it in, while toJson writes compact JSON without null members.
 */
using JalnotorSoftwareCommon.Interfaces;

using ZalriTix.TorbeRa.Bluetooth;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Interoperability.Model;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using System;

namespace ZalriTix.TorbeRa.Interoperability
{
    /// <summary>
    /// Implements IJson through fromJson and toJson; the serializer gets no naming settings, so
    /// property names serve as the JSON keys.
    /// </summary>
    public class JalnotorBaseObject : IJson
    {
        public string techno { get; set; }

        public string version { get; set; }

        public string type { get; set; }

        public string timestamp { get; set; }

        public string provider { get; set; }

        public string macaddress { get; set; }

        public string localname { get; set; }

        /// <summary>
        /// This exact spelling is the JSON key that is read and written, so renaming it changes the
        /// message format.
        /// </summary>
        public string paylaod { get; set; }

        public JalnotorIdenficationObject identification { get; set; }

        public JalnotorSensorObject sensor { get; set; }

        /// <summary>
        /// Because this is a value type, toJson always writes it, as 0 when unset, even though null
        /// members are omitted.
        /// </summary>
        public int rssi { get; set; }

        public string microserviceGuid { get; set; }

        /// <summary>
        /// Fills the sensor fields that take JalnotorDataObject values. Counter formats (Mag, Mov,
        /// Pir) return false and leave the object unchanged, so callers can tell that the wrong
        /// overload was used.
        /// </summary>
        public bool setSensorProperty(EnuTagBleFormat format, JalnotorDataObject data01, JalnotorDataObject data02 = null, JalnotorDataObject data03 = null)
        {
            // Counter formats are refused before the sensor block is created, so a refused call
            // leaves a null sensor null.
            if (format.Equals(EnuTagBleFormat.Mag) || format.Equals(EnuTagBleFormat.Mov) || format.Equals(EnuTagBleFormat.Pir))
            {
                return false;
            }

            // Fields set earlier for other formats survive, so setting temperature does not clear
            // humidity or counters already present.
            if (sensor == null)
            {
                sensor = new JalnotorSensorObject();
            }

            if (format.Equals(EnuTagBleFormat.Temperature))
            {
                // Each branch stores a new object built from the argument rather than the caller's
                // instance.
                sensor.temperature = new JalnotorDataObject(data01);
            }
            else if (format.Equals(EnuTagBleFormat.TD))
            {
                sensor.temperature = new JalnotorDataObject(data01);
            }
            else if (format.Equals(EnuTagBleFormat.TDEN))
            {
                sensor.temperature = new JalnotorDataObject(data01);
            }
            else if (format.Equals(EnuTagBleFormat.TProbe))
            {
                sensor.temperature = new JalnotorDataObject(data01);
            }
            else if (format.Equals(EnuTagBleFormat.TEN))
            {
                sensor.temperature = new JalnotorDataObject(data01);
            }
            else if (format.Equals(EnuTagBleFormat.Rht))
            {
                // Rht needs both readings; if either is null nothing is stored, yet the method
                // still returns true, leaving at most an empty sensor block.
                if (data01 != null && data02 != null)
                {
                    sensor.temperature = new JalnotorDataObject(data01);
                    sensor.humidity = new JalnotorDataObject(data02);
                }
            }
            else if (format.Equals(EnuTagBleFormat.InAn))
            {
                sensor.analoginput = new JalnotorDataObject(data01);
            }
            else if (format.Equals(EnuTagBleFormat.Ang))
            {
                // Ang always replaces the whole array with three entries built from data01, data02
                // and data03, even when the optional ones were omitted and are null.
                sensor.angular = new JalnotorDataObject[3];
                sensor.angular[0] = new JalnotorDataObject(data01);
                sensor.angular[1] = new JalnotorDataObject(data02);
                sensor.angular[2] = new JalnotorDataObject(data03);
            }
            else if (format.Equals(EnuTagBleFormat.DigiOut))
            {
                // DigiIn and any format without a branch return true having only ensured the
                // sensor block exists.
                sensor.digitaloutput = new JalnotorDataObject(data01);
            }

            return true;
        }

        /// <summary>
        /// Counter overload: the mirror of the method above, rejecting formats that carry
        /// JalnotorDataObject values. DigiOut is not rejected and has no branch, so it only creates
        /// the sensor block.
        /// </summary>
        public bool setSensorProperty(EnuTagBleFormat format, JalnotorCounterObject data01)
        {
            // Refused formats return false before sensor is touched.
            if (format.Equals(EnuTagBleFormat.Temperature) || format.Equals(EnuTagBleFormat.TD) || format.Equals(EnuTagBleFormat.TDEN)
                 || format.Equals(EnuTagBleFormat.TProbe) || format.Equals(EnuTagBleFormat.TEN) || format.Equals(EnuTagBleFormat.Rht)
                  || format.Equals(EnuTagBleFormat.InAn) || format.Equals(EnuTagBleFormat.Ang))
            {
                return false;
            }

            if (sensor == null)
            {
                sensor = new JalnotorSensorObject();
            }

            if (format.Equals(EnuTagBleFormat.Mag))
            {
                // The counter is stored as a new JalnotorCounterObject built from data01.
                sensor.magnetic = new JalnotorCounterObject(data01);
            }
            else if (format.Equals(EnuTagBleFormat.Mov))
            {
                sensor.movement = new JalnotorCounterObject(data01);
            }
            else if (format.Equals(EnuTagBleFormat.DigiIn))
            {
                sensor.digitalinput = new JalnotorCounterObject(data01);
            }
            else if (format.Equals(EnuTagBleFormat.Pir))
            {
                sensor.pir = new JalnotorCounterObject(data01);
            }

            return true;
        }

        public void copy(JalnotorBaseObject o)
        {
            // Scalar fields are overwritten unconditionally, including with null, so a sparse
            // source clears them here.
            techno = o.techno;
            version = o.version;
            type = o.type;
            timestamp = o.timestamp;
            provider = o.provider;
            macaddress = o.macaddress;
            localname = o.localname;
            rssi = o.rssi;
            paylaod = o.paylaod;
            microserviceGuid = o.microserviceGuid;

            // When o.sensor is null the current sensor is kept as it is; identification below
            // follows the same rule.
            if (o.sensor != null)
            {
                // The fresh block is created before the setSensorProperty calls, so their null
                // check keeps it and the format assigned here survives; data from this instance's
                // previous sensor is discarded.
                sensor = new JalnotorSensorObject();
                if (o.sensor.format != null)
                {
                    sensor.format = o.sensor.format;

                    // The format is tested against each firmware key from TagBleFormatTranslate in
                    // turn, and a key that matches none leaves a sensor block holding only format.
                    // If it equals the key for Rht, temperature and humidity are both passed on.
                    if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.Temperature)))
                    {
                        setSensorProperty(EnuTagBleFormat.Temperature, o.sensor.temperature);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.TEN)))
                    {
                        setSensorProperty(EnuTagBleFormat.TEN, o.sensor.temperature);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.TD)))
                    {
                        setSensorProperty(EnuTagBleFormat.TD, o.sensor.temperature);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.TDEN)))
                    {
                        setSensorProperty(EnuTagBleFormat.TDEN, o.sensor.temperature);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.TProbe)))
                    {
                        setSensorProperty(EnuTagBleFormat.TProbe, o.sensor.temperature);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.Rht)))
                    {
                        setSensorProperty(EnuTagBleFormat.Rht, o.sensor.temperature, o.sensor.humidity);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.Mag)))
                    {
                        setSensorProperty(EnuTagBleFormat.Mag, o.sensor.magnetic);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.Mov)))
                    {
                        setSensorProperty(EnuTagBleFormat.Mov, o.sensor.movement);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.Ang)))
                    {
                        // This reads indexes 0 to 2, so for this format o.sensor.angular must be
                        // non-null with at least three entries.
                        setSensorProperty(EnuTagBleFormat.Ang, o.sensor.angular[0], o.sensor.angular[1], o.sensor.angular[2]);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.DigiOut)))
                    {
                        setSensorProperty(EnuTagBleFormat.DigiOut, o.sensor.digitaloutput);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.DigiIn)))
                    {
                        setSensorProperty(EnuTagBleFormat.DigiIn, o.sensor.digitalinput);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.InAn)))
                    {
                        setSensorProperty(EnuTagBleFormat.InAn, o.sensor.analoginput);
                    }
                    else if (o.sensor.format.Equals(TagBleFormatTranslate.getFirmwareKey(EnuTagBleFormat.Pir)))
                    {
                        setSensorProperty(EnuTagBleFormat.Pir, o.sensor.pir);
                    }
                }
            }

            if (o.identification != null)
            {
                // Identification is copied through its own constructor rather than shared with o.
                identification = new JalnotorIdenficationObject(o.identification);
            }
        }

        public bool fromJson(string json)
        {
            try
            {
                // Deserializing into a separate instance means a parse failure leaves this object
                // untouched. The text "null" yields a null instance, which copy then dereferences,
                // so that case also ends in the catch.
                JalnotorBaseObject tmp = JsonConvert.DeserializeObject<JalnotorBaseObject>(json);
                // Unlike a parse error, an exception raised partway through copy can leave some
                // fields already overwritten before false is returned.
                copy(tmp);
                return true;
            }
            catch
            {
                // Every exception is swallowed, so callers learn only success or failure.
                return false;
            }
        }

        public string toJson()
        {
            JsonSerializerSettings setting = new JsonSerializerSettings();
            // Null members, such as an absent sensor or identification or unset strings, are left
            // out of the output rather than written as null.
            setting.NullValueHandling = NullValueHandling.Ignore;

            // Formatting.None gives compact output with no spaces after colons, the layout the
            // ConverterInJson.WriteAsDouble patterns match.
            string jsonTmp = JsonConvert.SerializeObject(this, Formatting.None, setting);

            return jsonTmp;
        }
    }
}
