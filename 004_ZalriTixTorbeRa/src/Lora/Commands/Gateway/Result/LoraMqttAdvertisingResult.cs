/*
 * Decodes a LoRa uplink that arrived on an MQTT topic into a JalnotorBaseData record. getBaseData
 * takes the device EUI from the topic and then walks the payload with a running index. The payload
 * has a four-byte header, an optional name-and-battery block for one header value, a three-byte
 * frame counter, a sensor count, and then that many type/length-prefixed sensor blocks. Each
 * block's bytes go to getSensorData, and the decoded objects are merged into one sensor object. A
 * short message stops the walk early and returns what was decoded so far.
 */
#region

using System.Text;
using ZalriTix.TorbeRa.Bluetooth.Data;
using ZalriTix.TorbeRa.Interoperability;
using ZalriTix.TorbeRa.Interoperability.Model;

#endregion

namespace ZalriTix.TorbeRa.Lora.Commands.Gateway.Result;

/// <summary>
/// Parses a LoRa uplink received on an MQTT topic into a JalnotorBaseData record.
/// </summary>
public class LoraMqttAdvertisingResult
{
    #region MEMBERS

    private const int LENGTH_LORA_VERSION = 2;
    private const int LENGTH_LORA_FW_REV = 1;
    private const int LENGTH_LORA_PROTOCOL_REV = 1;
    private const int LENGTH_LORA_NAME = 8;
    private const int LENGTH_BATT_VOLTAGE = 2;
    private const int LENGTH_FRAME_COUNT = 3;
    private const int LENGTH_FRAME_TYPE = 1;
    private const int LENGTH_SENSOR_INFO = 1;
    private const int LENGTH_TEMPERATURE = 2;

    private const int KEY_SENSOR_T = 0;
    private const int KEY_SENSOR_RHT = 1;
    private const int KEY_SENSOR_MAG = 2;
    private const int KEY_SENSOR_MOV = 3;
    private const int KEY_SENSOR_LUX = 5;
    private const int KEY_SENSOR_GPS = 6;

    private const string KEY_LORA_TOPIC = "lora/device/";
    private const byte byte_FILTER_LOW = 0b00001111;

    /// <summary>
    /// Compared with the first two payload bytes; only the 0x01 0x05 header inserts the name and
    /// battery block.
    /// </summary>
    private static readonly byte[] LORA_HEADER_JALNOTOR_103 = { 0x01, 0x03 };
    private static readonly byte[] LORA_HEADER_JALNOTOR_104 = { 0x01, 0x04 };
    private static readonly byte[] LORA_HEADER_JALNOTOR_105 = { 0x01, 0x05 };

    #endregion

    #region PUBLIC METHODS

    public static JalnotorBaseData getBaseData(string topic, byte[] message)
    {
        JalnotorBaseData? data = null;
        // If the topic lacks the prefix, data stays null and null is returned.
        if (-1 != topic.IndexOf(KEY_LORA_TOPIC))
        {
            data = new JalnotorBaseData();
            data.techno = JalnotorTagTechno.LoRa;
            data.identification = new JalnotorIdenficationObject();
            // Takes everything after the first 12 characters, which is the EUI when the topic
            // starts with the prefix: "lora/device/ABC" gives "ABC".
            data.identification.deveui = topic.Substring(KEY_LORA_TOPIC.Length);

            // Messages of two bytes or fewer yield a record with identification only.
            if (2 < message.Count())
            {
                byte[] temp_lora_header = { message[0], message[1] };
                // Skips four bytes, the 2 + 1 + 1 of the version, firmware-revision and
                // protocol-revision length constants.
                var index = 4;
                if (temp_lora_header.SequenceEqual(LORA_HEADER_JALNOTOR_105))
                {
                    // The strict > means the message needs at least 15 bytes: 4 header, 8 name, 2
                    // battery, plus one more.
                    if (message.Count() > index + LENGTH_LORA_NAME +
                        LENGTH_BATT_VOLTAGE)
                    {
                        // Eight UTF-8 bytes with trailing NUL padding removed, so a six-character
                        // name padded with two zeros comes out as six characters.
                        data.identification.localname =
                            Encoding.UTF8.GetString(message, index, 8).TrimEnd('\0');
                        index += LENGTH_LORA_NAME;

                        data.diagnostic = new JalnotorDiagnosticObject();
                        // The battery bytes are big-endian and are reversed for BitConverter on a
                        // little-endian host, e.g. 0x0C 0xE4 becomes 3300.
                        var batt_voltage_buffer = message.Skip(index).Take(2).ToList();
                        batt_voltage_buffer.Reverse();
                        data.diagnostic.batteryVoltage = new JalnotorDataObject
                        {
                            value = BitConverter.ToUInt16(batt_voltage_buffer.ToArray(), 0),
                            unit = AdvertisingValue.STR_UNIT_ANALOG
                        };
                        index += 2;
                    }
                    else
                    {
                        // Too short for the name and battery block, so no frame count or sensors
                        // are read.
                        return data;
                    }
                }

                // Needs at least index + 5 bytes: three counter bytes, the sensor-count byte and
                // one more. Here index is 14 after the 0x01 0x05 block and 4 otherwise.
                if (message.Count() > index + LENGTH_FRAME_COUNT + LENGTH_SENSOR_INFO)
                {
                    if (data.diagnostic == null) data.diagnostic = new JalnotorDiagnosticObject();
                    var framecount_buffer = message.Skip(index).Take(3).ToList();
                    framecount_buffer.Reverse();
                    // The three big-endian bytes are reversed and padded with a zero high byte to
                    // make four for ToUInt32, e.g. 0x00 0x01 0x02 gives 258.
                    framecount_buffer.Add(0);
                    data.diagnostic.frameCount = BitConverter.ToUInt32(framecount_buffer.ToArray(), 0);
                    index += 3;
                    // Only the low nibble is used, so at most 15 sensor blocks are read.
                    var localNumberSensor = message[index] & byte_FILTER_LOW;
                    index++;
                    var count = 0;
                    data.sensor = new JalnotorSensorObject();
                    while (count < localNumberSensor)
                    {
                        int lengthSensorData = 0;
                        int SensorType = 0x10; //JALNOTOR_SENSOR_INVALID

                        count++;
                        if (message.Count() <= index) break;
                        // The block header packs the type in the high nibble and the data length
                        // in the low nibble: 0x13 is type 1 (temperature and humidity) with three
                        // data bytes.
                        lengthSensorData = message[index] & byte_FILTER_LOW;
                        SensorType = message[index] >> 4;
                        index++;
                        // count is advanced before these checks, so a block whose header or data
                        // runs past the end ends the loop; blocks already merged stay in
                        // data.sensor.
                        if (message.Count() < index + lengthSensorData) break;
                        data.sensor.Merge(getSensorData(SensorType,
                            message.Skip(index).Take(lengthSensorData).ToArray()));
                        index += lengthSensorData;
                    }
                }
            }
        }

        return data;
    }

    /// <summary>
    /// Decodes one sensor block by its type code. An unknown type, or data shorter than the branch
    /// needs, gives an empty sensor object.
    /// </summary>
    private static JalnotorSensorObject getSensorData(int sensorType, byte[] data)
    {
        var sensorObject = new JalnotorSensorObject();
        try
        {
            if (sensorType == KEY_SENSOR_T && data.Length >= 2)
            {
                var temp_buffer = data.Take(2).ToList();
                temp_buffer.Reverse();
                sensorObject.temperature = new JalnotorDataObject();
                // Signed big-endian hundredths of a degree: 0x09 0xC4 is 2500, giving 25.00, and
                // 0xFF 0x38 is -200, giving -2.00.
                sensorObject.temperature.value = BitConverter.ToInt16(temp_buffer.ToArray(), 0) / 100.00;
                sensorObject.temperature.unit = SensorUnit.STR_UNIT_CELSIUS;
            }
            else if (KEY_SENSOR_RHT == sensorType && data.Length >= 3)
            {
                var temp_buffer = data.Take(2).ToList();
                temp_buffer.Reverse();
                sensorObject.temperature = new JalnotorDataObject();
                sensorObject.temperature.value = BitConverter.ToInt16(temp_buffer.ToArray(), 0) / 100.00;
                sensorObject.temperature.unit = SensorUnit.STR_UNIT_CELSIUS;

                sensorObject.humidity = new JalnotorDataObject();
                // The third byte is the humidity in whole percent, taken as-is (0 to 255).
                sensorObject.humidity.value = data[2];
                sensorObject.humidity.unit = SensorUnit.STR_UNIT_PERCENT;
            }
            else if (KEY_SENSOR_MAG == sensorType && data.Length >= 2)
            {
                sensorObject.magnetic = new JalnotorCounterObject();
                // For a two-byte block, the lowest bit of the second byte is the level. The
                // big-endian value divided by two drops that bit and leaves a 15-bit counter, e.g.
                // 0x00 0x0B gives level true and counter 5.
                sensorObject.magnetic.level = (data[1] & 0x01) == 0x01;
                sensorObject.magnetic.counter =
                    (UInt32)(BitConverter.ToUInt16(data.Reverse().ToArray()) / 2);
            }
            else if (KEY_SENSOR_MOV == sensorType && data.Length >= 2)
            {
                sensorObject.movement = new JalnotorCounterObject();
                sensorObject.movement.level = (data[1] & 0x01) == 0x01;
                sensorObject.movement.counter
                    = (UInt32)(BitConverter.ToUInt16(data.Reverse().ToArray()) / 2);
            }
            else if (KEY_SENSOR_LUX == sensorType && data.Length >= 1)
            {
                sensorObject.lux = new JalnotorDataObject();
                // Read as a big-endian count of hundredths of a lux, e.g. 0x00 0x00 0x27 0x10 is
                // 10000, giving 100.00.
                sensorObject.lux.value = BitConverter.ToUInt32(data.Reverse().ToArray()) / 100.00;
                sensorObject.lux.unit = SensorUnit.STR_UNIT_LUX;
            }
            else if (KEY_SENSOR_GPS == sensorType && data.Length >= (byte)13)
            {
                sensorObject.gps = new JalnotorGpsObject();
                sensorObject.gps.longitude = new JalnotorDataObject
                {
                    value = BitConverter.ToSingle(data.Take(4).Reverse().ToArray(), 0),
                    unit = "deg"
                };
                sensorObject.gps.latitude = new JalnotorDataObject
                {
                    value = BitConverter.ToSingle(data.Skip(4).Take(4).Reverse().ToArray(), 0),
                    unit = "deg"
                };
                sensorObject.gps.altitude = new JalnotorDataObject
                {
                    value = BitConverter.ToUInt16(data.Skip(8).Take(2).Reverse().ToArray(), 0),
                    unit = "m"
                };
                sensorObject.gps.speed = new JalnotorDataObject
                {
                    value = BitConverter.ToUInt16(data.Skip(10).Take(2).Reverse().ToArray(), 0) / 10.00,
                    unit = "km/h"
                };
                // A fix needs the top two status bits to be 01; the low six bits give the
                // satellite count, so 0x47 means a fix with 7 satellites.
                sensorObject.gps.fix = (data[12] & 0b11000000) == 0b01000000;
                sensorObject.gps.satelliteNumber = data[12] & 0b00111111;
            }
        }
        catch
        {
        }

        // Any exception during decoding is swallowed, so the returned object may be partly filled.
        return sensorObject;
    }

    #endregion
}
