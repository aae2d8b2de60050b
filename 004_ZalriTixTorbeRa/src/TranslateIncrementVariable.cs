/*
 * Maps each EnuIncrementalVariable member to its string key and back. The two list methods return
 * the eleven members and their keys in the same order, so index i in one list corresponds to index
 * i in the other. getEnum and getKey are mirror chains of comparisons, and both end with
 * global_increment as the catch-all.
 */
namespace ZalriTix.TorbeRa
{
    public class TranslateIncrementVariable
    {

		/// <summary>
		/// Every key except KEY_SYNOVIO_ID matches its enum member name, e.g. "name_ble" for
		/// name_ble. The keys are lowercase, and getEnum compares them case-sensitively.
		/// </summary>
		public static readonly string KEY_NAME_BLE = "name_ble";
		/// <summary>
		/// The key text differs from the enum member name synovio_id, so Enum.ToString cannot stand
		/// in for this mapping.
		/// </summary>
		public static readonly string KEY_SYNOVIO_ID = "id";
		public static readonly string KEY_UUID = "uuid";
		public static readonly string KEY_MAJOR = "major";
		public static readonly string KEY_MINOR = "minor";
		public static readonly string KEY_NID = "nid";
		public static readonly string KEY_BID = "bid";
		public static readonly string KEY_MFR_ID = "mfr_id";
		public static readonly string KEY_NAME_QP = "name_qp";
		public static readonly string KEY_NAME_LORA = "name_lora";
		/// <summary>
		/// getEnum never tests this key directly; "global_increment" reaches global_increment only
		/// through the final else.
		/// </summary>
		public static readonly string KEY_GLOBAL_INCREMENT = "global_increment";

        /// <summary>
        /// recupere la liste des variables incrementales
        /// </summary>
        /// <returns>Liste des variables incrementales</returns>
        public static System.Collections.Generic.List<EnuIncrementalVariable> getIncrementalsVariables()
        {
            // A new list is built on each call, in the same order as getIncrementalsVariableKey.
            // For example, index 1 holds synovio_id here and "id" there.
            return new System.Collections.Generic.List<EnuIncrementalVariable>()
            {
                EnuIncrementalVariable.name_ble, 
                EnuIncrementalVariable.synovio_id, 
                EnuIncrementalVariable.uuid, 
                EnuIncrementalVariable.major, 
                EnuIncrementalVariable.minor, 
                EnuIncrementalVariable.nid, 
                EnuIncrementalVariable.bid, 
                EnuIncrementalVariable.mfr_id, 
                EnuIncrementalVariable.name_qp, 
                EnuIncrementalVariable.name_lora, 
                EnuIncrementalVariable.global_increment
            };
        }

        /// <summary>
        /// recupere la liste des cles variables incrementales
        /// </summary>
        /// <returns>Liste des cles des variables incrementales</returns>
        public static System.Collections.Generic.List<string> getIncrementalsVariableKey()
        {
            // This order must stay in step with getIncrementalsVariables for the two lists to line
            // up by index.
            return new System.Collections.Generic.List<string>()
            {
                KEY_NAME_BLE,
                KEY_SYNOVIO_ID,
                KEY_UUID,
                KEY_MAJOR,
                KEY_MINOR,
                KEY_NID,
                KEY_BID,
                KEY_MFR_ID,
                KEY_NAME_QP,
                KEY_NAME_LORA,
                KEY_GLOBAL_INCREMENT
            };
        }

        /// <summary>
        /// Transforme une cle de sur en enumeration de type de variable incrementale
        /// </summary>
        /// <param name="key"></param>
        /// <returns>Type de variable incrementale</returns>
        public static EnuIncrementalVariable getEnum(string key)
        {
            // No input is rejected: every unmatched string, including "", "Major" (case differs)
            // and "global_increment", returns global_increment. A null key throws on key.Equals.
            if (key.Equals(KEY_NAME_BLE))
            {
                return EnuIncrementalVariable.name_ble;
            }
            else if (key.Equals(KEY_SYNOVIO_ID))
            {
                return EnuIncrementalVariable.synovio_id;
            }
            else if (key.Equals(KEY_UUID))
            {
                return EnuIncrementalVariable.uuid;
            }
            else if (key.Equals(KEY_MAJOR))
            {
                return EnuIncrementalVariable.major;
            }
            else if (key.Equals(KEY_MINOR))
            {
                return EnuIncrementalVariable.minor;
            }
            else if (key.Equals(KEY_NID))
            {
                return EnuIncrementalVariable.nid;
            }
            else if (key.Equals(KEY_BID))
            {
                return EnuIncrementalVariable.bid;
            }
            else if (key.Equals(KEY_MFR_ID))
            {
                return EnuIncrementalVariable.mfr_id;
            }
            else if (key.Equals(KEY_NAME_QP))
            {
                return EnuIncrementalVariable.name_qp;
            }
            else if (key.Equals(KEY_NAME_LORA))
            {
                return EnuIncrementalVariable.name_lora;
            }
            else
            {
                return EnuIncrementalVariable.global_increment;
            }
        }

        /// <summary>
        /// Convertis une enumeration en cle de variable de type string
        /// </summary>
        /// <param name="e"></param>
        /// <returns>Cle de variable</returns>
        public static string getKey(EnuIncrementalVariable e)
        {
            // Any value other than the ten named members returns "global_increment". For each of
            // the eleven listed members, getEnum(getKey(e)) gives back e.
            if (e.Equals(EnuIncrementalVariable.name_ble))
            {
                return KEY_NAME_BLE;
            }
            else if (e.Equals(EnuIncrementalVariable.synovio_id))
            {
                return KEY_SYNOVIO_ID;
            }
            else if (e.Equals(EnuIncrementalVariable.uuid))
            {
                return KEY_UUID;
            }
            else if (e.Equals(EnuIncrementalVariable.major))
            {
                return KEY_MAJOR;
            }
            else if (e.Equals(EnuIncrementalVariable.minor))
            {
                return KEY_MINOR;
            }
            else if (e.Equals(EnuIncrementalVariable.nid))
            {
                return KEY_NID;
            }
            else if (e.Equals(EnuIncrementalVariable.bid))
            {
                return KEY_BID;
            }
            else if (e.Equals(EnuIncrementalVariable.mfr_id))
            {
                return KEY_MFR_ID;
            }
            else if (e.Equals(EnuIncrementalVariable.name_qp))
            {
                return KEY_NAME_QP;
            }
            else if (e.Equals(EnuIncrementalVariable.name_lora))
            {
                return KEY_NAME_LORA;
            }
            else
            {
                return KEY_GLOBAL_INCREMENT;
            }
        }
    }
}
