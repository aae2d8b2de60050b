namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// One LoRa sensor of a tag, by name.
    /// </summary>
    public class LoraSensorsDisplayItem : DisplayItemBase
    {
        private readonly TextBlock m_name = new TextBlock() { Margin = new Thickness(5), VerticalAlignment = VerticalAlignment.Center };

        public LoraSensorsDisplayItem()
        {
            m_fields.Children.Add(m_name);
        }

        /// <summary>
        /// Takes the sensor name; other values are shown as their text.
        /// </summary>
        public override void setValue(object value)
        {
            m_name.Text = value?.ToString();
        }

        public override object getValue()
        {
            return m_name.Text;
        }
    }
}
