/*
 * Maps the condition codes 0 to 6 to IDFcCommonInfo records that hold the code, a readable
 * description, the data type the condition applies to and the key naming the values it needs. One
 * lazily created instance builds this table in its private constructor. Callers get that instance
 * through getInstance and resolve codes with get, which returns IDFcMainDefinition.UNKNOWN for any
 * code not in the table. Codes 1, 2, 3 and 6 use KEY_V1, while codes 4 and 5 use KEY_V1_V2.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.CustomFrames.Interface;
using static ZalriTix.TorbeRa.CustomFrames.Identifiants.IDFcConditionSensors;

namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    public class IDFcConditionX : ICustomFrame
    {
        /// <summary>
        /// These codes are the dictionary keys. Two equal values would make the second Add in the
        /// constructor throw ArgumentException.
        /// </summary>
        public static readonly int ID_NO_CONDITION = 0;
        public static readonly int ID_STRICT_INF_V1 = 1;
        public static readonly int ID_STRICT_SUP_V1 = 2;
        public static readonly int ID_EQUALS_V1 = 3;
        public static readonly int ID_BETWEEN_OR_EQUAL_V1_AND_V2 = 4;
        public static readonly int ID_OUT_OF_STRICT_V1_AND_V2 = 5;
        public static readonly int ID_MODULO_VALUE_V1 = 6;

        /// <summary>
        /// Each text is paired with the code of the same suffix when the table is built.
        /// </summary>
        public static readonly string STR_ID_NO_CONDITION = "No condition applied";
        public static readonly string STR_ID_STRICT_INF_V1 = "Value strictly less than V1";
        public static readonly string STR_ID_STRICT_SUP_V1 = "Value strictly more than V1";
        public static readonly string STR_ID_EQUALS_V1 = "Value equals to V1";
        public static readonly string STR_ID_BETWEEN_OR_EQUAL_V1_AND_V2 = "Value between or equal V1 and V2";
        public static readonly string STR_ID_OUT_OF_STRICT_V1_AND_V2 = "Value strictly out of V1 and V2";
        public static readonly string STR_ID_MODULO_VALUE_V1 = "Modulo Value V1 == 0";

        public static readonly int IDFCMAIN_TAG_LENGTH = 1;

        private static IDFcConditionX instance = null;

        /// <summary>
        /// The first call runs the constructor and fills the table. Every later call returns that
        /// same object, so all callers share one m_available_ids.
        /// </summary>
        public static IDFcConditionX getInstance()
        {
            if (instance == null)
            {
                instance = new IDFcConditionX();
            }
            return instance;
        }

        /// <summary>
        /// Public and mutable, so an entry added or removed by any caller is seen by every other
        /// caller of the shared instance.
        /// </summary>
        public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

        private IDFcConditionX()
        {
            // No associatedType or keyConditionProperty is set here, so this entry carries no
            // condition data.
            m_available_ids.Add(ID_NO_CONDITION, new IDFcCommonInfo() { identifiant = ID_NO_CONDITION, description = STR_ID_NO_CONDITION , associatedType = null});
            m_available_ids.Add(ID_STRICT_INF_V1, new IDFcCommonInfo() { identifiant = ID_STRICT_INF_V1, description = STR_ID_STRICT_INF_V1, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionned), keyConditionProperty =IDFcConditionSensors.KEY_V1});
            m_available_ids.Add(ID_STRICT_SUP_V1, new IDFcCommonInfo() { identifiant = ID_STRICT_SUP_V1, description = STR_ID_STRICT_SUP_V1, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionned), keyConditionProperty = IDFcConditionSensors.KEY_V1 });
            m_available_ids.Add(ID_EQUALS_V1, new IDFcCommonInfo() { identifiant = ID_EQUALS_V1, description = STR_ID_EQUALS_V1, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionned), keyConditionProperty = IDFcConditionSensors.KEY_V1 });
            // Codes 4 and 5 test against two bounds, so they use KEY_V1_V2 instead of KEY_V1.
            m_available_ids.Add(ID_BETWEEN_OR_EQUAL_V1_AND_V2, new IDFcCommonInfo() { identifiant = ID_BETWEEN_OR_EQUAL_V1_AND_V2, description = STR_ID_BETWEEN_OR_EQUAL_V1_AND_V2, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionned), keyConditionProperty = IDFcConditionSensors.KEY_V1_V2 });
            m_available_ids.Add(ID_OUT_OF_STRICT_V1_AND_V2, new IDFcCommonInfo() { identifiant = ID_OUT_OF_STRICT_V1_AND_V2, description = STR_ID_OUT_OF_STRICT_V1_AND_V2, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionned), keyConditionProperty = IDFcConditionSensors.KEY_V1_V2 });
            m_available_ids.Add(ID_MODULO_VALUE_V1, new IDFcCommonInfo() { identifiant = ID_MODULO_VALUE_V1, description = STR_ID_MODULO_VALUE_V1, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionned), keyConditionProperty = IDFcConditionSensors.KEY_V1});
        }

        /// <summary>
        /// For example, get(4) returns the "between or equal" record, while get(7) or get(-1)
        /// returns UNKNOWN instead of throwing.
        /// </summary>
        public IDFcCommonInfo get(int value)
        {
            if (m_available_ids.ContainsKey(value))
            {
                return m_available_ids[value];
            }
            return IDFcMainDefinition.UNKNOWN;
        }
    }
}
