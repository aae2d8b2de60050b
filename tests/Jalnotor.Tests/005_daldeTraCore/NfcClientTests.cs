/*
 * Exercises the NFC client end to end against a gRPC NFC service. The tag is a memory image file
 * whose path goes through the PCSC_TAG_FILE environment variable, and the reader is picked by
 * PCSC_READER_NAME. xUnit builds a new instance for each test, so the field initialisers and the
 * constructor give every test a fresh image, server and connected client, and Dispose undoes them.
 * The reader controller is a singleton that outlives each instance, so Dispose releases it before
 * the client and server go.
 */
using System;
using System.IO;
using System.Linq;
using Grpc.Core;
using daldeTra.Core.Nfc.Client;
using DraveNex.Nfc.NfcReader;
using JalnotorSoftwareCommon.Error;
using Xunit;

namespace Jalnotor.Tests.DaldeTraCore
{
    // The PC/SC stand-in is set through the process environment and the reader controller is a
    // singleton: these tests run alone.
    [CollectionDefinition("NfcReader", DisableParallelization = true)]
    public class NfcReaderCollection { }

    [Collection("NfcReader")]
    public class NfcClientTests : IDisposable
    {
        private const string TRUST = "Identiv uTrust 3700 F CL Reader 0";
        private const string ACS = "ACS ACR122U PICC Interface 0";
        private readonly string m_tagFile = Path.GetTempFileName();
        /// <summary>
        /// Port 0 lets the system choose a free port; the constructor reads the bound one back from
        /// Ports before connecting.
        /// </summary>
        private readonly Server m_server = NfcService.NfcServiceStandIn.Start("127.0.0.1", 0);
        private readonly JalnotorNfcBase m_client = new JalnotorNfcBase();

        public NfcClientTests()
        {
            // A blank NTAG: UID, lock bytes, capability container, empty NDEF message; AUTH0 = FF (no password)
            byte[] memory = new byte[2048];
            new byte[] { 0x04, 0xA1, 0xB2, 0x97, 0xC3, 0xD4, 0xE5, 0xF6, 0x80, 0x48, 0x00, 0x00, 0xE1, 0x10, 0xEA, 0x00, 0x03, 0x00, 0xFE }.CopyTo(memory, 0);
            // The index works out to 0xE3 * 4 + 3 = 911, inside the 2048-byte image.
            memory[0xE3 * 4 + 3] = 0xFF;
            File.WriteAllBytes(m_tagFile, memory);
            // The image is written first and only then named here, before any reader connection
            // reads it.
            Environment.SetEnvironmentVariable("PCSC_TAG_FILE", m_tagFile);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.connect("127.0.0.1", m_server.Ports.First().BoundPort));
        }

        public void Dispose()
        {
            NFCReaderController.getInstance().release();
            m_client.disconnect();
            m_server.ShutdownAsync().Wait();
            File.Delete(m_tagFile);
        }

        [Fact]
        public void TagIsWrittenAndReadThroughTheReaderAndCallsAreLogged()
        {
            Environment.SetEnvironmentVariable("PCSC_READER_NAME", TRUST);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.ConnectReader());
            string configuration = "{\"name\":\"tag 1\",\"period\":60}";
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.WriteTag(configuration));
            Assert.Equal(configuration, m_client.ReadTag());
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.GetStatusService().LastError.Error);
            // Each log line is tab-separated with the call name in its second field; asking for 2
            // gives the latest two, write then read.
            Assert.Equal(new[] { "WriteData", "ReadData" }, m_client.GetLogInformations(2).Select(l => l.Split('\t')[1]));

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.DisconnectReader());
            // With the reader disconnected, ReadTag gives null rather than a string and records
            // ERR_KO as the last error.
            Assert.Null(m_client.ReadTag());
            Assert.Equal(ErrorServiceHandlerBase.ERR_KO, m_client.GetStatusService().LastError.Error);
            // Without a count the whole log comes back, five entries for this test against the two
            // asked for above.
            Assert.Equal(5, m_client.GetLogInformations().Count);
        }

        [Fact]
        public void TagPasswordIsSetAndLiftedOnlyWhereTheReaderCanLock()
        {
            Environment.SetEnvironmentVariable("PCSC_READER_NAME", ACS);
            // Locking is refused before ConnectReader, even on the reader that can lock.
            Assert.Equal(ErrorServiceHandlerBase.ERR_KO, m_client.LockNfc(true, "12345678", "ABCD"));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.ConnectReader());
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.LockNfc(true, "12345678", "ABCD"));
            // The lock state is read from the controller singleton directly, not through the
            // client.
            Assert.True(NFCReaderController.getInstance().isLocked());
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.LockNfc(false, "12345678", "ABCD"));

            Environment.SetEnvironmentVariable("PCSC_READER_NAME", TRUST);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.ConnectReader());
            // With the TRUST reader connected instead, the same lock call that succeeded on ACS
            // returns ERR_KO.
            Assert.Equal(ErrorServiceHandlerBase.ERR_KO, m_client.LockNfc(true, "12345678", "ABCD"));
        }
    }
}
