/*
 * The tests call library entry points directly, mostly static helpers and getInstance singletons.
 * They give them hex or text input and assert exact strings, or tuples of several values in one
 * check. Expected advertising payloads are built by joining Bluetooth advertising structures
 * (length, type, value) with the library's own UUID and manufacturer constants, so the tests
 * follow those constants. Two tests change CurrentCulture and restore it in finally, because the
 * culture belongs to the running thread and would otherwise reach later tests.
 * BleMqttMessageFactory is a shared instance, and its gateway name is set before it builds any
 * command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;
using ZalriTix;
using ZalriTix.TorbeRa;
using ZalriTix.TorbeRa.Bluetooth;
using ZalriTix.TorbeRa.Bluetooth.Commands.Gateway;
using ZalriTix.TorbeRa.Bluetooth.Configuration.DataLogger;
using ZalriTix.TorbeRa.Bluetooth.Data;
using ZalriTix.TorbeRa.Bluetooth.Otap;
using ZalriTix.TorbeRa.Common.Mqtt;
using ZalriTix.TorbeRa.CustomFrames.Identifiants;
using ZalriTix.TorbeRa.Interoperability;
using ZalriTix.TorbeRa.Lora;
using ZalriTix.TorbeRa.Nfc;
using ZalriTix.TorbeRa.Synovio;
using ZalriTix.TorbeRa.Synovio.Commands;
using C = ZalriTix.TorbeRa.Bluetooth.Data.JalnotorServiceConstant;

namespace Jalnotor.Tests.ZalriTixTorbeRa
{
    /// <summary>
    /// The remaining library jobs of 004: BlueZ data to payload, display values, NFC dumps, gateway and
    /// Synovio commands, OTAP command line, calibration/polynomial values and label translation.
    /// </summary>
    public class LibraryJobsTests
    {
        [Fact]
        public void BuildsPayloadFromBluezServiceDataAndExtractsItsParts()
        {
            var services = new List<string>
            {
                BlePayloadFormatter.formatBluezDataPair(C.UUID_TEMPERATURE, new byte[] { 0x66, 0x08 }),
                BlePayloadFormatter.formatBluezDataPair(C.UUID_HUMIDITY, new byte[] { 0x32 }),
                BlePayloadFormatter.formatBluezDataPair(C.UUID_TIME_S_32, new byte[] { 0x01, 0x00, 0x00, 0x00 }),
            };
            string payload = BlePayloadFormatter.getPayloadFromServiceId(services, "P1");
            // The payload opens with the flags structure 02 01 06, then one service data structure
            // (type 16) per pair. Each length byte counts the type byte, the two-byte short UUID
            // and the value: 05 for two data bytes, 04 for one, 07 for four. The name comes last
            // as 03 09 and its two bytes.
            Assert.Equal("020106" + "0516" + C.UUID_JALNOTOR_SHORT_TEMPERATURE + "6608" + "0416" + C.UUID_JALNOTOR_SHORT_HUMIDITY + "32"
                + "0716" + C.UUID_JALNOTOR_SHORT_TIME_S_32 + "01000000" + "03095031", payload);

            JalnotorBaseData d = InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Bluetooth, payload);
            // The payload goes back through the Bluetooth decoder, so formatter and decoder must
            // agree. Little-endian 66 08 is 0x0866 = 2150, read as 21.5, and 32 is 0x32 = 50, read
            // as 50.0.
            Assert.Equal((21.5, 50.0, "P1"), (d.sensor.temperature.value, d.sensor.humidity.value, d.identification.localname));
            Assert.Equal("P1", BlePayloadFormatter.extractDeviceName(payload));
            // A name part on its own: type byte, then its length byte, then the name.
            Assert.Equal("P1", BlePayloadFormatter.extractDeviceName("09" + "03" + "5031"));
            Assert.Contains(Tuple.Create(C.UUID_JALNOTOR_SHORT_TEMPERATURE, "6608"), BlePayloadFormatter.extractServiceId(payload));

            // Manufacturer data (type FF) carries the company id and then the library's own short
            // ids, which extractManufacturerId maps back to the service data UUIDs.
            string mfr = "020106" + "06FF" + C.JALNOTOR_MANUFACTURER_ID + C.UUID_JALNOTOR_MAN_SHORT_TEMPERATURE + "6608";
            Assert.Equal(new[] { Tuple.Create(C.UUID_JALNOTOR_SHORT_TEMPERATURE, "6608") }, BlePayloadFormatter.extractManufacturerId(mfr));
            // Humidity with no temperature after it, and a name cut to the 15 characters its length byte allows.
            Assert.Equal(new[] { Tuple.Create(C.UUID_JALNOTOR_SHORT_HUMIDITY, "32") },
                BlePayloadFormatter.extractManufacturerId("020106" + "05FF" + C.JALNOTOR_MANUFACTURER_ID + C.UUID_JALNOTOR_MAN_SHORT_HUMIDITY + "32"));
            // The length byte 10 is 16: the type byte plus 15 name bytes. With no services, only
            // the flags and the cut name remain.
            Assert.Equal("020106" + "1009" + "546167206E616D6520746F6F206C6F", BlePayloadFormatter.getPayloadFromServiceId(new List<string>(), "Tag name too long"));
            // E8 0C is little-endian 0x0CE8 = 3304, read as 3.304 volts.
            Assert.Equal(3.304, BlePayloadFormatter.extractBattVoltage("020106" + "06FF" + C.JALNOTOR_MANUFACTURER_ID + C.UUID_JALNOTOR_MAN_SHORT_BATT + "E80C"));
            string uuid = "00112233445566778899AABBCCDDEEFF";
            // After the company id come type 02 and length 15 (21 bytes), then the 16-byte UUID,
            // 0001, 0002 and a power byte C5. The UUID comes back in lowercase.
            Assert.Equal(Tuple.Create(uuid.ToLower(), "0001", "0002"), BlePayloadFormatter.extractIbeacon("020106" + "1AFF" + C.APPLE_MANUFACTURER_ID + "0215" + uuid + "00010002C5"));
            // After the service id come frame type 00 and power C5, then the same 16 bytes split
            // as a 10-byte first part and a 6-byte second part, then two zero bytes.
            Assert.Equal(Tuple.Create("00112233445566778899", "AABBCCDDEEFF"), BlePayloadFormatter.extractEddystone("020106" + "1716" + C.GOOGLE_MANUFACTURER_ID + "00C5" + uuid + "0000"));
        }

        [Fact]
        public void GivesValuesForDisplay()
        {
            // Each string is a 16-bit characteristic UUID and then its value, both little-endian.
            // 6E 2A is 0x2A6E with 66 08 giving 21.5, and 06 2A is 0x2A06 with 05 01 giving 0x0105
            // = 261, so 261 & 1 = 1 and 261 >> 1 = 130.
            List<AdvertisingValue> values = AdvertisingTools.getAvailableData(new List<string> { "6E-2A-66-08", "06-2A-05-01" });
            Assert.Equal((AdvertisingTools.getKeyTemperature(), 21.5, AdvertisingValue.STR_UNIT_TEMPERATURE), (values[0].StrDataName, values[0].DValue, values[0].StrDataUnit));
            // The alert level carries two values: level (bit 0) and counter (0x0105 >> 1).
            Assert.Equal(new[] { 1.0, 130.0 }, values.Skip(1).Select(v => v.DValue));

            var data = new JalnotorBaseData
            {
                sensor = new ZalriTix.TorbeRa.Interoperability.Model.JalnotorSensorObject { temperature = new() { value = 21.5, unit = "°C" } },
                diagnostic = new() { batteryPercent = 100 },
            };
            // The already decoded object gives entries keyed by the same names as the raw form, so
            // the checks look them up by key rather than by position.
            List<AdvertisingValue> shown = AdvertisingTools.getAvailableData(data);
            Assert.Equal(21.5, shown.Single(v => v.StrDataName == AdvertisingTools.getKeyTemperature()).DValue);
            Assert.Equal(100.0, shown.Single(v => v.StrDataName == AdvertisingTools.KEY_BATT_PERCENT).DValue);

            // A culture whose group separator is '.' still reads the decimal point.
            CultureInfo previous = CultureInfo.CurrentCulture;
            try
            {
                // In German formatting the comma is the decimal separator and the dot groups
                // digits, so parsing "1.5" with the current culture would not give 1.5. These
                // lines check that the library reads values with a fixed decimal point.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(21.5, AdvertisingTools.getAvailableData(new List<string> { "6E-2A-66-08" })[0].DValue);
                Assert.Equal(1.5, CalibrationValuesTools.getCalibrationValues("[1,2]", "[1.5,2]")[0].measuredValue);
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }

        [Fact]
        public void ParsesNfcMemoryDumpAndChecksPasswordRules()
        {
            // UID (7), internal (3), lock bytes (2), CC (4), then an NDEF TLV (03, FF + 2-byte length) holding
            // one short MIME record "text/plain" / "Hi", and the terminator FE.
            string ndef = "03" + "FF000F" + "D2" + "0A" + "02" + Convert.ToHexString("text/plain"u8) + Convert.ToHexString("Hi"u8) + "FE";
            // The first 16 bytes are UID, internal bytes, lock bytes and capability container; the
            // NDEF TLV begins right after them.
            string dump = "04112233445566" + "778899" + "0000" + "E1100600" + ndef;
            var parser = new NfcBlockParser();

            parser.setMode(EnuNfcParsingMode.Ndef);
            Assert.True(parser.parse(dump));
            // Results are name and value pairs that can repeat a name; grouping and keeping the
            // last value leaves one value per name.
            Dictionary<string, string> r = parser.getResults().GroupBy(x => x.StrResultName).ToDictionary(g => g.Key, g => g.Last().StrResultValue);
            // D2 sets message begin, message end and short record, with TNF 2. Header, type length
            // 0A, payload length 02, 10 type bytes and 2 payload bytes make 15 bytes, matching the
            // TLV length 000F.
            Assert.Equal(("04112233445566", "E1100600", "15"), (r["Serial Number (UID)"], r["Capability Container (CC)"], r["Ndef Block Length"]));
            Assert.Equal(("2", "text/plain", "Hi"), (r["Type Name Format Field (TNF)"], r["Record Type"], r["Payload"]));

            parser.setMode(EnuNfcParsingMode.NfcRaw);
            Assert.True(parser.parse(dump));
            // In raw mode the last result is the memory after the 16-byte header, here the whole
            // TLV through its FE terminator.
            Assert.Equal(ndef, parser.getResults().Last().StrResultValue);
            // A longer dump after it keeps all of its user memory, and one shorter than a segment is refused.
            Assert.True(parser.parse(dump + ndef + ndef + ndef));
            Assert.Equal(ndef + ndef + ndef + ndef, parser.getResults().Last().StrResultValue);
            Assert.False(parser.parse("0411"));

            // The same record behind the one-octet length form.
            parser.setMode(EnuNfcParsingMode.Ndef);
            // 03 0F gives the length 15 in one byte instead of FF and two bytes, and the same
            // record must still be found.
            Assert.True(parser.parse(dump.Replace("03FF000F", "030F")));
            r = parser.getResults().GroupBy(x => x.StrResultName).ToDictionary(g => g.Key, g => g.Last().StrResultValue);
            Assert.Equal(("15", "text/plain", "Hi"), (r["Ndef Block Length"], r["Record Type"], r["Payload"]));

            // A password passes only as eight hex digits in either case, so seven digits or a G
            // fail. A pack passes as four hex digits by the same rule.
            Assert.Equal(new[] { true, false, false }, new[] { "1a2B3c4D", "1a2B3c4", "1a2B3c4G" }.Select(NfcSecureElementRules.matchRulesPassword));
            Assert.Equal(new[] { true, false, false }, new[] { "0A1f", "0A1f2", "0A1g" }.Select(NfcSecureElementRules.matchRulesPack));
        }

        [Fact]
        public void BuildsGatewayAndTagCommands()
        {
            BleMqttMessageFactory gw = BleMqttMessageFactory.getInstance();
            gw.StrGatewayName = "gw1";
            // Each call builds its topic from the gateway name set just above, so the two calls
            // give the same topic and message.
            Assert.Equal(("scan/gw1", "{\"command\":\"start\"}"), (gw.getStartScan().topic, gw.getStartScan().message));
            Assert.Equal("{\"command\":\"time_scan\",\"timeout\":10,\"period\":2,\"result\":\"devices\"}", gw.getStartPeriodicScan(10, 2, EnuBleScanResult.devices).message);
            Assert.Equal("{\"command\":\"stop\"}", gw.getStopScan().message);
            MqttSubmitObject uart = gw.getUartCommand("AA:BB", "LED_ON");
            Assert.Equal("gatt/gw1/AA:BB", uart.topic);
            // The command is written to the tag's UART write characteristic (6e400002).
            Assert.EndsWith("{\"characteristic\":\"6e400002-b5a3-f393-e0a9-e50e24dcca9e\",\"type\":3,\"value\":\"LED_ON\"}]}", uart.message);
            Assert.Equal(("filter/gw1", "[{\"type\":\"starts_with\",\"match_string\":\"P1\"}]"), (gw.getFilterStartWith("P1").topic, gw.getFilterStartWith("P1").message));
            Assert.Equal("[{\"type\":\"rssi\",\"min_rssi\":-70}]", gw.getFilterRssi(-70).message);

            List<SynovioTagCommand> commands = SynovioCommandFactory.getInstance().getSynovioCommand();
            // The test fixes the order of the list as well as the command texts.
            Assert.Equal(new[] { "LED_ON", "LED_OFF", "BUZZ_ON", "BUZZ_OFF", "LEDBUZZ_ON", "LEDBUZZ_OFF", "DIGI_ON", "DIGI_OFF" }, commands.Select(c => c.getFormattedCommand()));
            string json = SynovioCommandFactory.getInstance().getCommand(EnuSynovioCommand.digi_output_on).toJson();
            // Both endpoints are 130 for DIGI_ON. fromJson must give an object that writes the
            // same JSON back.
            Assert.Equal("{\"ISourceEndpoint\":130,\"IDestinationEndpoint\":130,\"StrCommandValue\":\"DIGI_ON\"}", json);
            SynovioTagCommand read = new SynovioTagCommand();
            Assert.True(read.fromJson(json));
            Assert.Equal(json, read.toJson());

            Assert.Equal("nrfutil dfu ble -ic NRF52 -pkg \"/tmp/fw.zip\" -p COM3 -n \"JALNOTOR OTAP Target\" -f", NrfUtilCommandFormatter.getCommand("/tmp/fw.zip", "COM3"));
            // The double quote and the ampersand are dropped while the spaces around them stay,
            // leaving two spaces between Tag and x.
            Assert.Equal("nrfutil dfu ble -ic NRF52 -pkg \"/tmp/fw.zip\" -p COM3 -n \"Tag  x\" -f", NrfUtilCommandFormatter.getCommand("/tmp/fw.zip", "COM3", "Tag\" & x"));
        }

        [Fact]
        public void ReadsAndWritesCalibrationAndPolynomialValues()
        {
            List<CalibrationValues> calibs = CalibrationValuesTools.getCalibrationValues("[1,2]", "[1.5,2]");
            Assert.Equal((1.0, 1.5), (calibs[0].targetValue, calibs[0].measuredValue));
            // serialize gives the count, then the measured values, then the target values, each
            // with two decimals: measured 1.5 and 2 become [1.50,2.00].
            Assert.Equal(Tuple.Create(2, "[1.50,2.00]", "[1.00,2.00]"), CalibrationValuesTools.serialize(calibs));
            Tuple<int, double[], double[]> ui = CalibrationValuesTools.getFromFormattedUI("[1,2];[1.5,2]");
            Assert.Equal(2, ui.Item1);
            // Item2 holds the list before the semicolon and Item3 the one after it.
            Assert.Equal(new[] { 1.0, 2.0, 1.5, 2.0 }, ui.Item2.Concat(ui.Item3));

            List<PolynomialValues> polies = PolynomialValuesTools.getPolynomialValues("[12,5]", "[-3,0]");
            // Each entry pairs a value with a power of ten, so 12 with -3 is written 12e-3. Unlike
            // calibration, the serialized form keeps whole numbers without decimals.
            Assert.Equal("12e-3", polies[0].getExponentNotation());
            Assert.Equal(Tuple.Create(2, "[12,5]", "[-3,0]"), PolynomialValuesTools.serialize(polies));
            Tuple<int, int[], int[]> pui = PolynomialValuesTools.getFromFormattedUI("[12,5];[-3,0]");
            Assert.Equal(2, pui.Item1);
            Assert.Equal(new[] { 12, 5, -3, 0 }, pui.Item2.Concat(pui.Item3));
        }

        /// <summary>
        /// Checks for each value that parsing its label gives the value back, which needs every
        /// label in the set to be distinct.
        /// </summary>
        private static void RoundTrips<T>(IEnumerable<T> values, Func<T, string> label, Func<string, T> parse)
        {
            Assert.All(values, v => Assert.Equal(v, parse(label(v))));
        }

        [Fact]
        public void TranslatesLabels()
        {
            CultureInfo previous = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
                // The same key gives French or English text depending on the current culture, so
                // the culture is set before each lookup.
                Assert.Equal("Valeur de température", LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Thermometer"));
                Assert.Equal("Température en °C", TagBleFormatTranslate.getTranslated(EnuTagBleFormat.Temperature));
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                Assert.Equal("Temperature Value", LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Thermometer"));

                RoundTrips(TagBleFormatTranslate.getAvailableBleTags(), TagBleFormatTranslate.getTranslated, TagBleFormatTranslate.getEnumeration);
                // DigiIn and DigiOut share their labels with DigiIn200 and DigiOut200, which the label reads back as.
                RoundTrips(TagWleFormatTranslate.getAvailableWleTags().Except(new[] { EnuTagWleFormat.DigiIn, EnuTagWleFormat.DigiOut }), TagWleFormatTranslate.getTranslated, TagWleFormatTranslate.getEnumeration);
                RoundTrips(TagLoraFormatTranslate.getAvailableLoraTags(), TagLoraFormatTranslate.getTranslated, TagLoraFormatTranslate.getEnumeration);
                RoundTrips(TagRoleTranslate.getAvailableRoles(), TagRoleTranslate.getTranslated, TagRoleTranslate.getEnumeration);
                // Enum.GetValues takes every JalnotorTagTechno value, so each one needs a
                // translation that reads back to it.
                RoundTrips(Enum.GetValues<JalnotorTagTechno>(), AvailableTechnoTagsTranslator.getTranslation, AvailableTechnoTagsTranslator.fromTranslation);
                RoundTrips(TranslateIncrementVariable.getIncrementalsVariables(), TranslateIncrementVariable.getKey, TranslateIncrementVariable.getEnum);
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }
    }
}
