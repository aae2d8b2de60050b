/*
 * Lists the allowed BLE power levels as Int64 values named in dBm, nine of them from -40 up to 4,
 * taken from private constants so that the list is the only way other code reaches these values.
 */
#region USING_DIRECTIVES

using System;
using System.Collections.Generic;

#endregion

namespace ZalriTix.TorbeRa.Bluetooth
{
    public class TagBleAllowedPower
    {
        #region POWER_CONSTANTS

        private const Int64 POW_M_40_DBM = -40;
        private const Int64 POW_M_20_DBM = -20;
        private const Int64 POW_M_16_DBM = -16;
        private const Int64 POW_M_12_DBM = -12;
        private const Int64 POW_M_08_DBM = -8;
        private const Int64 POW_M_04_DBM = -4;
        private const Int64 POW_P_00_DBM = 0;
        private const Int64 POW_P_03_DBM = 3;
        private const Int64 POW_P_04_DBM = 4;

        #endregion

        #region METHODS

        /// <summary>
        /// THIS METHOD RETURNS ALL ALLOWED POWER CONSTANTS VALUES
        /// </summary>
        /// <returns></returns>
        public static List<Int64> getAvailablePower()
        {
            // A new list is built on every call, so a caller may sort, add to or remove from its
            // copy without changing what later calls return; the values run in ascending order,
            // -40 first and 4 last.
            return new List<Int64>()
            {
                POW_M_40_DBM,
                POW_M_20_DBM,
                POW_M_16_DBM,
                POW_M_12_DBM,
                POW_M_08_DBM,
                POW_M_04_DBM,
                POW_P_00_DBM,
                POW_P_03_DBM,
                POW_P_04_DBM
            };
        }

        #endregion
    }
}
