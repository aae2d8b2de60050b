/*
 * Collects scanned BLE devices in a bounded list guarded by a Mutex. add appends and drops the
 * oldest entry once the list is past its limit. getLastValues returns everything stored and
 * empties the list, and clear empties it without returning anything. The absolute counter counts
 * every add ever made; clearing and draining do not reset it.
 */
using lanlaZa.Model.Bluetooth;
using System.Collections.Generic;
using System.Threading;

namespace lanlaZa.Controller.Bluetooth
{
    public class BluetoothRingBuffer
    {
        private const int                   MAX_BUFFER_SIZE          = 4000;

        ulong                               m_ui64AbsoluteCounter; // absolute counter

        List<BleScannedDevice>              m_bufferBleDevice        = new List<BleScannedDevice>();
        Mutex                               m_mutex                  = new Mutex();

        public ulong Ui64AbsoluteCounter => m_ui64AbsoluteCounter;

        public BluetoothRingBuffer()
        {
        }

        public void add(BleScannedDevice device)
        {
            if (m_mutex.WaitOne())
            {
                // The test is Count > 4000 before adding, so the list peaks at 4001: at 4001 the
                // oldest is removed and one is added, leaving 4001.
                if (m_bufferBleDevice.Count > MAX_BUFFER_SIZE)
                {
                    m_bufferBleDevice.RemoveAt(0);
                }

                m_bufferBleDevice.Add(device);
                ++m_ui64AbsoluteCounter;

                m_mutex.ReleaseMutex();
            }
        }

        public void clear()
        {
            if (m_mutex.WaitOne())
            {
                m_bufferBleDevice.Clear();
                m_mutex.ReleaseMutex();
            }
        }

        public List<BleScannedDevice> getLastValues()
        {
            List<BleScannedDevice> oldValues        = new List<BleScannedDevice>();

            if (m_mutex.WaitOne())
            {
                oldValues = new List<BleScannedDevice>(m_bufferBleDevice);

                // Draining read: each device is returned once, and the next call only sees devices
                // added after this one.
                m_bufferBleDevice.Clear();

                m_mutex.ReleaseMutex();
            }

            return oldValues;
        }
    }
}
