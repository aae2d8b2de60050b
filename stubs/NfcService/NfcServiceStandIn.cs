// Stand-in for the NFC microservice (not held in this repository): it serves JalnotorNfcService over
// gRPC and does each job through 006's NFCReaderController, i.e. on the PC/SC layer, its reader and
// its tag (here the PC/SC stand-in stubs/PcscReader, set by PCSC_READER_NAME and PCSC_TAG_FILE).
//   ConnectReader     selects the first supported reader; DisconnectReader releases the readers.
//   ReadData          the tag's configuration record (JSON), WriteData writes it (the values record
//                     on the tag is kept), LockNfc sets or lifts the tag password (pass/pack).
//   GetServiceStatus  the error of the last call; GetLogInformations one line per call.
// blank-tag.bin beside this file is an empty NTAG memory (UID, lock bytes, capability container,
// empty NDEF message, no password) to copy and give as the tag file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using AuthenticationServer;
using DraveNex.Nfc.NfcReader;
using JalnotorCommon;
using JalnotorNfc;
using JalnotorSoftwareCommon.Error;

namespace NfcService
{
    public class NfcServiceStandIn : JalnotorNfcService.JalnotorNfcServiceBase
    {
        private const string NO_READER = "No supported NFC reader is connected";

        // The reader controller is a singleton: one call at a time.
        private readonly object m_lock = new object();
        private bool m_readerConnected = false;
        private JalnotorError m_lastError = new JalnotorError();
        private readonly List<string> m_log = new List<string>();

        /// <summary>
        /// Starts the stand-in on host:port and returns the running server.
        /// </summary>
        public static Server Start(string host, int port)
        {
            Server server = new Server
            {
                Services = { JalnotorNfcService.BindService(new NfcServiceStandIn()) },
                Ports = { new ServerPort(host, port, ServerCredentials.Insecure) },
            };
            server.Start();
            return server;
        }

        // Called under m_lock: the call's result, kept as the last error and logged.
        private JalnotorError result(string call, uint code, JalnotorInputBaseRequest request, string message = null)
        {
            m_lastError = StandIn.Error(code, request, message);
            m_log.Add($"{DateTime.Now:O}\t{call}\t{code}\t{m_lastError.LastErrorMessage}");
            return m_lastError;
        }

        private JalnotorError failed(string call, JalnotorInputBaseRequest request, string message)
        {
            return result(call, ErrorServiceHandlerBase.ERR_KO, request, message);
        }

        public override Task<JalnotorError> ConnectReader(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                NFCReaderController nfc = NFCReaderController.getInstance();
                List<string> allowed = nfc.getNfcReaderAllowed();
                m_readerConnected = allowed.Count > 0 && nfc.setCurrentReader(allowed[0]);
                if (!m_readerConnected) return Task.FromResult(failed("ConnectReader", request, NO_READER));
                return Task.FromResult(result("ConnectReader", ErrorServiceHandlerBase.ERR_OK, request, "Connected to " + nfc.NfcReaderCurrent));
            }
        }

        public override Task<JalnotorError> DisconnectReader(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                if (!m_readerConnected) return Task.FromResult(failed("DisconnectReader", request, NO_READER));
                NFCReaderController.getInstance().release();
                m_readerConnected = false;
                return Task.FromResult(result("DisconnectReader", ErrorServiceHandlerBase.ERR_OK, request));
            }
        }

        public override Task<JalnotorNfcMicroserviceStatus> GetServiceStatus(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                return Task.FromResult(new JalnotorNfcMicroserviceStatus { LastError = m_lastError.Clone() });
            }
        }

        public override Task<JalnotorNfcDataResult> ReadData(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                if (!m_readerConnected) return Task.FromResult(new JalnotorNfcDataResult { Error = failed("ReadData", request, NO_READER) });
                string configuration = NFCReaderController.getInstance().readJson().Item1;
                if (string.IsNullOrEmpty(configuration)) return Task.FromResult(new JalnotorNfcDataResult { Error = failed("ReadData", request, "No tag on the reader, or no configuration on the tag") });
                return Task.FromResult(new JalnotorNfcDataResult { Error = result("ReadData", ErrorServiceHandlerBase.ERR_OK, request), Json = configuration });
            }
        }

        public override Task<JalnotorError> WriteData(JalnotorNfcData request, ServerCallContext context)
        {
            lock (m_lock)
            {
                if (!m_readerConnected) return Task.FromResult(failed("WriteData", request.Request, NO_READER));
                if (string.IsNullOrEmpty(request.JsonRaw)) return Task.FromResult(result("WriteData", ErrorServiceHandlerBase.ERR_INVALID_OBJECT, request.Request));
                NFCReaderController nfc = NFCReaderController.getInstance();
                string values = nfc.readJson().Item2;
                if (!nfc.writeJson(request.JsonRaw, values).Item1) return Task.FromResult(failed("WriteData", request.Request, "The tag could not be written"));
                return Task.FromResult(result("WriteData", ErrorServiceHandlerBase.ERR_OK, request.Request));
            }
        }

        public override Task<JalnotorError> LockNfc(JalnotorLockRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                if (!m_readerConnected) return Task.FromResult(failed("LockNfc", request.Request, NO_READER));
                if (!NFCReaderController.getInstance().enablePassword(request.LockNfc, request.Pass, request.Pack).Item1)
                {
                    return Task.FromResult(failed("LockNfc", request.Request, (request.LockNfc ? "The tag password could not be set" : "The tag password could not be lifted")));
                }
                return Task.FromResult(result("LockNfc", ErrorServiceHandlerBase.ERR_OK, request.Request));
            }
        }

        /// <summary>
        /// All the log lines, or the last MaxLogValues of them.
        /// </summary>
        public override Task<JalnotorLogResponse> GetLogInformations(JalnotorLogRequest request, ServerCallContext context)
        {
            lock (m_lock)
            {
                JalnotorLogResponse response = new JalnotorLogResponse { Error = StandIn.Error(ErrorServiceHandlerBase.ERR_OK, request.BaseRequest) };
                response.LogValues.Add(request.AllValuesRequired ? m_log : m_log.Skip(Math.Max(0, m_log.Count - (int)request.MaxLogValues)));
                return Task.FromResult(response);
            }
        }
    }
}
