/*
 * Calls the static request checks of ErrorHandler on built gRPC request messages and compares the
 * returned JalnotorError codes, some by ErrorServiceHandlerBase name and some by raw number.
 */
using JalnotorAuthentication;
using JalnotorBluetooth;
using JalnotorCommon;
using JalnotorSoftwareCommon.Error;
using lanlaZa.Error;
using Xunit;

namespace Jalnotor.Tests.LanlaZa
{
    public class ErrorHandlerTests
    {
        /// <summary>
        /// Every field is filled by default; each test blanks one at a time by naming it.
        /// </summary>
        private static JalnotorInputBaseRequest Base(string sessionId = "s1", string clientId = "c1")
            => new JalnotorInputBaseRequest { ClientId = clientId, RequestId = "r1", SessionId = sessionId };

        [Fact]
        public void AuthenticationRequestPassesOrNamesTheMissingField()
        {
            var good = new JalnotorAuthenticationRequest { Login = "alice", Certificate = "pw1", BaseRequest = Base() };
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, ErrorHandler.checkEntryParameters(good).Error);
            JalnotorError ok = ErrorHandler.checkAuthenticationRequest(good);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, ok.Error);
            // The error carries the client id taken from the request's BaseRequest.
            Assert.Equal("c1", ok.ClientId);

            // Leaving Login unset gives 7.
            Assert.Equal(7u, ErrorHandler.checkAuthenticationRequest(new JalnotorAuthenticationRequest { Certificate = "pw1", BaseRequest = Base() }).Error);
            // An empty client id gives 19 even with every other field present; the scan check
            // below returns the same 19.
            Assert.Equal(19u, ErrorHandler.checkAuthenticationRequest(new JalnotorAuthenticationRequest { Login = "a", Certificate = "pw1", BaseRequest = Base(clientId: "") }).Error);
        }

        [Fact]
        public void ScanRequestRefusesEmptySessionOrClientId()
        {
            var filter = new JalnotorBluetoothFilter();
            Assert.Equal(0u, ErrorHandler.checkBluetoothScanRequest(new JalnotorBluetoothScanningRequest { Request = Base(), Filter = filter }).Error);
            // An empty session id gives 21, while 0 comes back for the complete request above.
            Assert.Equal(21u, ErrorHandler.checkBluetoothScanRequest(new JalnotorBluetoothScanningRequest { Request = Base(sessionId: ""), Filter = filter }).Error);
            Assert.Equal(19u, ErrorHandler.checkBluetoothScanRequest(new JalnotorBluetoothScanningRequest { Request = Base(clientId: ""), Filter = filter }).Error);
        }
    }
}
