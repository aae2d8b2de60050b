/*
 * Checks the tag factory `F` against default records built by each technology's own factory.
 * `Record`, `Values` and `Tag` turn a family name and firmware version into the stored
 * configuration JSON, the optional values JSON and the parsed configuration object. The tests
 * cover technology detection, parsing and serialising round trips, creation from a version, range
 * checks, the enable flag, sensor and parameter lists, and diff and merge of configurations. They
 * also check conversion of a unified record to command frames and back, and editing of its TLV
 * tree.
 */
using System;
using System.Linq;
using Xunit;
using ZalriTix.TorbeRa;
using ZalriTix.TorbeRa.Bluetooth;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Lora;
using ZalriTix.TorbeRa.Quuppa;
using ZalriTix.TorbeRa.Quuppa.Configuration;
using ZalriTix.TorbeRa.Synovio;
using ZalriTix.TorbeRa.Telvovo;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Telvovo.Identifiants;
using ZalriTix.TorbeRa.Telvovo.Wrapper;

namespace Jalnotor.Tests.ZalriTixTorbeRa
{
    /// <summary>
    /// Tag configuration jobs of 004 on stored records written from each factory's default record
    /// (BLE 4.x records are in the unified Telvovo format).
    /// </summary>
    public class TagConfigurationTests
    {
        /// <summary>
        /// One shared factory instance serves every test. It is stateless as far as these tests use
        /// it.
        /// </summary>
        private static readonly TagFactory F = TagFactory.getInstance();

        /// <summary>
        /// "BLE" and "Telvovo" both read from the BLE factory, so the version alone decides which
        /// format comes out: "4.3.0" gives the unified format and "3.0.4" does not. Any family not
        /// listed, such as "Quuppa", falls through to the Quuppa factory.
        /// </summary>
        private static string Record(string family, string version) => family switch
        {
            "BLE" or "Telvovo" => TagBleFactory.getInstance().getDefaultJsonConfig(version),
            "Synovio" => TagWleFactory.getInstance().getDefaultJsonConfig(version),
            "LoRa" => TagLoraFactory.getInstance().getDefaultJsonConfig(version),
            _ => TagQpFactory.getInstance().getDefaultJsonConfig(version),
        };

        /// <summary>
        /// Only BLE and Synovio records have a values record. Every other family gets null,
        /// including "Telvovo" even though its record comes from the BLE factory.
        /// </summary>
        private static string Values(string family, string version) =>
            family == "BLE" ? TagBleFactory.getInstance().getDefaultJsonValues(version)
            : family == "Synovio" ? TagWleFactory.getInstance().getDefaultJsonValues(version) : null;

        /// <summary>
        /// Parses record and values together and keeps only `Item1`, the configuration object. The
        /// parsed values in `Item2` are dropped.
        /// </summary>
        private static dynamic Tag(string family, string version) => F.getTagProperties(Record(family, version), Values(family, version)).Item1;

        [Theory]
        [InlineData("BLE", "3.0.4", JalnotorTagTechno.Bluetooth)]
        [InlineData("Synovio", "v0.0.2 sWLE", JalnotorTagTechno.Synovio)]
        [InlineData("Synovio", "2.2.4", JalnotorTagTechno.Synovio)]
        [InlineData("LoRa", "1.0.5", JalnotorTagTechno.LoRa)]
        [InlineData("Quuppa", "1.1.4", JalnotorTagTechno.Quuppa)]
        [InlineData("Telvovo", "4.3.0", JalnotorTagTechno.Bluetooth)]
        public void IdentifiesTheTechnologyOfAStoredRecord(string family, string version, JalnotorTagTechno expected)
        {
            string json = Record(family, version);
            // The unified check must hold only for the Telvovo row. This shows that a BLE-factory
            // record at "3.0.4" is not unified.
            Assert.Equal(family == "Telvovo", F.isTelvovo(json));
            // A unified record is classified from its parsed object, the others from the JSON
            // text. The cast to object makes the call bind at compile time rather than through
            // dynamic dispatch.
            JalnotorTagTechno techno = family == "Telvovo" ? F.getTagTechno((object)Tag(family, version)) : F.getTagTechno(json);
            Assert.Equal(expected, techno);
        }

        [Theory]
        [InlineData("BLE", "3.0.4", "TagBleV300", "3.0.4")]
        [InlineData("BLE", "v0.8", "TagBleConfigV08", "v0.8")]
        [InlineData("Synovio", "2.2.4", "TagWleV224", "2.2.4")]
        [InlineData("Synovio", "v0.0.2 sWLE", "TagWleConfigV002", "v0.0.2 sWLE")]
        [InlineData("LoRa", "1.0.5", "TagLoraV105", "1.0.5")]
        [InlineData("Quuppa", "1.1.4", "TagQpV114", "1.1.4")]
        [InlineData("Telvovo", "4.3.0", "TagTelvovoBase", "4.3.0")]
        public void ParsesSummarisesAndSerialisesATag(string family, string version, string type, string tagVersion)
        {
            // `Item1` is the configuration object and `Item2` the values object; `Item2` is null
            // when no values record is passed.
            Tuple<dynamic, dynamic> parsed = F.getTagProperties(Record(family, version), Values(family, version));
            // One class can serve several firmware versions: "3.0.4" parses to `TagBleV300`.
            Assert.Equal(type, ((object)parsed.Item1).GetType().Name);
            Assert.Equal(tagVersion, (string)F.getTagVersion(parsed.Item1));

            string json = F.getJson(parsed.Item1);
            // The values are re-serialised only for BLE and Synovio, matching `Values`, which
            // gives null for the other families.
            dynamic again = F.getTagProperties(json, family == "BLE" || family == "Synovio" ? F.getJson(parsed.Item2) : null).Item1;
            Assert.Equal(type, ((object)again).GetType().Name);
            Assert.Equal(tagVersion, (string)F.getTagVersion(again));
            if (family != "Telvovo")
            {
                // Reads the version straight from the re-serialised JSON text without parsing it
                // into an object. The Telvovo row is not checked here.
                Tuple<string, JalnotorTagTechno> info = F.getTagInformations(json, Values(family, version));
                Assert.Equal(tagVersion, info.Item1);
            }
        }

        [Theory]
        [InlineData(JalnotorTagTechno.Bluetooth, "3.0.4", "TagBleV300")]
        [InlineData(JalnotorTagTechno.Synovio, "2.2.4", "TagWleV224")]
        [InlineData(JalnotorTagTechno.LoRa, "1.0.5", "TagLoraV105")]
        [InlineData(JalnotorTagTechno.Quuppa, "1.1.4", "TagQpV114")]
        public void CreatesATagForAFirmwareVersion(JalnotorTagTechno techno, string version, string type)
        {
            // Building from technology and version must give the same class that parsing a record
            // of that version gives in the test above.
            Assert.Equal(type, ((object)F.createInstance(techno, version)).GetType().Name);
        }

        [Theory]
        [InlineData("BLE", "3.0.4")]
        [InlineData("Synovio", "2.2.4")]
        [InlineData("LoRa", "1.0.5")]
        [InlineData("Quuppa", "1.1.4")]
        [InlineData("Telvovo", "4.3.0")]
        public void ChecksAWholeConfigurationAndRefusesAValueOutOfRange(string family, string version)
        {
            dynamic tag = Tag(family, version);
            // The untouched default record must pass the whole-configuration check before one
            // field is broken.
            Assert.True(TagTools.checkConfigValidity(tag, null));

            // Each family uses its own field enum. The unified tag goes through `getProperty` on
            // `TagTelvovoBase` instead of `getField`.
            JsonField field = family switch
            {
                "BLE" => tag.getField(EnuTagFields.property_advrec),
                "Synovio" => tag.getField(EnuTagFields.properties_synovio_pmin),
                "LoRa" => tag.getField(EnuTagFields.property_lora_standard_period),
                "Quuppa" => tag.getField(EnuTagQpFields.property_accthresh),
                _ => ((TagTelvovoBase)tag).getProperty(EnuTelvovoProperties.properties_tx_emit_period_1_ms),
            };
            // The maximum is converted to double whatever its boxed type, so a maximum of 10 gives
            // a value of 11, one past the limit.
            field.value = Convert.ToDouble(field.maximum) + 1;
            Assert.False(TagTools.checkConfigValidity(tag, null));
        }

        [Theory]
        [InlineData("Tag_BLE_Advertising", 5, 1, 10, true)]
        [InlineData("Tag_BLE_Advertising", 11, 1, 10, false)]
        [InlineData("Tag_WP_Ble_Power", 0, null, null, true)]
        [InlineData("Tag_WP_Ble_Power", 30, null, null, false)]
        public void ChecksOneSetting(string key, object value, object min, object max, bool expected)
        {
            // With limits 1 and 10, 5 passes and 11 fails. For the power key both limits are null,
            // yet 30 is still refused while 0 passes, so for that key the check does not rest on
            // min and max alone.
            Assert.Equal(expected, F.matchValue(key, value, min, max));
        }

        [Theory]
        [InlineData("BLE", "3.0.4")]
        [InlineData("BLE", "v0.8")]
        [InlineData("Synovio", "2.2.4")]
        [InlineData("LoRa", "1.0.5")]
        [InlineData("Quuppa", "1.1.4")]
        [InlineData("Telvovo", "4.3.0")]
        public void EnablesAndDisablesATag(string family, string version)
        {
            // Each state starts from a fresh default record, and false comes first, so the result
            // cannot come from a default that happens to be enabled already.
            foreach (bool state in new[] { false, true })
            {
                Tuple<dynamic, dynamic> tags = F.setTagEnableState(Record(family, version), Values(family, version), state);
                // The state is read from the configuration and values together. The cast to
                // `bool?` turns the dynamic result into a comparable nullable value.
                Assert.Equal(state, (bool?)F.getEnableState(tags.Item1, tags.Item2));
            }
            // Records of no known technology give no tag.
            Assert.Null(F.setTagEnableState("{}", "{}", true).Item1);
        }

        // Each row's sensor is one that its version's record offers (Format items iBeacon, RHT; LoRa sensor T).
        [Theory]
        [InlineData(JalnotorTagTechno.Bluetooth, EnuTagHardwareType.puck, "3.0.4", EnuTagBleFormat.iBeacon)]
        [InlineData(JalnotorTagTechno.Synovio, EnuTagHardwareType.puck, "2.2.4", EnuTagWleFormat.Rht)]
        [InlineData(JalnotorTagTechno.LoRa, EnuTagHardwareType.puck, "1.0.5", EnuTagLoraFormat.Temp)]
        public void ListsAvailableSensorsAndParameters(JalnotorTagTechno techno, EnuTagHardwareType hw, string version, object sensor)
        {
            // `Cast<object>` boxes the returned items so that sensors of different enum types
            // compare with the boxed row value.
            Assert.Contains(sensor, F.getAvailableSensors(techno, hw, version).Cast<object>());
            if (techno == JalnotorTagTechno.Bluetooth)
            {
                // The BLE power list must hold exactly these nine long values, in this order.
                Assert.Equal(new object[] { -40L, -20L, -16L, -12L, -8L, -4L, 0L, 3L, 4L }, F.getAvailableParameters(TagBleConstants.KEY_TAG_BLE_POWER).Cast<object>());
            }
        }

        [Fact]
        public void SubtractsAndMergesConfigurations()
        {
            // Version "2.3.0" parses to the V200 BLE class, and two separate parses give two
            // independent objects to edit.
            var original = (ZalriTix.TorbeRa.Bluetooth.Configuration.V200.TagBle)Tag("BLE", "2.3.0");
            var edited = (ZalriTix.TorbeRa.Bluetooth.Configuration.V200.TagBle)Tag("BLE", "2.3.0");
            edited.getField(EnuTagFields.property_name).value = "EDITED";

            // The difference keeps only changed fields: the edited name is present, and the
            // unchanged `advrec` field comes back null.
            var diff = TagBleTools.substract(original, edited);
            Assert.Equal("EDITED", diff.getField(EnuTagFields.property_name).value);
            Assert.Null(diff.getField(EnuTagFields.property_advrec));

            // Merging the difference onto the original takes the edited name and restores every
            // unchanged field from the original.
            var merged = TagBleTools.merge(original, diff);
            Assert.Equal("EDITED", merged.getField(EnuTagFields.property_name).value);
            Assert.Equal(original.getField(EnuTagFields.property_advrec).value, merged.getField(EnuTagFields.property_advrec).value);

            var qp = (TagQp)Tag("Quuppa", "1.1.4");
            var qpEdited = (TagQp)Tag("Quuppa", "1.1.4");
            qpEdited.getField(EnuTagQpFields.property_name).value = "EDITED";
            // The Quuppa tools must support the same subtract-then-merge round trip.
            TagQp qpMerged = TagQpTools.merge(qp, TagQpTools.substract(qp, qpEdited));
            Assert.Equal("EDITED", qpMerged.getField(EnuTagQpFields.property_name).value);

            var lora = (ZalriTix.TorbeRa.Lora.Configuration.TagLora)Tag("LoRa", "1.0.5");
            // A partial LoRa tag with an empty properties object. Only `Name` is set, so the merge
            // must fill `StandardPeriod` and the ack flag from the original.
            var loraEdited = new ZalriTix.TorbeRa.Lora.Configuration.TagLora { title = lora.title, properties = new() };
            loraEdited.properties.Name = new JsonField { value = "EDITED" };
            var loraMerged = TagLoraTools.merge(lora, loraEdited);
            Assert.Equal("EDITED", loraMerged.properties.Name.value);
            Assert.Equal(lora.properties.StandardPeriod.value, loraMerged.properties.StandardPeriod.value);
            Assert.Equal(lora.properties.tagLoRaAck.value, loraMerged.properties.tagLoRaAck.value);
            // Defaults with no read values, limits or items beside them.
            var loraRead = TagLoraTools.merge(new ZalriTix.TorbeRa.Lora.Configuration.TagLora(), lora, new ZalriTix.TorbeRa.Lora.Configuration.TagLora(),
                new ZalriTix.TorbeRa.Lora.Configuration.TagLora(), new ZalriTix.TorbeRa.Lora.Configuration.TagLora());
            // With empty objects in every other position, the defaults' name comes through the
            // five-argument merge unchanged.
            Assert.Equal(lora.properties.Name.value, loraRead.properties.Name.value);
        }

        [Fact]
        public void TurnsTagJsonIntoCommandFramesAndBack()
        {
            string json = Record("Telvovo", "4.3.0");
            // A write-parameters frame must start with the two bytes 00 10.
            byte[] frame = TelvovoWrapper.getInstance().unwrap(json, TelvovoWrapper.EnuCommandMode.WriteParams);
            Assert.Equal(new byte[] { 0x00, 0x10 }, frame.Take(2).ToArray());

            // Parsing the frame back gives the default name. `version_firm` is expected to stay
            // null after parsing a frame.
            TagTelvovoBase tag = TagTelvovoFactory.getInstance().getTag(frame);
            Assert.Equal("P ID 000001", tag.properties.name.value);
            Assert.Null(tag.version_firm);

            // The count check treats each 40-byte chunk as carrying 35 bytes of the unchunked
            // frame. For example, a 100-byte frame gives ceil(100 / 35) = 3 chunks.
            var chunks = TelvovoWrapper.getInstance().unwrap(json, 40);
            Assert.Equal((int)Math.Ceiling(TelvovoWrapper.getInstance().unwrap(json).Length / 35.0), chunks.Count);
            // Every chunk, not just the first, must start with 80 00.
            Assert.All(chunks, c => Assert.Equal(new byte[] { 0x80, 0x00 }, c.Take(2).ToArray()));
        }

        [Fact]
        public void EditsATlv()
        {
            byte[] frame = TelvovoWrapper.getInstance().unwrap(Record("Telvovo", "4.3.0"), TelvovoWrapper.EnuCommandMode.WriteParams);
            TelvovoTlv tlv = TelvovoParser.get(frame);
            // Parsing a frame into a TLV tree and serialising it again under the same ID0 must
            // give back identical bytes.
            Assert.Equal(frame, TelvovoParser.get(tlv, ID0s.TAG_WRITE_PARAMS));

            TelvovoTlv password = TelvovoTlvHelper.GetNewID1(ID1s.TAG_PASSWORD_AUTHENTICATION, ID2s.Types.TYPE_VALUE, new byte[] { 1, 2, 3, 4 });
            // `UpdateID1` must report success for the password entry.
            Assert.True(tlv.UpdateID1(ID1s.TAG_PASSWORD_AUTHENTICATION, password));
            TelvovoTlv reread = TelvovoParser.get(TelvovoParser.get(tlv, ID0s.TAG_WRITE_PARAMS));
            // After a second serialise-and-parse, the first ID1 entry is the password entry. Both
            // counts are taken after the update, so this checks that the rewrite keeps every
            // entry.
            Assert.Equal(ID1s.TAG_PASSWORD_AUTHENTICATION, reread.content[0].tag.value);
            Assert.Equal(tlv.content.Count, reread.content.Count);
        }
    }
}
