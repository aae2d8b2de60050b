/*
 * String keys that name each configurable LoRa tag setting. TagLoraFactory.matchValue compares an
 * incoming key against these with exact, case-sensitive equality to pick the TagLoraRules check
 * that validates the value.
 */
namespace ZalriTix.TorbeRa.Lora
{
    public class TagLoraConstants
    {
        public static readonly string KEY_TAG_LORA_NAME = "Tag_Lora_Name";
        /// <summary>
        /// A key of its own, so that matchValue sends it to matchLoraName105 and not to the plain
        /// name rule.
        /// </summary>
        public static readonly string KEY_TAG_LORA_NAME_105 = "Tag_Lora_Name_105";
        public static readonly string KEY_TAG_LORA_EN = "Tag_Lora_Enable";
        public static readonly string KEY_TAG_LORA_POWER = "Tag_Lora_Tag_Power";
        public static readonly string KEY_TAG_LORA_CLASS = "Tag_Lora_Class";
        public static readonly string KEY_TAG_LORA_DRMODE = "Tag_Lora_DR_Mode";
        public static readonly string KEY_TAG_LORA_ACK = "Tag_Lora_Ack";
        public static readonly string KEY_TAG_LORA_DEVEUI = "Tag_Lora_DEVEUI";
        public static readonly string KEY_TAG_LORA_APPEUI = "Tag_Lora_AppEUI";
        public static readonly string KEY_TAG_LORA_APPKEY = "Tag_Lora_AppKey";
        public static readonly string KEY_TAG_LORA_NB_SENSORS = "Tag_Lora_Nb_Sensors";
        public static readonly string KEY_TAG_LORA_SENSORS = "Tag_Lora_Sensors";
        public static readonly string KEY_TAG_LORA_STD_PERIOD = "Tag_Lora_Standard_Period";
        public static readonly string KEY_TAG_LORA_MOTION_PERIOD = "Tag_Lora_Motion_Period";
        public static readonly string KEY_TAG_LORA_ACC_THRESH = "Tag_Lora_Acc_Thresh";
    }
}
