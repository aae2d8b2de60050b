/*
 * Flat result record for one decoded sensor payload that carries fields for every sensor kind at
 * once; SynovioSensorData writes all of them, and fields whose blocks were skipped stay 0.
 */
namespace NorteVo.Model.Synovio.Payload.DataItems
{
    public class SynovioSensorDataItem
    {
        public bool battery_info_available { get; set; }
        public uint sensor_type { get; set; }
        public uint length { get; set; }

        public uint mov_detect { get; set; }
        public uint mov_detect_counter { get; set; }

        public uint battery_voltage { get; set; }

        /// <summary>
        /// Filled by SynovioSensorData as a raw reading divided by 100.0.
        /// </summary>
        public double temperature { get; set; }
        public uint humidity { get; set; }

        public uint digit_in_act_counter { get; set; }
        public uint digit_in_act { get; set; }

        public uint digit_out_act_counter { get; set; }
        public uint digit_out_act { get; set; }

        public uint tag_removed_counter { get; set; }
        public uint tag_removed_detect { get; set; }

        public uint mag_detect { get; set; }
        public uint mag_detect_counter { get; set; }

        /// <summary>
        /// Signed, so negative 16-bit readings keep their sign.
        /// </summary>
        public int ang_x { get; set; }
        public int ang_y { get; set; }
        public int ang_z { get; set; }

        /// <summary>
        /// Filled by SynovioSensorData as a raw reading divided by 1000.0.
        /// </summary>
        public double analog_input { get; set; }

        public uint pir_detect { get; set; }
        public uint pir_detect_counter { get; set; }

        public uint touch_detect { get; set; }
        public uint touch_detect_counter { get; set; }
    }
}
