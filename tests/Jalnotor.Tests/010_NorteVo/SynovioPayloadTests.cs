/*
 * Encodes hex payloads as protobuf gateway messages and passes them to the shared
 * SynovioPayloadFactory singleton, then checks the type and fields of the decoded result. The
 * destination endpoint picks the payload kind. For diagnostics, the source endpoint also picks the
 * record layout. Each hex string is chosen so that its bytes trace to the asserted numbers, which
 * shows how multi-byte fields are ordered and scaled.
 */
using System;
using Google.Protobuf;
using NorteVo.Model.Synovio;
using NorteVo.Model.Synovio.Payload;
using Synovio;
using Xunit;

namespace Jalnotor.Tests.NorteVoTests
{
    public class SynovioPayloadTests
    {
        // A gateway message (GenericMessage with a PacketReceivedEvent) as it comes over MQTT.
        internal static byte[] GatewayMessage(uint srcAddress, uint srcEp, uint dstEp, string payloadHex) =>
            new GenericMessage { Synovio = new SynovioMessage { PacketReceivedEvent = new PacketReceivedEvent {
                SourceAddress = srcAddress, SourceEndpoint = srcEp, DestinationEndpoint = dstEp,
                Payload = ByteString.CopyFrom(Convert.FromHexString(payloadHex)) } } }.ToByteArray();

        /// <summary>
        /// The source address is fixed at 42 and nothing asserts it; the source endpoint is passed
        /// as 0 except in the diagnostics test.
        /// </summary>
        private static object Decode(uint srcEp, uint dstEp, string payloadHex) =>
            SynovioPayloadFactory.GetInstance().Get(GatewayMessage(42, srcEp, dstEp, payloadHex));

        /// <summary>
        /// Fails the test unless the factory returned SynovioSensorData, then hands back its single
        /// sensor item.
        /// </summary>
        private static NorteVo.Model.Synovio.Payload.DataItems.SynovioSensorDataItem Sensor(uint dstEp, string payloadHex) =>
            Assert.IsType<SynovioSensorData>(Decode(0, dstEp, payloadHex)).SensorResult;

        [Fact]
        public void Location_GivesNodeAddressesAndRssi()
        {
            // Two 4-byte records: 030201 read little-endian is 0x010203, then RSSI B4; 0A0000 is
            // 10, then RSSI 50.
            var loc = Assert.IsType<SynovioLocation>(Decode(0, NorteVoConstant.DESTINATION_ENDPOINT_LOCATION, "030201B4" + "0A000050"));
            Assert.Equal(2, loc.LocationResults.Count);
            Assert.Equal(0x010203u, loc.LocationResults[0].node_address);
            Assert.Equal(0xB4, loc.LocationResults[0].rssi);
            Assert.Equal(10u, loc.LocationResults[1].node_address);
            Assert.Equal(0x50, loc.LocationResults[1].rssi);
        }

        [Fact]
        public void SensorData_Temperatures_WithBatteryRecord()
        {
            // 38FF read as little-endian signed 16 bits is -200, matching -2.0 at hundredths; the
            // trailing 0102E40C record carries E40C = 3300 and sets battery_info_available.
            var t = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_TEMPERATURE, "020238FF" + "0102E40C");
            Assert.Equal((NorteVoConstant.SENSOR_TEMPERATURE, -2.0, true, 3300u), (t.sensor_type, t.temperature, t.battery_info_available, t.battery_voltage));
            // 2D00 is 45 for humidity; 6608 is 0x0866 = 2150, matching 21.5. The probe's 6400 is
            // 100, matching 1.0.
            var th = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_TEMPERATURE_HUMIDITY, "03042D006608");
            Assert.Equal((NorteVoConstant.SENSOR_TEMPERATURE_HUMIDITY, 45u, 21.5), (th.sensor_type, th.humidity, th.temperature));
            var probe = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_TPROBE, "0B026400");
            Assert.Equal((NorteVoConstant.SENSOR_TEMPERATURE_PROBE, 1.0), (probe.sensor_type, probe.temperature));
        }

        [Fact]
        public void SensorData_DetectionsAndCounters()
        {
            var di = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_DIGITAL_INPUT, "04060100" + "05000000");
            Assert.Equal((1u, 5u), (di.digit_in_act, di.digit_in_act_counter));
            var dout = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_DIGITAL_OUTPUT, "05060100" + "06000000");
            Assert.Equal((1u, 6u), (dout.digit_out_act, dout.digit_out_act_counter));
            var at = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_ANTI_TEARING, "06060100" + "07000000");
            Assert.Equal((1u, 7u), (at.tag_removed_detect, at.tag_removed_counter));
            var mag = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_MAGNETIC_DETECTION, "07060100" + "08000000");
            Assert.Equal((1u, 8u), (mag.mag_detect, mag.mag_detect_counter));
            var mov = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_MOVEMENT, "08060100" + "09000000");
            Assert.Equal((1u, 9u), (mov.mov_detect, mov.mov_detect_counter));
            var pir = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_PIR, "0C060100" + "0A000000");
            Assert.Equal((1u, 10u), (pir.pir_detect, pir.pir_detect_counter));
            var touch = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_TOUCH, "0D060100" + "0B010000");
            // 0B01 little-endian is 0x010B = 267; this is the only counter whose second byte is
            // set, so it shows the low byte comes first.
            Assert.Equal((1u, 267u), (touch.touch_detect, touch.touch_detect_counter));
        }

        [Fact]
        public void SensorData_AngularAndAnalog()
        {
            // Angular fields come with their two bytes swapped (see SynovioSensorData).
            var ang = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_ANGULAR, "0906FFF60014012C");
            // Read big-endian, FFF6 is -10, 0014 is 20 and 012C is 300. Little-endian reads would
            // give other values.
            Assert.Equal((-10, 20, 300), (ang.ang_x, ang.ang_y, ang.ang_z));
            // E40C is 3300; the expected 3.3 matches millivolts divided by 1000. The battery test
            // below expects the same.
            var ai = Sensor(NorteVoConstant.DESTINATION_ENDPOINT_ANALOG_INPUT, "0A02E40C");
            Assert.Equal(3.3, ai.analog_input);
        }

        [Fact]
        public void BatteryVoltage_InVolts()
        {
            var bat = Assert.IsType<SynovioBatteryVoltage>(Decode(0, NorteVoConstant.DESTINATION_ENDPOINT_BATTERY, "0102E40C"));
            Assert.Equal(3.3, bat.BatVoltResult.battery_voltage);
        }

        [Fact]
        public void Diagnostics_EachLayoutBySourceEndpoint()
        {
            var ep = NorteVoConstant.DESTINATION_ENDPOINT_DIAGNOSTIC;
            // D007 is 2000 access cycles and 0B is channel 11. The bytes 0201 and 0304 read
            // little-endian as 0x0102 and 0x0403, and the last byte 10 is the ALOHA slot usage.
            var traffic = Assert.IsType<SynovioDiagnostics>(Decode(NorteVoConstant.SOURCE_ENDPOINT_DIAGNOSTIC_TRAFFIC, ep, "D0070B5A0201030401020304050607080910")).TrafficDiagResults;
            Assert.Equal((2000u, 11u, 0x0102u, 0x0403u, 0x10u), (traffic.Access_cycles, traffic.Cluster_channel, traffic.Rx_amount, traffic.Tx_amount, traffic.Max_aloha_slot_usage));

            // Two 7-byte neighbour records, each a 3-byte little-endian address, three further
            // bytes and a final RSSI byte.
            var neighbours = Assert.IsType<SynovioDiagnostics>(Decode(NorteVoConstant.SOURCE_ENDPOINT_DIAGNOSTIC_NEIGHBOUR, ep, "03020105060750" + "0B000001020360")).NeighbourDiagResults;
            Assert.Equal((2, 0x010203u, 0x50u, 11u, 0x60u), (neighbours.Count, neighbours[0].Address, neighbours[0].RSSI, neighbours[1].Address, neighbours[1].RSSI));

            // The zero runs pad the fields that are not asserted. Sink address 010000 is 1, and
            // duty cycle 0A00 is 10.
            var node = Assert.IsType<SynovioDiagnostics>(Decode(NorteVoConstant.SOURCE_ENDPOINT_DIAGNOSTIC_NODE, ep,
                "D00701" + "21" + new string('0', 48) + "010000" + new string('0', 50) + "0A00" + "02")).NodeDiagResults;
            Assert.Equal((2000u, 1u, 33u, 1u, 10u, 2u), (node.Access_cycles, node.Role, node.Voltage, node.Sink_Address, node.Duty_cycle, node.Antenna));

            var boot = Assert.IsType<SynovioDiagnostics>(Decode(NorteVoConstant.SOURCE_ENDPOINT_DIAGNOSTIC_BOOT, ep,
                "0502" + "01020304" + "0900" + new string('0', 14) + "3412" + new string('0', 24))).BootDiagResults;
            Assert.Equal((5u, 2u, 4u, 9u, 0x1234u), (boot.boot_count, boot.node_role, boot.sw_major_version, boot.scratchpad_equence, boot.file_hash));
        }

        [Fact]
        public void UnparsablePayload_GivesNullAndExceptionMessage()
        {
            var factory = SynovioPayloadFactory.GetInstance();
            // In protobuf, 0A starts field 1 as length-delimited with length 5, but only one byte
            // follows. Parsing fails, so the factory returns null and keeps the error text on the
            // shared instance.
            Assert.Null(factory.Get(new byte[] { 0x0A, 0x05, 0x01 }));
            Assert.NotEqual(String.Empty, factory.StrLastExceptionMessage);
        }
    }
}
