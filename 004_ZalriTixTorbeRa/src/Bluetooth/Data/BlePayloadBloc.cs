/*
 * Holds one payload element: an integer length, a one-byte type and its raw value bytes, each
 * exposed through plain get/set properties with no checks.
 */
using System;

namespace ZalriTix.TorbeRa.Bluetooth.Data
{
    public class BlePayloadBloc
    {
        private int length;
        private byte type;
        private byte[] bytes;

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        public byte Type
        {
            get { return type; }
            set { type = value; }
        }

        public byte[] Value
        {
            get { return bytes; }
            set { bytes = value; }
        }
    }
}
