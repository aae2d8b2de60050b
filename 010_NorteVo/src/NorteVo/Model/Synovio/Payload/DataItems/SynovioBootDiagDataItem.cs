/*
 * Holds boot diagnostic values as plain settable properties with no logic, each starting at 0
 * until assigned.
 */
namespace NorteVo.Model.Synovio.Payload.DataItems
{
    public class SynovioBootDiagDataItem
    {
        /// <summary>
        /// Every property here is uint, so none can hold a negative value.
        /// </summary>
        public uint boot_count { get; set; }
        public uint node_role { get; set; }
        public uint sw_dev_version { get; set; }
        public uint sw_main_version { get; set; }
        public uint sw_minor_version { get; set; }
        public uint sw_major_version { get; set; }
        public uint scratchpad_equence { get; set; }
        public uint hw_magic { get; set; }
        public uint stack_profile { get; set; }
        public uint otap_enabled { get; set; }
        public uint boot_line_number { get; set; }
        public uint file_hash { get; set; }
        public uint stack_trace { get; set; }
    }
}
