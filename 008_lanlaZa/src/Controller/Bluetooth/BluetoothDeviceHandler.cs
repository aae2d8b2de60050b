/*
 * Keeps the latest reading for each device MAC address. It raises evNewValueAvailable when an
 * address is first seen, or when a reading's CSV form differs from the stored one. push feeds it
 * and clear forgets every device.
 */
using JalnotorBluetooth;
using JalnotorSoftwareCommon.Error;
using System.Collections.Generic;

namespace lanlaZa.Controller.Bluetooth
{
    public class BluetoothDeviceHandler
    {
        public bool bHandlerEventAssociated = false;
        public event NewValueIncomingEventHandler evNewValueAvailable;

        /// <summary>
        /// Holds the first object pushed for each address; later pushes update it in place.
        /// </summary>
        private Dictionary<string, Model.Bluetooth.BleScannedDevice> m_tagHandler = new Dictionary<string, Model.Bluetooth.BleScannedDevice>();

        public BluetoothDeviceHandler()
        {
            
        }

        public bool push(Model.Bluetooth.BleScannedDevice device)
        {
            try
            {
                // A reading with zero RSSI or an empty address is refused and raises no event.
                if (device.rssi == 0 || device.macaddress.Equals(string.Empty))
                {
                    return false;
                }

                bool newValueAvailable = true;
                if (m_tagHandler.ContainsKey(device.macaddress))
                {
                    // The comparison runs before update, so it compares against the previous
                    // reading.
                    if (m_tagHandler[device.macaddress].getCsv().Equals(device.getCsv()))
                    {
                        newValueAvailable = false;
                    }
                    m_tagHandler[device.macaddress].update(device);
                }
                else
                {
                    m_tagHandler.Add(device.macaddress, device);
                }

                if (newValueAvailable)
                {
                    evNewValueAvailable?.Invoke(this, device);
                }

                return true;
            }
            catch
            {
                // Any exception, such as a null device or a null address, returns false and raises
                // no event.
                return false;
            }
        }

        public void clear()
        {
            m_tagHandler.Clear();
        }
    }
}
