/*
 * Stores the current scanner status, starting at Ready, and guards every read and write with one
 * mutex so threads access it one at a time.
 */
using JalnotorBluetooth;
using System.Threading;

namespace lanlaZa.Model.Bluetooth
{
    public class BleMicroserviceState
    {
        private JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus m_state = JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Ready;
        private Mutex m_mutex = new Mutex();

        public BleMicroserviceState()
        {
        }

        public JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus getCurrentState()
        {
            JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus ret = JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Disable;
            // WaitOne without a timeout blocks until the mutex is free instead of returning false,
            // so the Disable default is replaced by the stored status.
            if (this.m_mutex.WaitOne())
            {
                ret = this.m_state;
                this.m_mutex.ReleaseMutex();
            }
            return ret;
        }

        public void setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus state)
        {
            if (this.m_mutex.WaitOne())
            {
                this.m_state = state;
                this.m_mutex.ReleaseMutex();
            }
        }
    }
}
