using System;
using System.IO;
using System.Threading;
using DraveNex.Nfc.NfcReader;
using DraveNex.Nfc.NfcReader.Content.Formatter;
using DraveNex.Nfc.NfcReader.Content.Parser;
using Xunit;
using ZalriTix.TorbeRa;
using ZalriTix.TorbeRa.Bluetooth;
using ZalriTix.TorbeRa.Synovio;
using ZalriTix.TorbeRa.Synovio.Configuration;
using ZalriTix.TorbeRa.Telvovo.Configuration;

namespace Jalnotor.Tests.DraveNex
{
    /// <summary>
    /// NFC jobs of NFCReaderController on the PC/SC stand-in (stubs/PcscReader): one reader, whose
    /// tag memory is a blank NTAG image in a temporary file.
    /// </summary>
    public class NfcReaderTests : IDisposable
    {
        /// <summary>
        /// `TRUST` is a reader name the controller allows; `ACS` is the one the password test uses.
        /// </summary>
        private const string TRUST = "Identiv uTrust 3700 F CL Reader 0";
        private const string ACS = "ACS ACR122U PICC Interface 0";
        // UID, lock bytes, capability container, empty NDEF message
        private static readonly byte[] HEADER = { 0x04, 0xA1, 0xB2, 0x97, 0xC3, 0xD4, 0xE5, 0xF6, 0x80, 0x48, 0x00, 0x00, 0xE1, 0x10, 0xEA, 0x00, 0x03, 0x00, 0xFE };
        /// <summary>
        /// `GetTempFileName` creates an empty file; the constructor fills it with the blank image.
        /// </summary>
        private readonly string m_tagFile = Path.GetTempFileName();
        private readonly byte[] m_blank = new byte[2048];

        public NfcReaderTests()
        {
            HEADER.CopyTo(m_blank, 0);
            // Offset 0xE3 * 4 + 3 = 911: byte 3 of page 227 in four-byte pages.
            m_blank[0xE3 * 4 + 3] = 0xFF; // AUTH0: no password
            File.WriteAllBytes(m_tagFile, m_blank);
        }

        public void Dispose()
        {
            // The singleton is released before the file goes, so the next test starts from a
            // released controller.
            NFCReaderController.getInstance().release();
            File.Delete(m_tagFile);
        }

        private NFCReaderController Use(string reader)
        {
            // Passing null deletes the variable, which is how `Use(null)` gives no reader name.
            Environment.SetEnvironmentVariable("PCSC_READER_NAME", reader);
            Environment.SetEnvironmentVariable("PCSC_TAG_FILE", m_tagFile);
            NFCReaderController nfc = NFCReaderController.getInstance();
            // Without `refresh` the shared controller would keep the previous test's reader.
            nfc.refresh();
            return nfc;
        }

        [Fact]
        public void ListsReadersAndAllowsOnlySupportedOnes()
        {
            NFCReaderController nfc = Use(TRUST);
            Assert.Equal(new[] { TRUST }, nfc.getNfcReaderAllowed());
            Assert.Equal(TRUST, nfc.NfcReaderCurrent);

            // This reader shows up as available but is absent from the allowed list.
            nfc = Use("ACS ACR122U SAM Interface 0");
            Assert.Equal(new[] { "ACS ACR122U SAM Interface 0" }, nfc.getNfcReaderAvailable());
            Assert.Empty(nfc.getNfcReaderAllowed());
        }

        [Fact]
        public void WithoutReaderOrTagNothingIsRead()
        {
            NFCReaderController nfc = Use(null);
            // With no reader, `initialize` fails, the raw read gives a one-element array instead
            // of the memory, and the lock state is null rather than true or false.
            Assert.False(nfc.initialize());
            Assert.Single(nfc.readRawByte().Item1);
            Assert.Null(nfc.isLocked());

            nfc = Use(TRUST);
            // A reader with no tag file gives the same one-element raw read, an empty JSON tuple
            // and a failed write.
            File.Delete(m_tagFile);
            Assert.Single(nfc.readRawByte().Item1);
            Assert.Equal(new Tuple<string, string, long>("", "", 0), nfc.readJson());
            Assert.False(nfc.writeJson("{\"name\":\"tag 1\"}", "{}").Item1);
        }

        [Fact]
        public void WatchRaisesTagDetectedAndRemoved()
        {
            // The tag is absent before the watch starts, so writing the file is a detection event.
            File.Delete(m_tagFile);
            NFCReaderController nfc = Use(TRUST);
            using ManualResetEventSlim detected = new ManualResetEventSlim(), removed = new ManualResetEventSlim();
            nfc.evTagDetected += s => detected.Set();
            nfc.evTagRemoved += s => removed.Set();
            Assert.True(nfc.startWatch());
            // Lets the watch run before the tag appears.
            Thread.Sleep(300);

            File.WriteAllBytes(m_tagFile, m_blank);
            Assert.True(detected.Wait(5000));
            File.Delete(m_tagFile);
            Assert.True(removed.Wait(5000));
            // `stoptWatch` is the method's own spelling. Stopping must also clear
            // `BNfcIsWatching`.
            Assert.True(nfc.stoptWatch());
            Assert.False(nfc.BNfcIsWatching);
        }

        [Fact]
        public void WritesJsonRecordsAndReadsThemBackAsConfigurationAndValues()
        {
            NFCReaderController nfc = Use(TRUST);
            string config = "{\"name\":\"tag 1\"}", values = "{\"temperature\":21}";
            Assert.True(nfc.writeJson(config, values).Item1);

            Tuple<string, string, long> read = nfc.readJson();
            Assert.Equal(config, read.Item1);
            Assert.Equal(values, read.Item2);
            // Byte 17 follows the NDEF start code at byte 16, and the last read size must equal
            // it.
            Assert.Equal(nfc.readRawByte().Item1[17], nfc.ILastSizeRead);
        }

        [Fact]
        public void AccentedTextReadsBackTheSame()
        {
            NFCReaderController nfc = Use(TRUST);
            // The non-ASCII characters check that the text survives encoding and decoding
            // unchanged.
            string config = "{\"site\":\"Entrepôt Nord\",\"owner\":\"Zoë\"}";
            Assert.True(nfc.writeJson(config, "{}").Item1);
            Assert.Equal(config, nfc.readJson().Item1);
        }

        [Fact]
        public void ATagWhoseUidCheckByteIsTheNdefStartReadsBackItsConfiguration()
        {
            // UID 04 11 22 33 44 55 21: its second check byte (byte 8) is 03, the NDEF TLV's start code.
            new byte[] { 0x04, 0x11, 0x22, 0xBF, 0x33, 0x44, 0x55, 0x21, 0x03 }.CopyTo(m_blank, 0);
            File.WriteAllBytes(m_tagFile, m_blank);
            NFCReaderController nfc = Use(TRUST);
            string config = "{\"name\":\"tag 1\"}";
            Assert.True(nfc.writeJson(config, "{}").Item1);
            Assert.Equal(config, nfc.readJson().Item1);
        }

        [Fact]
        public void WritesAndReadsTagObjectsThroughTheTagFactory()
        {
            NFCReaderController nfc = Use(TRUST);
            TagWleFactory wle = TagWleFactory.getInstance();
            // The default Synovio record and values are written as JSON and must come back as
            // typed configuration and values objects.
            Assert.True(nfc.writeJson(wle.getDefaultJsonConfig(), wle.getDefaultJsonValues()).Item1);
            Tuple<object, object, long> tag = nfc.readTag();
            Assert.IsAssignableFrom<TagWleConfig>(tag.Item1);
            Assert.IsAssignableFrom<TagWleValues>(tag.Item2);

            Assert.True(nfc.writeTag(tag.Item1, tag.Item2).Item1);
            // Writing the read objects again must store the same JSON that the factory serialises
            // from them.
            Assert.Equal(TagFactory.getInstance().getJson(tag.Item1), nfc.readJson().Item1);

            // A Telvovo (unified) configuration is written as a binary record and read back as one.
            object telvovo = TagFactory.getInstance().getTagProperties(TagBleFactory.getInstance().getDefaultJsonConfig(), string.Empty).Item1;
            // The BLE default without a version gives a unified configuration, written with no
            // values object.
            Assert.True(nfc.writeTag(telvovo, null).Item1);
            Assert.IsType<TagTelvovoBase>(nfc.readTag().Item1);
        }

        [Fact]
        public void ClearsTheConfiguration()
        {
            NFCReaderController nfc = Use(TRUST);
            nfc.writeJson("{\"name\":\"tag 1\"}", "{}");
            Assert.True(nfc.clearRawConfiguration().Item1);
            // After clearing, the configuration part reads back empty.
            Assert.Equal("", nfc.readJson().Item1);
        }

        [Fact]
        public void SetsAndLiftsThePasswordOnAcsReaders()
        {
            // The TRUST reader refuses the password request; the ACS reader accepts it.
            Assert.False(Use(TRUST).enablePassword(true, "12345678", "ABCD").Item1);

            NFCReaderController nfc = Use(ACS);
            Assert.False(nfc.isLocked());
            Assert.True(nfc.enablePassword(true, "12345678", "ABCD").Item1);
            // The lock state follows each enable and disable call.
            Assert.True(nfc.isLocked());
            Assert.True(nfc.enablePassword(false, "12345678", "ABCD").Item1);
            Assert.False(nfc.isLocked());
        }

        [Fact]
        public void JsonRecordBeforeABinaryOneIsReadAsText()
        {
            NDefBlockMessageFormatter formatter = new NDefBlockMessageFormatter();
            formatter.addNdefBlock("{\"a\":1}");
            formatter.addNdefBlock(new byte[] { 0x01, 0x02 });
            formatter.addNdefBlock("{\"b\":2}");
            byte[] memory = new byte[64];
            HEADER.CopyTo(memory, 0);
            // The formatted records start at byte 16, overwriting the header's empty message.
            formatter.getFormattedNfcBuffer().CopyTo(memory, 16);

            NDefBlocks blocks = new NDefBlocks();
            blocks.update(memory);
            Assert.Equal("{\"a\":1}", blocks.NdefBlocks[0].strPayload);
            // The text record that follows the binary one must also read back as text.
            Assert.Equal("{\"b\":2}", blocks.NdefBlocks[2].strPayload);

            // A TLV start in the last bytes of memory leaves no length to read.
            byte[] tail = new byte[18];
            tail[16] = 0x03;
            // `update` must return true for this buffer.
            Assert.True(blocks.update(tail));
        }
    }
}
