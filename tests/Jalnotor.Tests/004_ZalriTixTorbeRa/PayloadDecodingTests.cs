/*
 * Builds Bluetooth advertising payloads as hex text from the library's own AD type, service id and
 * custom-frame constants, plus a cold-chain frame and a LoRa uplink, and checks what
 * InteroperableDeviceFactory.get decodes from each into JalnotorBaseData. Payloads and
 * custom-frame definitions are both strings of two-digit hex bytes made by the Bloc and Hex
 * helpers, so every expected value can be traced byte by byte back to the input. One test instead
 * round-trips a custom-frame item list through FramecustomWrapper and FrameCustomConfiguration
 * JSON and checks that nothing is lost.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalriTix.TorbeRa;
using ZalriTix.TorbeRa.Bluetooth;
using ZalriTix.TorbeRa.Bluetooth.Data;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.CustomFrames;
using ZalriTix.TorbeRa.CustomFrames.Identifiants;
using ZalriTix.TorbeRa.CustomFrames.Syntax;
using ZalriTix.TorbeRa.CustomFrames.Wrapper;
using ZalriTix.TorbeRa.Interoperability;
using ZalriTix.TorbeRa.Interoperability.Model;
using C = ZalriTix.TorbeRa.Bluetooth.Data.JalnotorServiceConstant;
using M = ZalriTix.TorbeRa.CustomFrames.Identifiants.IDFcMainDefinition;
using A = ZalriTix.TorbeRa.CustomFrames.Identifiants.IDFcMainAdvSr;

namespace Jalnotor.Tests.ZalriTixTorbeRa
{
    /// <summary>
    /// Advertising payloads built from the library's own constants (AD types, service ids, custom-frame
    /// codes), decoded into JalnotorBaseData. 21.5 °C is sent as 2150 hundredths, little-endian "6608".
    /// </summary>
    public class PayloadDecodingTests
    {
        /// <summary>
        /// The flags AD structure: length 02, type 01, value 06; the cold-chain payload is the only
        /// one built without it.
        /// </summary>
        private const string Flags = "020106";
        /// <summary>
        /// 0x0866 = 2150, written low byte first as 66 08; it follows a service id as the value
        /// bytes.
        /// </summary>
        private const string T215 = "6608";
        private static readonly InteroperableDeviceFactory F = InteroperableDeviceFactory.getInstance();

        // One AD structure: length (type + data bytes), type, data.
        private static string Bloc(int type, string data) => (data.Length / 2 + 1).ToString("X2") + type.ToString("X2") + data;

        /// <summary>
        /// Each code becomes two upper-case hex digits, so Hex(1, 0x1A) gives "011A"; a code above
        /// 0xFF would yield more digits and shift every byte after it.
        /// </summary>
        private static string Hex(params int[] codes) => string.Concat(codes.Select(c => c.ToString("X2")));

        [Fact]
        public void DecodesBleAdvertisingPayloadAndItsJson()
        {
            // Bloc on "5031": 4 hex digits are 2 bytes, plus 1 for the type byte, so the structure
            // starts with length 03; those 2 bytes are the name read back as P1.
            string payload = Flags + Bloc(IDFcBlocTypes.ID_COMPLETE_LOCAL_NAME, "5031")
                + Bloc(IDFcBlocTypes.ID_SERVICE_DATA_16, C.UUID_JALNOTOR_SHORT_TEMPERATURE + T215)
                + Bloc(IDFcBlocTypes.ID_SERVICE_DATA_16, C.UUID_JALNOTOR_SHORT_BATTERY + "64");

            // The MAC, gateway and RSSI arguments come back unchanged as id, idGateway and rssi;
            // the battery byte 0x64 = 100 decodes to 100 percent.
            JalnotorBaseData d = F.get(JalnotorTagTechno.Bluetooth, payload, "AA:BB:CC:DD:EE:FF", "other", "gw1", -60);

            Assert.Equal(("AA:BB:CC:DD:EE:FF", -60, "gw1", payload), (d.id, d.rssi, d.idGateway, d.payload));
            Assert.Equal(("P1", SensorFormats.Id), (d.identification.localname, d.identification.format));
            Assert.Equal((21.5, AdvertisingValue.STR_UNIT_TEMPERATURE, SensorFormats.T), (d.sensor.temperature.value, d.sensor.temperature.unit, d.sensor.format));
            Assert.Equal(100.0, d.diagnostic.batteryPercent);

            // The gateway id is not part of the copy that fromJson makes.
            string json = d.toJson();
            // The technology is serialised as a number, 1 for Bluetooth.
            Assert.Contains("\"techno\":1", json);
            // Parsing the JSON and writing it again must give the same text minus idGateway, so
            // any other member that fromJson drops makes this fail.
            Assert.Equal(json.Replace(",\"idGateway\":\"gw1\"", ""), new JalnotorBaseData(json).toJson());
            var back = new JalnotorBaseData();
            Assert.True(back.fromJson(json));
            Assert.Equal((d.timestamp, 21.5), (back.timestamp, back.sensor.temperature.value));
        }

        // Complete advertising (always present, connectable, flags 06), then block 01: service data 16
        // with the temperature service id as fixed bytes and a 16-bit sensor field (LSB, MSB).
        private static string SensorFrameDefinition(int t, int scale, int lsb, int msb)
        {
            // The two service id bytes become fixed data bytes 00 and 01, so a payload carrying
            // another service id fails the match.
            byte[] uuid = ConvertHexadecimal.StringToByteArray(C.UUID_JALNOTOR_SHORT_TEMPERATURE);
            int b1 = M.ID_ADV_BLOC_01, data = A.ID_BLOC_DATA;
            // Each item starts with the section it sets (M.ID_COMPLETE_ADV for the whole
            // advertisement, b1 for block 01), then the attribute and its value; data items also
            // carry the byte index and, for bytes 02 and 03, the scale, sensor type and LSB or MSB
            // role.
            return Hex(M.ID_COMPLETE_ADV, A.ID_PRESENCE, IDFcPresence.ID_ALWAYS_PRESENT,
                M.ID_COMPLETE_ADV, A.ID_ADV_TYPE, IDFcAdvTypes.ID_CONNECT_SCANABLE_UNNDIRECT,
                M.ID_COMPLETE_ADV, A.ID_ADV_FLAGS, 0x06,
                b1, A.ID_PRESENCE, IDFcPresence.ID_ALWAYS_PRESENT,
                b1, A.ID_BLOC_TYPE, IDFcBlocTypes.ID_SERVICE_DATA_16,
                b1, data, IDFcBlocData.ID_DATA_00, IDFcDataX.ID_FIX_DATA_ALWAYS, uuid[0],
                b1, data, IDFcBlocData.ID_DATA_01, IDFcDataX.ID_FIX_DATA_ALWAYS, uuid[1],
                b1, data, IDFcBlocData.ID_DATA_02, scale, t, lsb,
                b1, data, IDFcBlocData.ID_DATA_03, scale, t, msb);
        }

        [Fact]
        public void DecodesPayloadWithCustomFrameDefinition()
        {
            // A temperature in hundredths, int16.
            string definition = SensorFrameDefinition(IDFcDataSensor.DataI.ID_T, IDFcDataX.ID_SENSOR_DATA_HUNDREDTH,
                IDFcDataSensor.DataSizePosI.ID_INT16_LSB, IDFcDataSensor.DataSizePosI.ID_INT16_MSB);
            // Data bytes 02 and 03 are 66 and 08, read as LSB and MSB: 0x0866 = 2150 hundredths,
            // 21.5 °C.
            string payload = Flags + Bloc(IDFcBlocTypes.ID_SERVICE_DATA_16, C.UUID_JALNOTOR_SHORT_TEMPERATURE + T215);

            // Passing a definition string decodes by that custom frame; techno and the raw payload
            // are still recorded.
            JalnotorBaseData d = F.get(JalnotorTagTechno.Bluetooth, payload, definition);
            Assert.Equal((JalnotorTagTechno.Bluetooth, payload), (d.techno, d.payload));
            Assert.Equal((21.5, AdvertisingValue.STR_UNIT_TEMPERATURE), (d.sensor.temperature.value, d.sensor.temperature.unit));

            // A fixed byte that does not match (humidity service id) rejects the frame: no reading.
            string other = Flags + Bloc(IDFcBlocTypes.ID_SERVICE_DATA_16, C.UUID_JALNOTOR_SHORT_HUMIDITY + T215);
            // get still returns an object here; only its sensor is null.
            Assert.Null(F.get(JalnotorTagTechno.Bluetooth, other, definition).sensor);
        }

        [Fact]
        public void DecodesTheStateBitOfA16BitCountAndStateField()
        {
            // Movement count + state as uint16: raw 11 (0B 00) is count 5 with the state set.
            string definition = SensorFrameDefinition(IDFcDataSensor.DataI.ID_MOV_BOTH, IDFcDataX.ID_SENSOR_DATA_UNIT,
                IDFcDataSensor.DataSizePosI.ID_UINT16_LSB, IDFcDataSensor.DataSizePosI.ID_UINT16_MSB);
            // 0B 00 read as LSB then MSB is 11 = 0b1011: bit 0 set gives level true, and 11 >> 1 =
            // 5 gives the counter.
            string payload = Flags + Bloc(IDFcBlocTypes.ID_SERVICE_DATA_16, C.UUID_JALNOTOR_SHORT_TEMPERATURE + "0B00");

            JalnotorBaseData d = F.get(JalnotorTagTechno.Bluetooth, payload, definition);
            Assert.Equal((5u, true), (d.sensor.movement.counter, d.sensor.movement.level));
        }

        [Fact]
        public void BuildsCustomFrameDefinitionThatUnwrapsToTheSameItems()
        {
            // Items mix advertising block, scan-response block, complete scan-response and
            // condition sections, each with the description text the round trip must keep.
            var items = new List<FrameCustomItem>();
            void Add(int value, string description) => items.Add(new FrameCustomItem { value = value, description = description });
            Add(M.ID_ADV_BLOC_01, M.STR_ID_ADV_BLOC_01); Add(A.ID_PRESENCE, A.STR_ID_PRESENCE); Add(IDFcPresence.ID_PRESENT_ID_C1_VALID, IDFcPresence.STR_ID_PRESENT_ID_C1_VALID);
            Add(M.ID_ADV_BLOC_01, M.STR_ID_ADV_BLOC_01); Add(A.ID_BLOC_TYPE, A.STR_ID_BLOC_TYPE); Add(IDFcBlocTypes.ID_SERVICE_DATA_16, IDFcBlocTypes.STR_ID_SERVICE_DATA_16);
            Add(M.ID_SR_BLOC_01, M.STR_ID_SR_BLOC_01); Add(A.ID_PRESENCE, A.STR_ID_PRESENCE); Add(IDFcPresence.ID_NON_PRESENT, IDFcPresence.STR_ID_NON_PRESENT);
            Add(M.ID_COMPLETE_SR, M.STR_ID_COMPLETE_SR); Add(A.ID_PRESENCE, A.STR_ID_PRESENCE); Add(IDFcPresence.ID_PRESENT_ID_C2_NON_VALID, IDFcPresence.STR_ID_PRESENT_ID_C2_NON_VALID);
            Add(M.ID_CONDITION_02, M.STR_ID_CONDITION_02); Add(IDFcConditionX.ID_NO_CONDITION, IDFcConditionX.STR_ID_NO_CONDITION);

            byte[] wrapped = FramecustomWrapper.wrap(items);
            List<FrameCustomItem> unwrapped = FramecustomWrapper.unwrap(wrapped);
            Assert.Equal(items.Select(i => (i.value, i.description)), unwrapped.Select(i => (i.value, i.description)));
            // The string form round-trips too: wrapping, unwrapping that string and wrapping again
            // gives the same text.
            Assert.Equal(FramecustomWrapper.wrapToString(items), FramecustomWrapper.wrapToString(FramecustomWrapper.unwrap(FramecustomWrapper.wrapToString(items))));

            // The configuration holds both the item list and its wrapped string; after a JSON
            // round trip the JSON text and the bytes rewrapped from infos must both match the
            // originals.
            var config = new FrameCustomConfiguration { version = "4.0.0", buffer = FramecustomWrapper.wrapToString(unwrapped), infos = unwrapped };
            var back = new FrameCustomConfiguration();
            Assert.True(back.fromJson(config.toJson()));
            Assert.Equal(config.toJson(), back.toJson());
            Assert.Equal(wrapped, FramecustomWrapper.wrap(back.infos));
        }

        [Fact]
        public void DecodesColdChainFrame()
        {
            // uuid byte 3: secured connection (0x40), sensor bits 0 = TEN; byte 4 top bits 00 = measurement;
            // temperature = (byte7 << 3 | byte8 >> 5) * 0.0625 - 40, so 984 (7B 00) gives 21.5 °C.
            string uuid = "AABBCC40" + "00" + "0000" + "7B00" + "00000000000000";
            // The frame is manufacturer id, 0215, the 16-byte uuid, major 0001, minor 0002 and C5
            // = 197, read back as txPower1m; in the uuid, bytes 7 and 8 are 7B 00, so 123 << 3 | 0
            // >> 5 = 984 and 984 × 0.0625 − 40 = 61.5 − 40 = 21.5.
            string payload = Bloc(IDFcBlocTypes.ID_MANUFACTURER_SPECIFIC_DATA_128, C.APPLE_MANUFACTURER_ID + "0215" + uuid + "0001" + "0002" + "C5");

            JalnotorBaseData d = F.get(JalnotorTagTechno.Bluetooth, payload, FrameDefinition.ColdChain);

            // The id is the library's public MAC prefix followed by the first three uuid bytes AA
            // BB CC in reverse order and lower case.
            string mac = TagBleConstants.CONST_PUBLIC_JALNOTOR_MAC_ADDRESS_ID + "ccbbaa";
            Assert.Equal((mac, mac), (d.id, d.identification.macaddress));
            Assert.Equal((uuid.ToLower(), "0001", "0002"), (d.identification.uuid, d.identification.major, d.identification.minor));
            // 0x40 in uuid byte 3 sets securedConnection, and top bits 00 of byte 4 leave
            // datalogger.started false.
            Assert.Equal((true, false, 197.0), (d.diagnostic.securedConnection.Value, d.datalogger.started.Value, d.diagnostic.txPower1m.Value));
            Assert.Equal(21.5, d.sensor.temperature.value);
        }

        [Fact]
        public void DecodesLoraMqttUplink()
        {
            // Header 1.05, 2 unread bytes, name (8 bytes), battery 3000 mV, frame count 258, 2 sensors:
            // T (type 0, 2 bytes, big-endian hundredths) and MAG (type 2: level bit 0, counter above it).
            byte[] message = { 0x01, 0x05, 0, 0, (byte)'L', (byte)'1', 0, 0, 0, 0, 0, 0, 0x0B, 0xB8, 0x00, 0x01, 0x02, 0x02, 0x02, 0x08, 0x66, 0x22, 0x00, 0x07 };

            // Bytes 0B B8 = 3000 mV, 01 02 = 258 frames, 08 66 = 2150 hundredths = 21.5, and the
            // MAG value 00 07 = 7: bit 0 set gives level true and 7 >> 1 = 3 the counter; the
            // topic's last segment becomes deveui.
            JalnotorBaseData d = F.get(JalnotorTagTechno.LoRa, "lora/device/0011223344556677", message);

            Assert.Equal((JalnotorTagTechno.LoRa, "0011223344556677", "L1"), (d.techno, d.identification.deveui, d.identification.localname));
            Assert.Equal((3000.0, 258u), (d.diagnostic.batteryVoltage.value, d.diagnostic.frameCount.Value));
            Assert.Equal((21.5, true, 3u), (d.sensor.temperature.value, d.sensor.magnetic.level, d.sensor.magnetic.counter));
            // A topic not of the lora/device/<deveui> shape gives null rather than an empty
            // reading.
            Assert.Null(F.get(JalnotorTagTechno.LoRa, "other/topic", message));
        }
    }
}
