/*
 * Sorts raw identifier bytes into three identifier levels by checking them against the ID0, ID1
 * and ID2 registries. A two-byte prefix is packed into one integer and tested as ID0, then as ID1.
 * A single leading byte is tested as ID2. Any exception from a registry lookup is caught and
 * treated as "no match".
 */
using ZalriTix.TorbeRa.Telvovo.Syntax;

namespace ZalriTix.TorbeRa.Telvovo.Identifiants
{
    public class TelvovoIds
    {
        public static readonly int APP_INFO_OLD_BLUETOOTH = 0x0A;
        public static readonly int APP_INFO_BLUETOOTH = 0x10;
        public static readonly int APP_INFO_SYNOVIO = 0x20;
        public static readonly int APP_INFO_QUUPPA = 0x30;
        public static readonly int APP_INFO_LORA = 0x40;

        /// <summary>
        /// Order matters here. With two or more bytes, ID0 is tried before ID1 and ID2, so a prefix
        /// that both registries accept is reported as ID0. With exactly one byte only the ID2 test
        /// can apply, and an empty array is Unknown.
        /// </summary>
        public static EnuIdentifiantsLevel getIdentifiant(byte[] data)
        {
            if (data.Length >= 2)
            {
                if (TelvovoIds.isID0(data))
                {
                    return EnuIdentifiantsLevel.ID0;
                }
                else if (TelvovoIds.isID1(data))
                {
                    return EnuIdentifiantsLevel.ID1;
                }
                else if (TelvovoIds.isID2(data))
                {
                    return EnuIdentifiantsLevel.ID2;
                }
                else return EnuIdentifiantsLevel.Unknown;
            }
            else if (data.Length >= 1)
            {
                if (TelvovoIds.isID2(data))
                {
                    return EnuIdentifiantsLevel.ID2;
                }
                else return EnuIdentifiantsLevel.Unknown;
            }
            else return EnuIdentifiantsLevel.Unknown;
        }

        public static bool isID0(byte[] data)
        {
            return isID0(getId_from_2bytes(data));
        }

        public static bool isID0(int id)
        {
            // Any exception from the registry lookup returns false, so callers get a plain
            // negative answer instead of an error.
            try
            {
                return (ID0s.getInstance().isID0(id));
            }
            catch
            {
                return false;
            }
        }

        public static bool isID1(byte[] data)
        {
            return isID1(getId_from_2bytes(data));
        }

        public static bool isID1(int id)
        {
            try
            {
                return (ID1s.getInstance().isID1(id));
            }
            catch
            {
                return false;
            }
        }

        public static bool isID2(byte[] data)
        {
            try
            {
                // Only the first byte is checked, and any further bytes are ignored.
                if (data.Length == 0)
                    return false;

                if (!ID2s.getInstance().isID2(data[0]))
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static int getId_from_2bytes(byte[] data)
        {
            // Example: {0x01, 0x02} gives (1 << 8) + 2 = 258. Arrays shorter than two bytes return
            // the no-id value instead.
            int id = ID0s.TAG_NO_ID;
            if (data.Length >= 2)
            {
                byte idHigh = data[0];
                byte idLow = data[1];
                id = (idHigh << 8) + idLow;
            }
            return id;
        }
    } 
}
