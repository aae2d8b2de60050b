/*
 * Decodes a tag advertisement into a JalnotorBaseData object, from a Bluetooth hex payload, a
 * custom frame description, or a LoRa MQTT message. For Bluetooth, the hex string becomes bytes,
 * which are split recursively into length-type-value blocks. Each block is then routed by its type
 * to a service-data or manufacturer-data decoder, and all decoders fill the identification,
 * sensor, diagnostic or datalogger parts of one data object passed by ref. Alert status and alert
 * level blocks are collected during the block loop and combined only after every block has been
 * read. The cold-chain path reads only iBeacon-shaped manufacturer blocks and takes bit flags and
 * readings out of the beacon UUID.
 */
#region `System

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#endregion

#region TorbeRaClassLibrary

using ZalriTix.TorbeRa.Bluetooth;
using ZalriTix.TorbeRa.Bluetooth.Data;
using ZalriTix.TorbeRa.CustomFrames.Wrapper;
using ZalriTix.TorbeRa.CustomFrames.Identifiants;
using ZalriTix.TorbeRa.CustomFrames.Syntax;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Lora.Commands.Gateway.Result;
using ZalriTix.TorbeRa.Interoperability.ParseCustomFrame;
using ZalriTix.TorbeRa.Interoperability.Model;

#endregion

namespace ZalriTix.TorbeRa.Interoperability
{
    /// <summary>
    /// Holds no per-call state: every public get builds a new data object and passes it through
    /// private decoders, so one shared instance from getInstance can serve all callers.
    /// </summary>
    public class InteroperableDeviceFactory
    {
        /// <summary>
        /// Created lazily by the first getInstance call and returned by every later call.
        /// </summary>
        private static InteroperableDeviceFactory instance = null;
        /// <summary>
        /// This value of 14 is used in three ways. It is the start offset of the 6-byte instance id
        /// in a service-data block, it is the index of the middle firmware digit in a cold-chain
        /// UUID, and it is the bit mask 0x0E (binary 1110) that extracts the sensor-type bits from
        /// UUID byte 3.
        /// </summary>
        const int MAX_INDEX_UUID_INDEX = 14;

        /// <summary>
        /// Private, so the class can only be obtained through getInstance.
        /// </summary>
        private InteroperableDeviceFactory()
        {
        }

        /// <summary>
        /// Returns the same object on every call after the first.
        /// </summary>
        public static InteroperableDeviceFactory getInstance()
        {
            if (instance == null)
            {
                // Reached only on the first call, while the field is still null.
                instance = new InteroperableDeviceFactory();
            }

            return instance;
        }

        #region Private method

        /// <summary>
        /// Splits an advertising payload into blocks laid out as [length][type][value...]. The
        /// length byte counts the type byte plus the value bytes. The first block is parsed, and
        /// the bytes after it are copied and parsed by a recursive call. For example, 02 01 06 03
        /// FF 4C 00 gives a block with length 2, type 01 and value [06], then a block with length
        /// 3, type FF and value [4C 00]. An empty array returns an empty list.
        /// </summary>
        private List<BlePayloadBloc> getBluetoothDataBloc(byte[] payload)
        {
            // Each recursion level returns its own list, and the caller appends it, so blocks keep
            // their payload order.
            List<BlePayloadBloc> lBlocs = new List<BlePayloadBloc>();
            //decompose ble payload
            if (payload.Length != 0)
            {
                BlePayloadBloc bloc = new BlePayloadBloc();
                // The first byte is read as a byte value, so a block can declare at most 255 bytes
                // after its length byte.
                bloc.Length = payload[0];
                // If the declared length runs past the bytes left, this block and everything after
                // it are dropped. Blocks already found by outer calls are kept. For example, 05 01
                // 02 yields nothing, because 5 bytes are declared but only 2 follow.
                if ((payload.Length - 1) >= bloc.Length)
                {
                    // A zero length byte still yields a block, but Type and Value stay unset.
                    // Decoders test Type and Length, so such a block matches no decoder.
                    if (bloc.Length > 0)
                    {
                        bloc.Type = payload[1];
                        // The value is Length minus one bytes long because the type byte is
                        // counted in Length. The copy starts at index 2, just past the length and
                        // type bytes.
                        bloc.Value = new byte[bloc.Length - 0x01];
                        Array.Copy(payload, 0x02, bloc.Value, 0x00, bloc.Length - 0x01);
                    }
                    lBlocs.Add(bloc);
                }
                else
                    return lBlocs;

                // The number of bytes left after this block's length byte and its Length bytes of
                // body. For 02 01 06 03 FF 4C 00 this is 7 - 2 - 1 = 4, so the tail 03 FF 4C 00 is
                // parsed next.
                if ((payload.Length - bloc.Length - 1) > 0x00)
                {
                    byte[] tmp = new byte[payload.Length - bloc.Length - 0x01];
                    Array.Copy(payload, bloc.Length + 0x01, tmp, 0x00, payload.Length - bloc.Length - 0x01);
                    // The recursion depth grows by one per block. A zero-length block consumes
                    // only its length byte, so a run of 00 bytes yields one empty block each.
                    lBlocs.AddRange(getBluetoothDataBloc(tmp));
                }
            }
            return lBlocs;
        }
        /// <summary>
        /// Walks the parsed blocks and fills data in place. Local-name blocks set
        /// identification.localname, 16-bit service-data blocks go to getBleServiceData, and
        /// manufacturer-specific blocks go to getBleManufacturerData. After the loop it builds a
        /// counter sensor from any alert blocks and then calls ComputeFormat on the identification
        /// and sensor objects that exist.
        /// </summary>
        private void getFromBleBlocs(ref JalnotorBaseData data, List<BlePayloadBloc> lBlocs)
        {
            // Set by getBleServiceData when an alert-level block is seen. If several such blocks
            // appear, the last one wins.
            AdvertisingValue valueLevel = null;
            // -1 means no alert-status block was seen. Otherwise this holds the status byte, which
            // selects which counter sensor the level values go to.
            int typeLevel = -0x01;
            foreach (BlePayloadBloc bloc in lBlocs)
            {
                // Any exception while decoding one block is swallowed, so the remaining blocks are
                // still processed. Fields already written by the failing decoder stay set.
                try
                {
                    // Either name type writes the same field, so when both are present the later
                    // block in the payload replaces the earlier one.
                    if ((bloc.Type == IDFcBlocTypes.ID_COMPLETE_LOCAL_NAME) || (bloc.Type == IDFcBlocTypes.ID_SHORTENED_LOCALNAME))
                    {
                        if (data.identification == null)
                            data.identification = new JalnotorIdenficationObject();
                        // The value bytes are decoded as UTF-8 with nothing trimmed, so any
                        // padding bytes in the advertisement end up in the name.
                        data.identification.localname = System.Text.Encoding.UTF8.GetString(bloc.Value);
                    }
                    else
                    {
                        // Length must exceed 2, so the value has at least 2 bytes. Those two bytes
                        // are the service id that getBleServiceData reads.
                        if ((bloc.Type == IDFcBlocTypes.ID_SERVICE_DATA_16) && bloc.Length > 0x02)
                        {
                            getBleServiceData(ref data, bloc, ref valueLevel, ref typeLevel);
                        }
                        else
                        {
                            // The same Length > 2 test is applied here, but getBleManufacturerData
                            // does nothing unless the value has at least 4 bytes, which means a
                            // Length of at least 5.
                            if ((bloc.Type == IDFcBlocTypes.ID_MANUFACTURER_SPECIFIC_DATA_128) && bloc.Length > 0x02)
                            {
                                getBleManufacturerData(ref data, bloc);
                            }
                        }
                    }
                }
                catch
                { }
            }
            // compute alert
            if (-0x01 != typeLevel)
            {
                // The level values are applied only when an alert-level block was seen. Without
                // one, only the status-only cases below produce anything.
                if (valueLevel != null)
                {
                    // A status of 0 sends the level to the magnetic counter, 1 sends it to the
                    // movement counter, and 2 sends it to the digital input. Any other status with
                    // a level block is ignored.
                    if (typeLevel == 0)
                    {
                        if (valueLevel.LtValues.Count >= 2)
                        {
                            if (data.sensor == null)
                                data.sensor = new JalnotorSensorObject();

                            data.sensor.magnetic = new JalnotorCounterObject();
                            // The first decoded value is the on/off level: any nonzero value
                            // becomes true. The second value is the event counter.
                            data.sensor.magnetic.level = Convert.ToBoolean(valueLevel.LtValues[0].Item3);
                            // The counter is cast to uint from the decoded number, so any
                            // fractional part is dropped.
                            data.sensor.magnetic.counter = (uint)valueLevel.LtValues[1].Item3;
                        }
                    }
                    else
                    {
                        // Each of the three counter cases needs at least two decoded values. With
                        // fewer, the status is ignored and no counter object is created.
                        if (typeLevel == 1)
                        {

                            if (valueLevel.LtValues.Count >= 2)
                            {
                                if (data.sensor == null)
                                    data.sensor = new JalnotorSensorObject();

                                data.sensor.movement = new JalnotorCounterObject();
                                data.sensor.movement.level = Convert.ToBoolean(valueLevel.LtValues[0].Item3);
                                data.sensor.movement.counter = (uint)valueLevel.LtValues[1].Item3;
                            }
                        }
                        else
                        {
                            // A digital input is filled only when status 2 and a level block with
                            // at least two values arrived together.
                            if (typeLevel == 2 && (valueLevel.LtValues.Count >= 2))
                            {
                                if (data.sensor == null)
                                    data.sensor = new JalnotorSensorObject();

                                data.sensor.digitalinput = new JalnotorCounterObject();
                                data.sensor.digitalinput.level = Convert.ToBoolean(valueLevel.LtValues[0].Item3);
                                data.sensor.digitalinput.counter = (uint)valueLevel.LtValues[1].Item3;
                            }
                        }
                    }
                }
                else
                {
                    // With a status of 0 or 3 but no level block, an empty digital-output object
                    // is created to record that the output exists. The object has no level or
                    // counter set.
                    if (typeLevel == 0 || typeLevel == 3)
                    {
                        if (data.sensor == null)
                            data.sensor = new JalnotorSensorObject();

                        data.sensor.digitaloutput = new JalnotorCounterObject();
                    }
                }
            }
            // Runs after all blocks are read, so ComputeFormat sees every field filled by the loop
            // and by the alert step.
            if (data.identification != null)
            {
                data.identification.ComputeFormat();
            }
            if (data.sensor != null)
            {
                data.sensor.ComputeFormat();
            }
        }
        /// <summary>
        /// The cold-chain variant considers only manufacturer-specific blocks whose Length is over
        /// 2 and hands each one to getColdChainData. Names, service data and other block types are
        /// ignored. As in getFromBleBlocs, an exception in one block is swallowed and the loop
        /// continues.
        /// </summary>
        private void getFromColdChainBlocs(ref JalnotorBaseData data, List<BlePayloadBloc> lBlocs)
        {            
            foreach (BlePayloadBloc bloc in lBlocs)
            {
                try
                {      
                    if ( (bloc.Type == IDFcBlocTypes.ID_MANUFACTURER_SPECIFIC_DATA_128) && bloc.Length > 0x02)
                    {
                        getColdChainData(ref data, bloc);
                    }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Decodes one 16-bit service-data block. The first two value bytes are the service id, and
        /// the rest is the reading. Each branch needs a specific id and an exact block Length, and
        /// the first match writes its field and stops. Alert-level and alert-status blocks are not
        /// applied here. They are handed back through valueLevel and typeLevel so the caller can
        /// combine them after the loop.
        /// </summary>
        private void getBleServiceData(ref JalnotorBaseData data, BlePayloadBloc bloc, ref AdvertisingValue valueLevel, ref int typeLevel)
        {
            if (data != null)
            {
                // A value longer than 2 bytes is required, so there is at least one byte after the
                // service id.
                if ((bloc?.Value != null) && bloc.Value.Length > 0x02)
                {
                    // The id keeps wire byte order and is lowercased. For example, bytes AA FE
                    // become "aafe". The constants in the branches below are compared without
                    // lowercasing, so they match only if they are written in lowercase.
                    var service = (BitConverter.ToString(bloc.Value.Take(0x02).ToArray()).Replace("-", "")).ToLower();
                    // The bytes after the service id as uppercase hex with no separators. For
                    // example, bytes 01 2C become "012C". This is the raw string that every
                    // AdvertisingValue.setRawData call here decodes.
                    var manufacturer = (BitConverter.ToString(bloc.Value.Skip(0x02).ToArray()).Replace("-", ""));
                    // The Google branch is taken only when the byte after the id is 0x00. With any
                    // other byte, the block falls through to the Jalnotor service checks below.
                    if ((service == JalnotorServiceConstant.GOOGLE_MANUFACTURER_ID.ToLower()) && (bloc.Value[0x02] == 0x00))
                    {
                        // Length 0x17 (23) gives a 22-byte value laid out as: 2 id bytes, 1 frame
                        // byte, 1 tx-power byte, 10 namespace bytes and 6 instance bytes. Any
                        // other length with this id and frame byte decodes nothing.
                        if (bloc.Length.Equals(0x17))
                        {
                            if(data.diagnostic == null)
                                data.diagnostic = new JalnotorDiagnosticObject();
                            // The tx-power byte at value index 3 is stored as read, with no sign
                            // conversion.
                            data.diagnostic.txPower0m = bloc.Value[0x03];
                            Byte[] bytesNamespaceID = new Byte[0x0A];
                            Byte[] bytesInstanceID = new Byte[0x06];
                            Array.Copy(bloc.Value, 0x04, bytesNamespaceID, 0x00, 0x0A);
                            // The instance id starts at index 14, right after the 10 namespace
                            // bytes that begin at index 4.
                            Array.Copy(bloc.Value, MAX_INDEX_UUID_INDEX, bytesInstanceID, 0x00, 0x06);
                            if (data.identification == null)
                                data.identification = new JalnotorIdenficationObject();
                            data.identification.nid = BitConverter.ToString(bytesNamespaceID).Replace("-", "").ToLower();
                            data.identification.bid = BitConverter.ToString(bytesInstanceID).Replace("-", "").ToLower();
                            return;
                        }
                    }
                    else
                    {
                        // Length 5 leaves two data bytes after the id, which become a 4-character
                        // hex string for the temperature decoder. The resulting value and unit
                        // come from AdvertisingValue.
                        if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE) && (bloc.Length == 0x05))
                        {
                            if (data.sensor == null)
                                data.sensor = new JalnotorSensorObject();
                            AdvertisingValue valueTemperature = new AdvertisingValue();
                            valueTemperature.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE, manufacturer);
                            data.sensor.temperature = new JalnotorDataObject();
                            data.sensor.temperature.value = valueTemperature.DValue;
                            data.sensor.temperature.unit = valueTemperature.StrDataUnit;
                            return;
                        }
                        else
                        {
                            // Length 4 leaves a single data byte after the id, which is decoded as
                            // humidity.
                            if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HUMIDITY) && (bloc.Length == 0x04))
                            {
                                if (data.sensor == null)
                                    data.sensor = new JalnotorSensorObject();
                                AdvertisingValue valueHumidity = new AdvertisingValue();
                                valueHumidity.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HUMIDITY, manufacturer);
                                data.sensor.humidity = new JalnotorDataObject();
                                data.sensor.humidity.value = valueHumidity.DValue;
                                data.sensor.humidity.unit = valueHumidity.StrDataUnit;
                                return;
                            }
                            else
                            {
                                // The level is decoded and kept aside, not applied. It only
                                // reaches a sensor when an alert-status block in the same payload
                                // selects the counter type.
                                if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL) && (bloc.Length == 0x05))
                                {
                                    valueLevel = new AdvertisingValue();
                                    valueLevel.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, manufacturer);
                                    return;
                                }
                                else
                                {
                                    // The status byte right after the id becomes typeLevel.
                                    // getFromBleBlocs maps 0, 1, 2 and 3 to counter types after
                                    // the loop.
                                    if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS) && (bloc.Length == 0x04))
                                    {
                                        typeLevel = bloc.Value[0x02];
                                        return;
                                    }
                                    else
                                    {
                                        // Length 9 gives six data bytes, which should decode to
                                        // three axes. The angular array is written only when at
                                        // least three values come back, and each axis takes its
                                        // number and unit from one decoded tuple.
                                        if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D) && (bloc.Length == 0x09))
                                        {
                                            AdvertisingValue value3D = new AdvertisingValue();
                                            value3D.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D, manufacturer);
                                            // If fewer than three values are decoded, nothing is
                                            // written and the method ends without setting any
                                            // field.
                                            if (value3D.LtValues.Count >= 0x03)
                                            {
                                                if (data.sensor == null)
                                                    data.sensor = new JalnotorSensorObject();

                                                data.sensor.angular = new JalnotorDataObject[0x03];
                                                data.sensor.angular[0x00] = new JalnotorDataObject();
                                                data.sensor.angular[0x00].value = value3D.LtValues[0x00].Item3;
                                                data.sensor.angular[0x00].unit = value3D.LtValues[0x00].Item2;
                                                data.sensor.angular[0x01] = new JalnotorDataObject();
                                                data.sensor.angular[0x01].value = value3D.LtValues[0x01].Item3;
                                                data.sensor.angular[0x01].unit = value3D.LtValues[0x01].Item2;
                                                data.sensor.angular[0x02] = new JalnotorDataObject();
                                                data.sensor.angular[0x02].value = value3D.LtValues[0x02].Item3;
                                                data.sensor.angular[0x02].unit = value3D.LtValues[0x02].Item2;
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            // Writes analoginput. Voltage and current blocks also
                                            // write this field, so when several of these blocks
                                            // are present the last one in the payload wins.
                                            if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ANALOG) && (bloc.Length == 0x05))
                                            {
                                                if (data.sensor == null)
                                                    data.sensor = new JalnotorSensorObject();
                                                AdvertisingValue valueAnalog = new AdvertisingValue();
                                                valueAnalog.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ANALOG, manufacturer);
                                                data.sensor.analoginput = new JalnotorDataObject();
                                                data.sensor.analoginput.value = valueAnalog.DValue;
                                                data.sensor.analoginput.unit = valueAnalog.StrDataUnit;
                                                return;
                                            }
                                            else
                                            {
                                                // This id is decoded into the pir counter: the first
                                                // value is the level, where any nonzero value is
                                                // true, and the second is the count. It needs at
                                                // least two values.
                                                if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_RAINFALL) && (bloc.Length == 0x05))
                                                {
                                                    AdvertisingValue valuePir = new AdvertisingValue();
                                                    valuePir.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_RAINFALL, manufacturer);
                                                    if (valuePir.LtValues.Count >= 0x02)
                                                    {
                                                        if (data.sensor == null)
                                                            data.sensor = new JalnotorSensorObject();

                                                        data.sensor.pir = new JalnotorCounterObject();
                                                        data.sensor.pir.level = Convert.ToBoolean(valuePir.LtValues[0x00].Item3);
                                                        data.sensor.pir.counter = (uint)valuePir.LtValues[0x01].Item3;
                                                        return;
                                                    }
                                                }
                                                else
                                                {
                                                    // This id fills the touch counter in the same way,
                                                    // with the level from the first value and the count
                                                    // from the second. It needs at least two values.
                                                    if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALTITUDE) && (bloc.Length == 0x05))
                                                    {
                                                        AdvertisingValue valueTouch = new AdvertisingValue();
                                                        valueTouch.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALTITUDE, manufacturer);
                                                        if (valueTouch.LtValues.Count >= 0x02)
                                                        {
                                                            if (data.sensor == null)
                                                                data.sensor = new JalnotorSensorObject();

                                                            data.sensor.touch = new JalnotorCounterObject();
                                                            data.sensor.touch.level = Convert.ToBoolean(valueTouch.LtValues[0x00].Item3);
                                                            data.sensor.touch.counter = (uint)valueTouch.LtValues[0x01].Item3;
                                                            return;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // This id fills proxir. The first value becomes the
                                                        // integrity flag and the second becomes a bare value
                                                        // with no unit. It needs at least two values.
                                                        if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HEIGHT) && (bloc.Length == 0x05))
                                                        {
                                                            AdvertisingValue valueProx = new AdvertisingValue();
                                                            valueProx.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HEIGHT, manufacturer);
                                                            if (valueProx.LtValues.Count >= 0x02)
                                                            {
                                                                if (data.sensor == null)
                                                                    data.sensor = new JalnotorSensorObject();

                                                                data.sensor.proxir = new JalnotorIntegrityObject();
                                                                data.sensor.proxir.integrity = Convert.ToBoolean(valueProx.LtValues[0x00].Item3);
                                                                // The cast to uint drops any fraction, and the data
                                                                // object is created without a unit.
                                                                data.sensor.proxir.value = new JalnotorDataObject() { value = (uint)valueProx.LtValues[0x01].Item3 };
                                                                return;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Length 6 gives three data bytes, which must decode
                                                            // to at least four values before the dot object is
                                                            // filled.
                                                            if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION) && (bloc.Length == 0x06))
                                                            {
                                                                AdvertisingValue valueDot = new AdvertisingValue();
                                                                valueDot.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION, manufacturer);
                                                                if (valueDot.LtValues.Count >= 0x04)
                                                                {
                                                                    if (data.sensor == null)
                                                                        data.sensor = new JalnotorSensorObject();

                                                                    data.sensor.dot = new JalnotorDotObject();
                                                                    // Unlike the counter levels, which treat any nonzero
                                                                    // value as true, mov and brake are true only for
                                                                    // exactly 1. A decoded 2 gives false.
                                                                    data.sensor.dot.mov = new bool?(valueDot.LtValues[0x00].Item3 == 0x01);
                                                                    data.sensor.dot.brake = new bool?(valueDot.LtValues[0x01].Item3 == 0x01);
                                                                    data.sensor.dot.rssi = new uint?((uint)valueDot.LtValues[0x02].Item3);
                                                                    // The activator id is formatted as uppercase hex
                                                                    // padded to four digits. For example, 418 (0x1A2)
                                                                    // becomes "01A2".
                                                                    data.sensor.dot.idActivator = ((uint)valueDot.LtValues[0x03].Item3).ToString("X4");
                                                                    return;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Voltage is decoded with its own decoder but stored
                                                                // in the same analoginput field as analog and
                                                                // current readings.
                                                                if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_VOLTAGE) && (bloc.Length == 0x05))
                                                                {
                                                                    if (data.sensor == null)
                                                                        data.sensor = new JalnotorSensorObject();
                                                                    AdvertisingValue valueAnalog = new AdvertisingValue();
                                                                    valueAnalog.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_VOLTAGE, manufacturer);
                                                                    data.sensor.analoginput = new JalnotorDataObject();
                                                                    data.sensor.analoginput.value = valueAnalog.DValue;
                                                                    data.sensor.analoginput.unit = valueAnalog.StrDataUnit;
                                                                    return;
                                                                }
                                                                else
                                                                {
                                                                    // Current also overwrites analoginput, with the unit
                                                                    // taken from its decoder.
                                                                    if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT) && (bloc.Length == 0x05))
                                                                    {
                                                                        if (data.sensor == null)
                                                                            data.sensor = new JalnotorSensorObject();
                                                                        AdvertisingValue valueAnalog = new AdvertisingValue();
                                                                        valueAnalog.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT, manufacturer);
                                                                        data.sensor.analoginput = new JalnotorDataObject();
                                                                        data.sensor.analoginput.value = valueAnalog.DValue;
                                                                        data.sensor.analoginput.unit = valueAnalog.StrDataUnit;
                                                                        return;
                                                                    }
                                                                    else
                                                                    {
                                                                        // Length 7 gives four data bytes, which are decoded
                                                                        // as a time value and stored as the nullable
                                                                        // dtmTimer.
                                                                        if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TIME_S_32) && (bloc.Length == 0x07))
                                                                        {
                                                                            if (data.diagnostic == null)
                                                                                data.diagnostic = new JalnotorDiagnosticObject();
                                                                            AdvertisingValue value = new AdvertisingValue();
                                                                            value.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TIME_S_32, manufacturer);
                                                                            data.diagnostic.dtmTimer = new double?(value.DValue);
                                                                            return;
                                                                        }
                                                                        else
                                                                        {
                                                                            // Length 4 leaves a single data byte after the
                                                                            // two-byte id, and that byte is stored as the
                                                                            // percentage.
                                                                            if ((service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_BATTERY) || (service == JalnotorServiceConstant.UUID_JALNOTOR_SHORT_BATTERY_2))
                                                                            {
                                                                                // Both battery ids are checked first, and the length
                                                                                // only afterwards. A battery block of any other
                                                                                // length matches no branch and writes nothing.
                                                                                if (bloc.Length == 0x04)
                                                                                {
                                                                                    if (data.diagnostic == null)
                                                                                        data.diagnostic = new JalnotorDiagnosticObject();
                                                                                    data.diagnostic.batteryPercent = bloc.Value[0x02];
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decodes one manufacturer-specific block. The first two value bytes are the company id,
        /// and the byte at index 2 selects a sub-type. An iBeacon frame fills uuid, major, minor
        /// and tx power. Blocks with the Jalnotor company id are routed by their sub-type byte and
        /// exact Length to the same decoders the service-data path uses. The first match writes its
        /// fields and returns.
        /// </summary>
        private void getBleManufacturerData(ref JalnotorBaseData data, BlePayloadBloc bloc)
        {
            if (data != null)
            {
                // The value must be at least 4 bytes: 2 company bytes, 1 sub-type byte and at
                // least 1 data byte.
                if ((bloc?.Value != null) && bloc.Value.Length > 0x03)
                {
                    // The company id in wire byte order, lowercased. For example, the
                    // little-endian bytes 4C 00 become "4c00".
                    var service = (BitConverter.ToString(bloc.Value.Take(0x02).ToArray()).Replace("-", "")).ToLower();
                    // The hex of the bytes after the sub-type byte. This skips one more byte than
                    // the service-data path does, because index 2 here is a type tag and not data.
                    var manufacturer = (BitConverter.ToString(bloc.Value.Skip(0x03).ToArray()).Replace("-", ""));
                    // The iBeacon layout needs Length 0x1A (26), which gives a 25-byte value:
                    // company id, 0x02, 0x15 (the 21 bytes that follow), a 16-byte UUID at index
                    // 4, major at index 20, minor at index 22 and tx power at index 24.
                    if ((service == JalnotorServiceConstant.APPLE_MANUFACTURER_ID.ToLower()) && (bloc.Length == 0x1A) && (bloc.Value[0x02] == 0x02) && (bloc.Value[0x03] == 0x15))
                    {
                        Byte[] bytesUuid = new Byte[0x10];
                        Byte[] bytesMajor = new Byte[0x02];
                        Byte[] bytesMinor = new Byte[0x02];
                        // UUID, major and minor are each copied separately and written as
                        // lowercase hex with no dashes.
                        Array.Copy(bloc.Value, 0x04, bytesUuid, 0x00, 0x10);
                        Array.Copy(bloc.Value, 0x14, bytesMajor, 0x00, 0x02);
                        Array.Copy(bloc.Value, 0x16, bytesMinor, 0x00, 0x02);
                        if (data.identification == null)
                            data.identification = new JalnotorIdenficationObject();
                        data.identification.uuid = BitConverter.ToString(bytesUuid).Replace("-", "").ToLower();
                        data.identification.major = BitConverter.ToString(bytesMajor).Replace("-", "").ToLower();
                        data.identification.minor = BitConverter.ToString(bytesMinor).Replace("-", "").ToLower();
                        if (data.diagnostic == null)
                            data.diagnostic = new JalnotorDiagnosticObject();
                        // The signed tx-power byte is stored as the raw byte, with no sign
                        // conversion.
                        data.diagnostic.txPower1m = bloc.Value[0x18];
                        return;
                    }
                    else
                    {
                        // From here on, the sub-type byte is formatted as two lowercase hex
                        // digits, for example 0x0A becomes "0a", and compared with string
                        // constants. A constant matches only if it is written in that exact form.
                        if (service == JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.ToLower())
                        {
                            // Length 0x0A gives a 9-byte value. The 6 bytes after the sub-type
                            // byte become manufacturerId as lowercase hex.
                            if (((bloc.Length == 0x0A) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_NAME))
                            {
                                Byte[] bytesNamespaceID = new Byte[0x06];
                                Array.Copy(bloc.Value, 0x03, bytesNamespaceID, 0x00, 0x06);
                                if (data.identification == null)
                                    data.identification = new JalnotorIdenficationObject();
                                data.identification.manufacturerId = BitConverter.ToString(bytesNamespaceID).Replace("-", "").ToLower();
                                return;
                            }
                            else
                            {
                                // Length 6 leaves two data bytes after the tag. They are decoded
                                // with the same temperature decoder as the service-data path.
                                if (((bloc.Length == 0x06) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TEMPERATURE))
                                {
                                    if (data.sensor == null)
                                        data.sensor = new JalnotorSensorObject();
                                    AdvertisingValue valueTemperature = new AdvertisingValue();
                                    valueTemperature.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE, manufacturer);
                                    data.sensor.temperature = new JalnotorDataObject();
                                    data.sensor.temperature.value = valueTemperature.DValue;
                                    data.sensor.temperature.unit = valueTemperature.StrDataUnit;
                                    return;
                                }
                                else
                                {
                                    // A combined frame of Length 8 with a 7-byte value laid out
                                    // as: company id, humidity tag, 1 humidity byte, temperature
                                    // tag, 2 temperature bytes. Both tags must match before either
                                    // reading is written.
                                    if (((bloc.Length == 0x08) && (bloc.Value[0x02].ToString("x2") == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_HUMIDITY) && (bloc.Value[0x04].ToString("x2") == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TEMPERATURE)))
                                    {
                                        if (data.sensor == null)
                                            data.sensor = new JalnotorSensorObject();
                                        AdvertisingValue valueHumidity = new AdvertisingValue();
                                        // Only the single byte at index 3 is passed to the
                                        // humidity decoder. The temperature tag and its bytes are
                                        // left out.
                                        valueHumidity.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HUMIDITY, (BitConverter.ToString(bloc.Value.Skip(0x03).Take(0x01).ToArray()).Replace("-", "")));
                                        data.sensor.humidity = new JalnotorDataObject();
                                        data.sensor.humidity.value = valueHumidity.DValue;
                                        data.sensor.humidity.unit = valueHumidity.StrDataUnit;
                                        AdvertisingValue valueTemperature = new AdvertisingValue();
                                        // The temperature bytes start at index 5, just after the
                                        // second tag.
                                        valueTemperature.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE, (BitConverter.ToString(bloc.Value.Skip(0x05).ToArray()).Replace("-", "")));
                                        data.sensor.temperature = new JalnotorDataObject();
                                        data.sensor.temperature.value = valueTemperature.DValue;
                                        data.sensor.temperature.unit = valueTemperature.StrDataUnit;
                                        return;
                                    }
                                    else
                                    {
                                        // The magnetic level is decoded with the alert-level
                                        // decoder. Here it is applied directly, with no
                                        // alert-status block needed, unlike the service-data path.
                                        if (bloc.Length == 0x06 && (bloc.Value[0x02].ToString("x2") == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_MAGNETIC))
                                        {
                                            if (data.sensor == null)
                                                data.sensor = new JalnotorSensorObject();
                                            AdvertisingValue valueLevel = new AdvertisingValue();
                                            valueLevel.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, manufacturer);
                                            data.sensor.magnetic = new JalnotorCounterObject();
                                            // The two values are indexed without a count check. If
                                            // fewer come back, the indexing throws, and the
                                            // per-block catch in getFromBleBlocs discards the rest
                                            // of this block.
                                            data.sensor.magnetic.level = Convert.ToBoolean(valueLevel.LtValues[0x00].Item3);
                                            data.sensor.magnetic.counter = (uint)valueLevel.LtValues[0x01].Item3;
                                            return;
                                        }
                                        else
                                        {
                                            if ((bloc.Length == 0x06) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_MOVEMENT)
                                            {
                                                if (data.sensor == null)
                                                    data.sensor = new JalnotorSensorObject();
                                                AdvertisingValue valueLevel = new AdvertisingValue();
                                                valueLevel.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, manufacturer);
                                                data.sensor.movement = new JalnotorCounterObject();
                                                data.sensor.movement.level = Convert.ToBoolean(valueLevel.LtValues[0x00].Item3);
                                                data.sensor.movement.counter = (uint)valueLevel.LtValues[0x01].Item3;
                                                return;
                                            }
                                            else
                                            {
                                                // Length 0x0A gives six data bytes, which are
                                                // decoded as three axes with the 3D decoder. Nothing
                                                // is written unless at least three values are
                                                // returned.
                                                if ( (bloc.Length == 0x0A) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANGULAR)
                                                {
                                                    if (data.sensor == null)
                                                        data.sensor = new JalnotorSensorObject();
                                                    AdvertisingValue value3D = new AdvertisingValue();
                                                    value3D.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D, manufacturer);
                                                    if (value3D.LtValues.Count >= 0x03)
                                                    {
                                                        if (data.sensor == null)
                                                            data.sensor = new JalnotorSensorObject();

                                                        data.sensor.angular = new JalnotorDataObject[0x03];
                                                        data.sensor.angular[0x00] = new JalnotorDataObject();
                                                        data.sensor.angular[0x00].value = value3D.LtValues[0x00].Item3;
                                                        data.sensor.angular[0x00].unit = value3D.LtValues[0x00].Item2;
                                                        data.sensor.angular[0x01] = new JalnotorDataObject();
                                                        data.sensor.angular[0x01].value = value3D.LtValues[0x01].Item3;
                                                        data.sensor.angular[0x01].unit = value3D.LtValues[0x01].Item2;
                                                        data.sensor.angular[0x02] = new JalnotorDataObject();
                                                        data.sensor.angular[0x02].value = value3D.LtValues[0x02].Item3;
                                                        data.sensor.angular[0x02].unit = value3D.LtValues[0x02].Item2;
                                                        return;
                                                    }
                                                }
                                                else
                                                {
                                                    if ( (bloc.Length == 0x06) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DIGI_IN)
                                                    {
                                                        if (data.sensor == null)
                                                            data.sensor = new JalnotorSensorObject();
                                                        AdvertisingValue valueLevel = new AdvertisingValue();
                                                        valueLevel.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, manufacturer);
                                                        data.sensor.digitalinput = new JalnotorCounterObject();
                                                        data.sensor.digitalinput.level = Convert.ToBoolean(valueLevel.LtValues[0x00].Item3);
                                                        data.sensor.digitalinput.counter = (uint)valueLevel.LtValues[0x01].Item3;
                                                        return;
                                                    }
                                                    else
                                                    {
                                                        if ( (bloc.Length == 0x06) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANALOG_IN_MV)
                                                        {
                                                            if (data.sensor == null)
                                                                data.sensor = new JalnotorSensorObject();
                                                            AdvertisingValue valueAnalog = new AdvertisingValue();
                                                            valueAnalog.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ANALOG, manufacturer);
                                                            data.sensor.analoginput = new JalnotorDataObject();
                                                            data.sensor.analoginput.value = valueAnalog.DValue;
                                                            data.sensor.analoginput.unit = valueAnalog.StrDataUnit;
                                                            return;
                                                        }
                                                        else
                                                        {
                                                            // This branch records the 6 bytes after the tag as
                                                            // manufacturerId and creates an empty digital-output
                                                            // object, the same object the status-only alert case
                                                            // creates.
                                                            if ( (bloc.Length == 0x0A) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DIGI_OUT)
                                                            {
                                                                Byte[] bytes = new Byte[0x06];
                                                                Array.Copy(bloc.Value, 0x03, bytes, 0x00, 0x06);
                                                                if (data.identification == null)
                                                                    data.identification = new JalnotorIdenficationObject();
                                                                data.identification.manufacturerId = BitConverter.ToString(bytes).Replace("-", "").ToLower();
                                                                if (data.sensor == null)
                                                                    data.sensor = new JalnotorSensorObject();
                                                                data.sensor.digitaloutput = new JalnotorCounterObject();
                                                                return;
                                                            }
                                                            else
                                                            {
                                                                // The PIR tag reuses the decoder the service-data
                                                                // path applies to its rainfall id, and fills the pir
                                                                // counter without checking the value count.
                                                                if ( (bloc.Length == 0x06) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_PIR)
                                                                {
                                                                    if (data.sensor == null)
                                                                        data.sensor = new JalnotorSensorObject();
                                                                    AdvertisingValue valuePir = new AdvertisingValue();
                                                                    valuePir.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_RAINFALL, manufacturer);
                                                                    data.sensor.pir = new JalnotorCounterObject();
                                                                    data.sensor.pir.level = Convert.ToBoolean(valuePir.LtValues[0x00].Item3);
                                                                    data.sensor.pir.counter = (uint)valuePir.LtValues[0x01].Item3;
                                                                    return;
                                                                }
                                                                else
                                                                {
                                                                    if ( (bloc.Length == 0x06) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TOUCH)
                                                                    {
                                                                        if (data.sensor == null)
                                                                            data.sensor = new JalnotorSensorObject();
                                                                        AdvertisingValue valueTouch = new AdvertisingValue();
                                                                        valueTouch.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALTITUDE, manufacturer);
                                                                        data.sensor.touch = new JalnotorCounterObject();
                                                                        data.sensor.touch.level = Convert.ToBoolean(valueTouch.LtValues[0x00].Item3);
                                                                        data.sensor.touch.counter = (uint)valueTouch.LtValues[0x01].Item3;
                                                                        return;
                                                                    }
                                                                    else
                                                                    {
                                                                        if ( (bloc.Length == 0x06) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_PROXIR)
                                                                        {
                                                                            AdvertisingValue valueProx = new AdvertisingValue();
                                                                            valueProx.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HEIGHT, manufacturer);
                                                                            if (valueProx.LtValues.Count >= 0x02)
                                                                            {
                                                                                if (data.sensor == null)
                                                                                    data.sensor = new JalnotorSensorObject();

                                                                                data.sensor.proxir = new JalnotorIntegrityObject();
                                                                                data.sensor.proxir.integrity = Convert.ToBoolean(valueProx.LtValues[0x00].Item3);
                                                                                data.sensor.proxir.value = new JalnotorDataObject() { value = (uint)valueProx.LtValues[0x01].Item3 };
                                                                                return;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Length 7 gives three data bytes. The dot object is
                                                                            // filled only when the alert-notification decoder
                                                                            // returns at least four values, exactly as on the
                                                                            // service-data path.
                                                                            if ( (bloc.Length == 0x07) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DOT)
                                                                            {
                                                                                if (data.sensor == null)
                                                                                    data.sensor = new JalnotorSensorObject();
                                                                                AdvertisingValue valueDot = new AdvertisingValue();
                                                                                valueDot.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION, manufacturer);
                                                                                if (valueDot.LtValues.Count >= 0x04)
                                                                                {
                                                                                    if (data.sensor == null)
                                                                                        data.sensor = new JalnotorSensorObject();

                                                                                    data.sensor.dot = new JalnotorDotObject();
                                                                                    data.sensor.dot.mov = new bool?(valueDot.LtValues[0x00].Item3 == 0x01);
                                                                                    data.sensor.dot.brake = new bool?(valueDot.LtValues[0x01].Item3 == 0x01);
                                                                                    data.sensor.dot.rssi = new uint?((uint)valueDot.LtValues[0x02].Item3);
                                                                                    data.sensor.dot.idActivator = ((uint)valueDot.LtValues[0x03].Item3).ToString("X4");
                                                                                    return;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if ( (bloc.Length == 0x06) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANALOG_IN_MA)
                                                                                {
                                                                                    if (data.sensor == null)
                                                                                        data.sensor = new JalnotorSensorObject();
                                                                                    AdvertisingValue valueAnalog = new AdvertisingValue();
                                                                                    valueAnalog.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT, manufacturer);
                                                                                    data.sensor.analoginput = new JalnotorDataObject();
                                                                                    data.sensor.analoginput.value = valueAnalog.DValue;
                                                                                    data.sensor.analoginput.unit = valueAnalog.StrDataUnit;
                                                                                    return;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Only two data bytes are present here, but they are
                                                                                    // passed to the same time decoder used for the
                                                                                    // four-byte service-data timer. What that decoder
                                                                                    // returns for a shorter string depends on
                                                                                    // AdvertisingValue.
                                                                                    if ( (bloc.Length == 0x06) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DTM_TIMER)
                                                                                    {
                                                                                        AdvertisingValue valueDtm = new AdvertisingValue();
                                                                                        valueDtm.setRawData(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TIME_S_32, manufacturer);
                                                                                        if (data.diagnostic == null)
                                                                                            data.diagnostic = new JalnotorDiagnosticObject();
                                                                                        data.diagnostic.dtmTimer = new double?(valueDtm.DValue);
                                                                                        return;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // Length 5 gives a 4-byte value. The byte right
                                                                                        // after the tag is stored directly as the battery
                                                                                        // percentage.
                                                                                        if ((bloc.Length == 0x05) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_BATT_ALERT)
                                                                                        {
                                                                                            if (data.diagnostic == null)
                                                                                                data.diagnostic = new JalnotorDiagnosticObject();
                                                                                            data.diagnostic.batteryPercent = bloc.Value[0x03];
                                                                                            return;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // No return follows this branch, but it is the last
                                                                                            // check in the chain, so the method ends anyway.
                                                                                            if ((bloc.Length == 0x06) && (bloc.Value[0x02].ToString("x2")) == JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_BATT)
                                                                                            {
                                                                                                if (data.diagnostic == null)
                                                                                                    data.diagnostic = new JalnotorDiagnosticObject();
                                                                                                // The whole value, including company id and tag, is
                                                                                                // passed to the voltage helper as uppercase hex, and
                                                                                                // STR_UNIT_ANALOG is applied as the unit.
                                                                                                JalnotorDataObject value = new JalnotorDataObject() { value = BlePayloadFormatter.GetBattVoltage((BitConverter.ToString(bloc.Value).Replace("-", ""))), unit = AdvertisingValue.STR_UNIT_ANALOG };
                                                                                                data.diagnostic.batteryVoltage = value;
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decodes a cold-chain tag that advertises an iBeacon frame whose UUID carries status
        /// data. It builds a MAC-based id from the first three UUID bytes and reads flags and the
        /// sensor type from UUID byte 3. The top two bits of UUID byte 4 decide whether bytes 6 to
        /// 15 hold a sensor reading or diagnostic counters. Both frame kinds then store the raw
        /// uuid, major, minor and tx power.
        /// </summary>
        private void getColdChainData(ref JalnotorBaseData data, BlePayloadBloc bloc)
        {
            if (data != null)
            {
                if ( (bloc?.Value != null) && bloc.Value.Length > 0x03)
                {
                    var service = (BitConverter.ToString(bloc.Value.Take(0x02).ToArray()).Replace("-", "")).ToLower();
                    // This check is the same iBeacon layout test as in getBleManufacturerData.
                    // Blocks of any other shape are ignored.
                    if ((service == JalnotorServiceConstant.APPLE_MANUFACTURER_ID.ToLower()) && (bloc.Length == 0x1A) && (bloc.Value[0x02] == 0x02) && (bloc.Value[0x03] == 0x15))
                    {
                        Byte[] bytesMacAddress = new Byte[0x03];
                        Byte[] bytesUuid = new Byte[0x10];
                        Byte[] bytesMajor = new Byte[0x02];
                        Byte[] bytesMinor = new Byte[0x02];
                        Array.Copy(bloc.Value, 0x04, bytesUuid, 0x00, 0x10);
                        Array.Copy(bloc.Value, 0x14, bytesMajor, 0x00, 0x02);
                        Array.Copy(bloc.Value, 0x16, bytesMinor, 0x00, 0x02);
                        // The first three UUID bytes are reversed and become the MAC suffix. For
                        // example, UUID bytes 11 22 33 give "332211" after the constant prefix.
                        Array.Copy(bytesUuid, 0x00, bytesMacAddress, 0x00, 0x03);
                        Array.Reverse(bytesMacAddress);
                        if (data.identification == null)
                            data.identification = new JalnotorIdenficationObject();
                        data.identification.macaddress = TagBleConstants.CONST_PUBLIC_JALNOTOR_MAC_ADDRESS_ID + BitConverter.ToString(bytesMacAddress).Replace("-", "").ToLower();
                        if (data.diagnostic == null) data.diagnostic = new JalnotorDiagnosticObject();
                        // Bits of UUID byte 3: 0x40 sets securedConnection, 0x20 sets downloadable
                        // and 0x10 sets started.
                        data.diagnostic.securedConnection = new bool?((bytesUuid[0x03] & 0x40) == 0x40);
                        if (data.datalogger == null) data.datalogger = new JalnotorDataloggerObject();
                        data.datalogger.downloadable = new bool?((bytesUuid[0x03] & 0x20) == 0x20);
                        data.datalogger.started = new bool?((bytesUuid[0x03] & 0x10) == 0x10);
                        SensorFormats type = SensorFormats.Unknown;
                        // Masking UUID byte 3 with 14 (0x0E) keeps bits 1 to 3. A result of 4
                        // means MAG, 2 means TProbe and 0 means TEN, and every other result leaves
                        // the type Unknown. For example, 0x34 & 0x0E = 0x04, so the type is MAG.
                        if ((bytesUuid[0x03] & MAX_INDEX_UUID_INDEX) == 0x04) type = SensorFormats.MAG;
                        else if ((bytesUuid[0x03] & MAX_INDEX_UUID_INDEX) == 0x02) type = SensorFormats.TProbe;
                        else if ((bytesUuid[0x03] & MAX_INDEX_UUID_INDEX) == 0x00) type = SensorFormats.TEN;

                        // When the top two bits of UUID byte 4 are 00, this is a sensor frame, and
                        // 01 (0x40) is a diagnostic frame. With 10 or 11, neither part is decoded,
                        // and only the raw fields after this block are written.
                        if ((bytesUuid[0x04] & 0xC0) == 0x00)
                        {
                            if (type.Equals(SensorFormats.TEN) || type.Equals(SensorFormats.TProbe))
                            {
                                // An 11-bit reading made of all 8 bits of UUID byte 7 followed by
                                // the top 3 bits of byte 8. For example, byte 7 = 0x78 and byte 8
                                // = 0x00 give 120 << 3 = 960.
                                var temperatureInt = (bytesUuid[0x07] << 3) + (bytesUuid[0x08] >> 5);
                                // 0x7FF, all eleven bits set, marks a missing reading, so no
                                // sensor object is created for it.
                                if (temperatureInt != 0x7FF)
                                {
                                    data.sensor = new JalnotorSensorObject();
                                    // Each step is 1/16 degree with an offset of -40. For example,
                                    // 960 * 0.0625 - 40 = 20.0. The usable range runs from -40 at
                                    // 0 to 87.875 at 2046.
                                    data.sensor.temperature = new JalnotorDataObject() { value = ((temperatureInt * 0.0625) - 40), unit = AdvertisingValue.STR_UNIT_TEMPERATURE };
                                }
                            }
                            else if (type.Equals(SensorFormats.MAG))
                            {
                                data.sensor = new JalnotorSensorObject();
                                // For a MAG tag, bit 0x04 of UUID byte 6 gives the level. No
                                // counter is carried in this frame, so it is set to 0.
                                data.sensor.magnetic = new JalnotorCounterObject() { level = ((bytesUuid[0x06] & 0x04) == 0x04), counter = 0x00 };
                            }
                            // ComputeFormat is called only in the sensor-frame branch. Types other
                            // than TEN, TProbe and MAG leave sensor null, and the call is skipped.
                            if (data.sensor != null) data.sensor.ComputeFormat();
                        }
                        else if ((bytesUuid[0x04] & 0xC0) == 0x40)
                        {
                            // In a diagnostic frame, UUID byte 7 is the reboot count. Byte 12 is
                            // the battery resistance, and bytes 13 to 15 are the firmware version.
                            data.diagnostic.rebootCount = new uint?((uint)bytesUuid[0x07]);
                            Byte[] bytesFrameCounter = new Byte[0x04];
                            Array.Copy(bytesUuid, 0x08, bytesFrameCounter, 0x00, 0x04);
                            // The four frame-counter bytes are reversed so that BitConverter reads
                            // them as big-endian on a little-endian host. For example, 00 00 01 02
                            // gives 258.
                            Array.Reverse(bytesFrameCounter);
                            data.diagnostic.frameCount = new uint?(BitConverter.ToUInt32(bytesFrameCounter, 0x00));
                            data.diagnostic.batteryResistance = new uint?((uint)bytesUuid[0x0C]);
                            // identification is not null here because it was created above for the
                            // MAC address. The version is printed in decimal, so bytes 01 02 0A
                            // give "1.2.10".
                            data.identification.firmwareVersion = string.Format("{0}.{1}.{2}", (int)bytesUuid[0x0D], (int)bytesUuid[MAX_INDEX_UUID_INDEX], (int)bytesUuid[0x0F]);
                            data.diagnostic.batteryPercent = bytesMajor[0x00];
                            data.diagnostic.ucTemperature = bytesMajor[0x01];
                        }
                        // These raw fields are written for every accepted iBeacon block, whichever
                        // frame kind was decoded.
                        data.identification.uuid = BitConverter.ToString(bytesUuid).Replace("-", "").ToLower();
                        data.identification.major = BitConverter.ToString(bytesMajor).Replace("-", "").ToLower();
                        data.identification.minor = BitConverter.ToString(bytesMinor).Replace("-", "").ToLower();
                        data.diagnostic.txPower1m = bloc.Value[0x18];
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Bluetooth-only entry point; any other techno returns null. The hex payload is parsed
        /// into blocks and decoded. When the payload carried no identification, the object is built
        /// from the MAC address and local name arguments instead. The id, RSSI and gateway
        /// arguments are always copied onto the result, even when null. The default RSSI of -127 is
        /// stored when no value is given.
        /// </summary>
        public JalnotorBaseData get(JalnotorTagTechno techno, string payload, string macAddress = null, string localName = null, string gateway = null, int rssi = -127)
        {
            if (techno.Equals(JalnotorTagTechno.Bluetooth))
            {
                // The hex string is converted to bytes before splitting, so the block boundaries
                // depend only on the leading length bytes.
                List<BlePayloadBloc> lBlocs = getBluetoothDataBloc(ConvertHexadecimal.StringToByteArray(payload));
                JalnotorBaseData data = new JalnotorBaseData();
                getFromBleBlocs(ref data, lBlocs);
                data.payload = payload;
                data.techno = techno;
                // The fallback is used only when the payload produced no identification at all. If
                // the payload supplied even one identification field, the mac and name arguments
                // are not copied into it.
                if (data.identification == null)//if not in payload
                {
                    //add them
                    if (!string.IsNullOrEmpty(localName) || !string.IsNullOrEmpty(macAddress))
                    {
                        data.identification = new JalnotorIdenficationObject();
                        if (!string.IsNullOrEmpty(macAddress))
                            data.identification.macaddress = macAddress;
                        // The identification object was created just above, so its localname is
                        // still empty and the localName argument is used whenever it is given.
                        if (string.IsNullOrEmpty(data.identification.localname) && !string.IsNullOrEmpty(localName))
                            data.identification.localname = localName;
                    }
                }
                // The id is the caller's MAC address even when that is null, and not any address
                // found in the payload.
                data.id = macAddress;
                data.rssi = rssi;
                data.idGateway = gateway;
                return data;
            }
            return null;
        }
        /// <summary>
        /// Bluetooth-only. A non-empty custom frame is unwrapped into payload items, and
        /// CustomFrameParser interprets the payload against them. An empty frame string falls back
        /// to the default decoder with no MAC address, name, gateway or RSSI.
        /// </summary>
        public JalnotorBaseData get(JalnotorTagTechno techno, string payload, string costumFrame)
        {
            if (techno.Equals(JalnotorTagTechno.Bluetooth))
            {
                JalnotorBaseData data = new JalnotorBaseData();
                if (!string.IsNullOrEmpty(costumFrame))
                {
                    List<PayloadFrameCustomItem> lPayloadItems = OutputPayloadWrapper.wrap(FramecustomWrapper.unwrap(costumFrame));
                    // If the frame yields no items, the empty object created above is returned
                    // with neither payload nor techno set.
                    if (lPayloadItems.Count > 0)
                    {
                        data = CustomFrameParser.interpret(payload, lPayloadItems);
                        data.techno = techno;
                    }
                }
                else //default interpreatation
                {
                    // This overload passes only techno and payload, so the result gets a null id
                    // and gateway and an RSSI of -127.
                    data = get(techno, payload);
                }
                return data;
            }
            return null;
        }
        /// <summary>
        /// LoRa-only entry point. It passes the MQTT topic and raw message bytes to
        /// LoraMqttAdvertisingResult and returns its result, or returns null for any other techno.
        /// </summary>
        public JalnotorBaseData get(JalnotorTagTechno techno,  string topic, byte[] message)
        {
            if (techno.Equals(JalnotorTagTechno.LoRa))
            {
                return LoraMqttAdvertisingResult.getBaseData(topic, message);
            }
            return null;
        }
        /// <summary>
        /// Bluetooth-only. Only the ColdChain definition triggers decoding. Any other definition
        /// returns an object holding just the payload and techno.
        /// </summary>
        public JalnotorBaseData get(JalnotorTagTechno techno, string payload, FrameDefinition frameDefinition)
        {
            if (techno.Equals(JalnotorTagTechno.Bluetooth))
            {
                List<BlePayloadBloc> lBlocs = getBluetoothDataBloc(ConvertHexadecimal.StringToByteArray(payload));
                JalnotorBaseData data = new JalnotorBaseData();
                // The blocks are parsed before the definition is checked, so a non-cold-chain call
                // still converts and splits the payload without using it.
                if (frameDefinition.Equals(FrameDefinition.ColdChain))
                {
                   getFromColdChainBlocs(ref data, lBlocs);
                }
                data.payload = payload;
                data.techno = techno;
                // The id is set only when the cold-chain decoder produced a MAC address. Otherwise
                // it stays unset.
                if (!string.IsNullOrEmpty(data.identification?.macaddress))
                    data.id = data.identification.macaddress;
                return data;
            }
            return null;
        }
    }
}
