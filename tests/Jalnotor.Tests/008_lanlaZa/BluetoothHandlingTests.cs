/*
 * Links BluetoothDeviceHandler to BluetoothRingBuffer through evNewValueAvailable. It checks that
 * only a first or changed reading of a MAC reaches the ring, and that reading the ring drains it.
 */
using System.Collections.Generic;
using lanlaZa.Controller.Bluetooth;
using lanlaZa.Model.Bluetooth;
using Xunit;

namespace Jalnotor.Tests.LanlaZa
{
    public class BluetoothHandlingTests
    {
        [Fact]
        public void HandlerForwardsNewOrChangedReadingsToRingBufferOnce()
        {
            var handler = new BluetoothDeviceHandler();
            var ring = new BluetoothRingBuffer();
            handler.evNewValueAvailable += (sender, device) => ring.add(device);

            Assert.True(handler.push(new BleScannedDevice { macaddress = "AA:01", localname = "tag", rssi = -60 }));
            // Same MAC and RSSI: push still returns true but nothing is forwarded, which keeps the
            // ring at two entries.
            Assert.True(handler.push(new BleScannedDevice { macaddress = "AA:01", localname = "tag", rssi = -60 }));
            Assert.True(handler.push(new BleScannedDevice { macaddress = "AA:01", localname = "tag", rssi = -50 }));
            // This push returns false and is not forwarded either.
            Assert.False(handler.push(new BleScannedDevice { macaddress = "AA:02", rssi = 0 }));

            List<BleScannedDevice> devices = ring.getLastValues();
            // The first reading of a MAC is kept by reference and updated in place, so both entries read -50.
            Assert.Equal(2, devices.Count);
            Assert.Equal(-50, devices[1].rssi);
            // getLastValues empties the buffer, so a second read gets nothing.
            Assert.Empty(ring.getLastValues());
        }
    }
}
