using daldeTra.Core.Bluetooth.Single.Implement;
using System;
using Configuration = lanlaZa.Configuration;

namespace daldeTra.Core.Bluetooth.Single.Pool
{
    public class JalnotorBluetoothBasePoolItem
    {
        public JalnotorBluetoothBasePoolItem(Configuration.CfgBluetooth config)
        {
            BleBaseConfig = config;
        }

        /// <summary>
        /// Establish a connection with the Bluetooth base microservice as defined in the
        /// BleBaseConfig structure and returns result to the caller
        /// </summary>
        /// <returns>
        /// * 0 - conexión establecida y autenticada</br>
        /// * 510 - cliente bluetooth crítico. Revisar la configuración de puertos</br>
        /// * 511 - cliente bluetooth crítico. Autenticación fallida</br>
        /// </returns>
        public UInt32 AuthenticateClient()
        {
            // Returns 510 when either the client or the configuration is missing.
            if (BleClient != null && BleBaseConfig != null)
            {
                // Connect must succeed before login; a connect failure returns 510 without trying
                // to log in.
                UInt32 connectionResult = BleClient.Connect(BleBaseConfig.host, BleBaseConfig.port);
                if (connectionResult != 0)
                {
                    return 510;
                }

                UInt32 checkResult = BleClient.login(BleBaseConfig.login, BleBaseConfig.password);
                // A failed login returns 511 even though the connection is already open.
                if (checkResult != 0)
                {
                    return 511;
                }
                return 0;
            }
            return 510;
        }
        /// <summary>
        /// shares a config that was given from caller
        /// </summary>
        /// <value></value>
        public Configuration.CfgBluetooth BleBaseConfig { get; }
        /// <summary>
        /// Connection is created at construction
        /// </summary>
        /// <value></value>
        public JalnotorBluetoothBaseClientController BleClient { get; } = new JalnotorBluetoothBaseClientController(new JalnotorBluetoothClient());
    }
}
