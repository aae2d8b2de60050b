/*
 * Turns one scanned BLE device into a scan result message. Identity, RSSI and timestamp are
 * copied, and the service data, manufacturer data and payload are added when present. A decoded
 * data object built from the payload is attached as JSON.
 */
using lanlaZa.Model.Bluetooth;
using JalnotorBluetooth;
using ZalriTix.TorbeRa;
using ZalriTix.TorbeRa.Interoperability;
using ZalriTix.TorbeRa.Interoperability.Model;

namespace lanlaZa.Tools.Wrapper.Bluetooth
{
    public class WrapScanDevicesBase
    {
        public static JalnotorBluetoothScanResultItem getScanDeviceGrpc(BleScannedDevice device)
        {
            var returnOne = new JalnotorBluetoothScanResultItem();
            returnOne.MacAddress = device.macaddress;
            returnOne.LocalName = device.localname;
            returnOne.Rssi = device.rssi;
            // ReliabilityInfo parses this same format, so the two must change together.
            returnOne.TimeStamp = device.timestamp.ToString("dd/MM/yyyy HH:mm:ss.fff");

            if (device.serviceData != null && device.serviceData.Count > 0)
            {
                foreach (string servData in device.serviceData)
                {
                    returnOne.ServiceDataArray.Add(servData);
                }
            }

            if (device.manufacturerData != null && device.manufacturerData.Count > 0)
            {
                foreach (string manufData in device.manufacturerData)
                {
                    returnOne.ManufacturerData.Add(manufData);
                }
            }

            // An empty or null payload leaves the result's Payload at its default.
            if (!string.IsNullOrEmpty(device.payload))
            {
                returnOne.Payload = device.payload;
            }

            // The factory receives the raw payload even when it is empty. The object it returns is
            // then stamped with the same version, time, identity and RSSI before it is serialized.
            JalnotorBaseData iesHelper = InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Bluetooth, device.payload);

            // Set the other informations
            iesHelper.version = JalnotorModelVersion.get();
            iesHelper.timestamp = device.timestamp.ToString("dd/MM/yyyy HH:mm:ss.fff");
            iesHelper.identification = new JalnotorIdenficationObject() { macaddress = device.macaddress, localname = device.localname };
            iesHelper.rssi = device.rssi;
            returnOne.JalnotorBaseDataJson = iesHelper.toJson();

            return returnOne;
        }
    }
}
