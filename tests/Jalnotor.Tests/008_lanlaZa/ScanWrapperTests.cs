/*
 * Checks WrapScanDevicesBase.getScanDeviceGrpc, which copies a BleScannedDevice into the gRPC scan
 * item, formats its time stamp and adds a JSON form carrying the decoded temperature. It also
 * checks that ReliabilityInfo scores an old sighting below a recent one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JalnotorBluetooth;
using lanlaZa.Model.Bluetooth;
using lanlaZa.Model.DataFlow;
using lanlaZa.Tools.Wrapper.Bluetooth;
using Xunit;
using ZalriTix.TorbeRa;
using ZalriTix.TorbeRa.Bluetooth.Data;

namespace Jalnotor.Tests.LanlaZa
{
    public class ScanWrapperTests
    {
        [Fact]
        public void WrapsScannedDeviceIntoGrpcItem()
        {
            // Flags, then 16-bit service data of the temperature service with 21.5 °C in hundredths.
            string payload = "020106" + "0516" + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE + "6608";
            var device = new BleScannedDevice
            {
                macaddress = "AA:BB:CC:DD:EE:FF", localname = "P1", rssi = -60, payload = payload,
                timestamp = new DateTime(2024, 3, 5, 14, 7, 9, 42), serviceData = new List<string> { "s1" },
            };

            JalnotorBluetoothScanResultItem item = WrapScanDevicesBase.getScanDeviceGrpc(device);

            Assert.Equal(("AA:BB:CC:DD:EE:FF", "P1", -60, payload), (item.MacAddress, item.LocalName, item.Rssi, item.Payload));
            // Day before month, 24-hour clock and milliseconds padded to three digits, so 42 ms
            // becomes .042.
            Assert.Equal("05/03/2024 14:07:09.042", item.TimeStamp);
            Assert.Equal(new[] { "s1" }, item.ServiceDataArray);
            Assert.Contains("\"macaddress\":\"AA:BB:CC:DD:EE:FF\"", item.JalnotorBaseDataJson);
            Assert.Contains("\"temperature\":{\"value\":21.5", item.JalnotorBaseDataJson);
        }

        [Fact]
        public void ReliabilityDropsAsTheLastSightingAges()
        {
            var seen = new DateTime(2024, 3, 5, 14, 7, 9, 42);
            // The time stamp is passed as text in the same pattern the wrapper writes.
            var info = new ReliabilityInfo("Bluetooth", -60, seen.ToString("dd/MM/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture));

            Assert.Equal(JalnotorTagTechno.Bluetooth, info.Technology);
            // Only the ordering is checked: 100 s after the sighting must score lower than 1 s
            // after.
            Assert.True(info.ComputeReliability(seen.AddSeconds(100)) < info.ComputeReliability(seen.AddSeconds(1)));
        }
    }
}
