/*
 * Implements IBluetoothCommunication without any device behind it. The connect, disconnect,
 * scanner, filter-setting, initialize and release calls all return ERR_OK, and sendCommandAsync
 * returns a fixed acknowledgement text. getLastScannedDevices makes up one device per call. The
 * device is named from a static counter shared by all instances, with a random hex string as its
 * address and a random negative signal strength. The async methods complete at once through
 * Task.FromResult.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;

using lanlaZa.Interfaces.Bluetooth;
using lanlaZa.Model.Bluetooth;
using lanlaZa.Controller.Bluetooth;

namespace lanlaZa.Tools.Mock.Bluetooth
{
    public class MockedBluetoothCommunicationYESMAN : IBluetoothCommunication
    {
        private const string KEY_LOCALNAME = "ble_localname";
        private const string KEY_RESULT_SEND_COMMAND = "ACK_send_command";

        /// <summary>
        /// Public and static, so the count is shared by all instances and can be changed from
        /// outside.
        /// </summary>
        public static int g_absoluteCounter;

        /// <summary>
        /// Returns the current value, then increments it. Example: starting from 0, successive
        /// calls return 0, 1 and 2, giving local names ble_localname0, ble_localname1 and
        /// ble_localname2.
        /// </summary>
        public int getNextValue()
        {
            return g_absoluteCounter++;
        }

        /// <summary>
        /// Generate a random hex string of 8 characters
        /// </summary>
        /// <returns>
        /// Random generated signature
        /// </returns>
        static private string RandomHexString()
        {
            Random rnd = new Random();
            String result = String.Empty;

            // Eight rounds of eight uppercase hex digits give a 64-character string. The upper
            // bound of Next is exclusive, so each chunk is at most 7FFFFFFE.
            for (int ii = 0; ii < 8; ii++)
            {
                int valueFront = rnd.Next(0, int.MaxValue);
                result += valueFront.ToString("X8");
            }
            return result;
        }
        /// <summary>
        /// Generate a random value of rssi
        /// </summary>
        /// <returns></returns>
        private static int RandomRssi()
        {
            Random rnd = new Random();
            // The upper bound of Next is exclusive, so the result lies between -99 and -50.
            return rnd.Next(50, 100) * -1;
        }

        public async Task<uint> connectDeviceAsync(String macAddress)
        {
            // Task.FromResult yields an already completed task, so the await returns without
            // waiting.
            return await Task.FromResult(ErrorServiceHandlerBase.ERR_OK);
        }

        public async Task<uint> disconnectDeviceAsync(Object obj)
        {
            return await Task.FromResult(ErrorServiceHandlerBase.ERR_OK);
        }

        public List<BleScannedDevice> getLastScannedDevices()
        {
            // Builds a new one-element list each time, and each call advances the shared counter,
            // so consecutive calls return differently named devices.
            return new List<BleScannedDevice> { 
                new BleScannedDevice {localname = String.Format("{0}{1}", KEY_LOCALNAME, getNextValue()), macaddress=RandomHexString(), rssi=RandomRssi()}
            };
        }
        
        public BleScanFilter getScannerFilter()
        {
            // Returns a new empty filter, and setScannerFilter ignores what it receives, so no
            // filter is kept between calls.
            return new BleScanFilter(); //empty
        }

        public uint initialize(Object obj)
        {
            return ErrorServiceHandlerBase.ERR_OK;
        }

        public uint release(Object obj)
        {
            return ErrorServiceHandlerBase.ERR_OK;
        }

        public async Task<BluetoothResults> sendCommandAsync(BleConnectedCommand command)
        {
            // The reply is KEY_RESULT_SEND_COMMAND with ERR_OK, whatever the command holds.
            return await Task.FromResult(new BluetoothResults(ErrorServiceHandlerBase.ERR_OK, KEY_RESULT_SEND_COMMAND));
        }

        public uint setScannerFilter(BleScanFilter filter)
        {
            return ErrorServiceHandlerBase.ERR_OK;
        }

        public async Task<uint> startBluetoothScannerAsync(Object obj)
        {
            return await Task.FromResult(ErrorServiceHandlerBase.ERR_OK);
        }

        public async Task<uint> stopBluetoothScannerAsync(Object obj)
        {
            return await Task.FromResult(ErrorServiceHandlerBase.ERR_OK);
        }

        public uint startBluetoothScanner(object obj)
        {
            return ErrorServiceHandlerBase.ERR_OK;
        }

        public uint stopBluetoothScanner(object obj)
        {
            return ErrorServiceHandlerBase.ERR_OK;
        }
    }
}
