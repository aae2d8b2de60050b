/*
 * Holds one payload item's original and displayed values, display labels, an NFC flag, sensor
 * details and two condition fields. Its strings start empty and its other members start at their
 * type defaults.
 */
using System;
using ZalriTix.TorbeRa.Interoperability.ParseCustomFrame.BlockData;

namespace ZalriTix.TorbeRa.CustomFrames.Syntax
{
    public class PayloadFrameCustomItem
    {
        public static readonly string KEY_LENGTH = "Length";

        public int OriginalValue { get; set; }

        public int DisplayedValue { get; set; }

		public string DisplayLabel { get; set; } = string.Empty;

        public string DisplayBlockId { get; set; } = string.Empty;

        public bool NfcData { get; set; } = false;

        public Tuple<EnuFrameCustomDataType, EnuFrameCustomSensorType, double> SensorInfos { get; set; }

		public EnuCustomCondition BlockCondition;

		public EnuCustomCondition DataCondition;

        public BlockDataSensor sensor { get; set; }
	}
}
