/*
 * Abstract base holding the nine tag settings as plain values rather than typed descriptors with
 * limits. Subclasses supply fromJson and toJson to move these values to and from JSON.
 */
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Lora.Configuration
{
    public abstract class TagLoraValues
    {

        public string name = string.Empty;
        public bool enable;
        public int power;
        public int lora_dr_mode;
        public int lora_ack;
        public string tag_address = string.Empty;
        public int mov_sensor_periodic;
        public int acc_sensor_periodic;
        public int temp_sensor_periodic;

        /// <summary>
        /// These keys match TagLoraConfig's section names character for character, so both forms
        /// refer to each setting by the same text.
        /// </summary>
        protected const string KEY_NAME = "Name";
        protected const string KEY_ENABLE = "EN";
        protected const string KEY_POWER = "Power";
        protected const string KEY_LORA_DR_MODE = "LoraDRMode";
        protected const string KEY_LORA_ACK = "LoraAck";
        protected const string KEY_TAG_ADDRESS = "TagAddress";
        protected const string KEY_MOV_SENSOR = "MovSensorPeriod";
        protected const string KEY_ACC_SENSOR = "AccSensorPeriod";
        protected const string KEY_TEMP_SENSOR = "TempSensorPeriod";




        public abstract bool fromJson(string _json);

        public abstract string toJson();

    }
}
