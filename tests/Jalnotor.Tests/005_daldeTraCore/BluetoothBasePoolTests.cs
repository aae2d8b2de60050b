/*
 * Drives JalnotorBluetoothBasePool through adding a base with credentials, scanning and sending a
 * command via its client controller, then disconnecting, removing and re-adding it. The class
 * fixture is built once for the class and writes the device file that the Bluetooth side reads
 * each time a watcher starts, so writeDevices runs before StartListening.
 */
using System;
using System.Linq;
using System.Threading;
using daldeTra.Core.Bluetooth.Single.Implement;
using daldeTra.Core.Bluetooth.Single.Pool;
using JalnotorBluetooth;
using Jalnotor.Tests.MelvoFen;
using JalnotorSoftwareCommon.Error;
using lanlaZa.Configuration;
using Xunit;

namespace Jalnotor.Tests.DaldeTraCore
{
    /// <summary>
    /// 005's Bluetooth base pool against the 007 service and its stand-ins (BluetoothServiceFixture).
    /// </summary>
    [Collection("AuthenticationController")]
    public class BluetoothBasePoolTests : IClassFixture<BluetoothServiceFixture>
    {
        private readonly BluetoothServiceFixture m_fixture;

        public BluetoothBasePoolTests(BluetoothServiceFixture fixture)
        {
            m_fixture = fixture;
        }

        private static CfgBluetooth config(string password = "fake-user-password") => new CfgBluetooth { login = "user", password = password };

        [Fact]
        public void PoolAddsASignedInBaseWhoseCallsReachTheBluetoothService()
        {
            JalnotorBluetoothBasePool pool = new JalnotorBluetoothBasePool();
            // A wrong password is refused with 511; the correct one returns 0 and fills added.id,
            // which a fresh config with the same credentials finds.
            Assert.Equal(511u, pool.AddBleBase(config("wrong")));
            CfgBluetooth added = config();
            Assert.Equal(0u, pool.AddBleBase(added));
            Assert.Equal(added.id, pool.FindBleBaseId(config()));
            JalnotorBluetoothBaseClientController ble = pool.FindServiceClient(added.id);
            Assert.True(ble.IsMicroserviceOnline());

            m_fixture.writeDevices();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, ble.StartListening(new JalnotorBluetoothFilter()));
            // Scan results arrive asynchronously, so the test polls up to ten seconds for T1.
            Assert.True(SpinWait.SpinUntil(() => ble.GetScannedDevices().Any(d => d.MacAddress == BluetoothServiceFixture.T1), TimeSpan.FromSeconds(10)));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, ble.StopListening());
            Assert.Equal("VERSION=1.0.3", ble.SendCommand(BluetoothServiceFixture.T1, "GET_VERSION").Message);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, ble.GetStatusService().LastError.Error);

            // Disconnecting takes the client offline but leaves it in the pool; a second
            // RemoveClient of the same id returns 0x203.
            Assert.Equal(0u, pool.DisconnectClient(added.id));
            Assert.False(ble.IsMicroserviceOnline());
            Assert.Equal(0u, pool.RemoveClient(added.id));
            Assert.Null(pool.FindServiceClient(added.id));
            Assert.Equal(0x203u, pool.RemoveClient(added.id));

            Assert.Equal(0u, pool.AddBleBase(config()));
            pool.ClearAllClients();
            Assert.Empty(pool.getAllClients());
        }
    }
}
