/*
 * Splits the first 16 bytes of a raw tag dump into serial number (bytes 0-6), internal bytes
 * (7-9), static lock bytes (10-11) and capability container (12-15), and exposes each as uppercase
 * hex. update copies a group only when the dump is strictly longer than that group's end offset.
 * It returns true only when the capability container was copied.
 */
using System;

namespace DraveNex.Nfc.NfcReader.Content.Parser
{
    public class NFCHeader
    {
        /* User definable header type 2*/
        /*Start by 0x03 0xFF */
        const int SN_BLOCK_LEN = 7;        /* Serial number 7 bytes */
        const int INTERNAL_LEN = 3;        /* internal 3 bytes */
        const int STATIC_LOCK_BYTE = 2;    /* lock byte 2 bytes */
        const int SN_CAPABILITY_CONTAINER = 4; /* capability container 4 bytes */
        /// <summary>
        /// These buffers start zeroed and are overwritten in place. A group that update does not
        /// copy reads back as zeros, or keeps the values from an earlier call.
        /// </summary>
        byte[] serial_number = new byte[SN_BLOCK_LEN];
        byte[] chip_internal = new byte[INTERNAL_LEN];
        byte[] static_lock_byte = new byte[STATIC_LOCK_BYTE];
        byte[] capability_container = new byte[SN_CAPABILITY_CONTAINER];
        public string SerialNumber
        {
            get
            {
                return getAsString(serial_number);
            }
        }
        public string Internal
        {
            get
            {
                return getAsString(chip_internal);
            }
        }
        public string StaticLockByte
        {
            get
            {
                return getAsString(static_lock_byte);
            }
        }
        public string CapabilityContainer
        {
            get
            {
                return getAsString(capability_container);
            }
        }
        private string getAsString(byte[] array)
        {
            return BitConverter.ToString(array).Replace("-", string.Empty);
        }
        public bool update(byte[] rawData)
        {
            bool retVal = false;
            // The check uses strict >, so a dump of exactly 7 bytes copies no serial number.
            if (rawData.Length > SN_BLOCK_LEN)
            {
                for (int i = 0; i < SN_BLOCK_LEN; i++)
                {
                    serial_number[i] = rawData[i];
                }
            }
            if (rawData.Length > (SN_BLOCK_LEN + INTERNAL_LEN))
            {
                for (int i = 0; i < INTERNAL_LEN; i++)
                {
                    chip_internal[i] = rawData[SN_BLOCK_LEN + i];
                }
            }
            if (rawData.Length > (SN_BLOCK_LEN + INTERNAL_LEN + STATIC_LOCK_BYTE))
            {
                for (int i = 0; i < STATIC_LOCK_BYTE; i++)
                {
                    static_lock_byte[i] = rawData[SN_BLOCK_LEN + INTERNAL_LEN + i];
                }
            }
            // Needs at least 17 bytes: a 16-byte dump leaves the container untouched and returns
            // false.
            if (rawData.Length > (SN_BLOCK_LEN + INTERNAL_LEN + STATIC_LOCK_BYTE + SN_CAPABILITY_CONTAINER))
            {
                for (int i = 0; i < SN_CAPABILITY_CONTAINER; i++)
                {
                    capability_container[i] = rawData[SN_BLOCK_LEN + INTERNAL_LEN + STATIC_LOCK_BYTE + i];
                }
                retVal = true;
            }
            return retVal;
        }
    }
}
