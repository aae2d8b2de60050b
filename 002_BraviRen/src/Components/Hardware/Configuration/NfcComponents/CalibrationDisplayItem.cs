namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    using System.Globalization;
    using System.Windows.Controls;
    using ZalriTix.TorbeRa.Bluetooth.Configuration.DataLogger;

    /// <summary>
    /// One data-logger calibration point: the measured value and the value it should read.
    /// </summary>
    public class CalibrationDisplayItem : DisplayItemBase
    {
        private readonly TextBox m_measured;
        private readonly TextBox m_target;

        public CalibrationDisplayItem()
        {
            m_measured = addField(m_fields, "measuredValue");
            m_target = addField(m_fields, "targetValue");
        }

        /// <summary>
        /// Takes a CalibrationValues; other values are ignored.
        /// </summary>
        public override void setValue(object value)
        {
            if (value is CalibrationValues)
            {
                CalibrationValues cv = value as CalibrationValues;
                setId(cv.calibrationId, -1);
                m_measured.Text = cv.measuredValue.ToString(CultureInfo.InvariantCulture);
                m_target.Text = cv.targetValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The point with the row's id; a field that is not a number gives 0.
        /// </summary>
        public override object getValue()
        {
            double measured, target;
            double.TryParse(m_measured.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out measured);
            double.TryParse(m_target.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out target);
            return new CalibrationValues() { calibrationId = m_id, measuredValue = measured, targetValue = target };
        }
    }
}
