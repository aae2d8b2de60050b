namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using ZalriTix.TorbeRa.Bluetooth.Configuration.DataLogger;

    /// <summary>
    /// One polynomial term of a data-logger conversion: coefficient and exponent.
    /// </summary>
    public class ExponentDisplayItem : DisplayItemBase
    {
        private readonly TextBox m_coeff;
        private readonly TextBox m_exponent;
        private string m_displayLabel = null;

        public ExponentDisplayItem()
        {
            m_coeff = addField(m_fields, "polynomialCoeff");
            m_exponent = addField(m_fields, "polynomialExponent");
        }

        /// <summary>
        /// Takes a Tuple of the PolynomialValues and the count of terms in its list; other values
        /// are ignored.
        /// </summary>
        public override void setValue(object value)
        {
            if (value is Tuple<PolynomialValues, int>)
            {
                Tuple<PolynomialValues, int> t = value as Tuple<PolynomialValues, int>;
                setId(t.Item1.polynomialId, t.Item2);
                m_coeff.Text = t.Item1.polynomialCoeff.ToString();
                m_exponent.Text = t.Item1.polynomialExponent.ToString();
            }
        }

        /// <summary>
        /// A row with a label set by setDisplayValue keeps showing that label.
        /// </summary>
        public override void setId(int id, int max)
        {
            base.setId(id, max);
            if (m_displayLabel != null)
                m_label.Content = m_displayLabel;
        }

        /// <summary>
        /// Gives the row its id and a text shown in place of the id.
        /// </summary>
        public void setDisplayValue(int id, string label)
        {
            m_displayLabel = label;
            setId(id, -1);
        }

        /// <summary>
        /// Shows or hides the delete button.
        /// </summary>
        public void AllowDeletion(bool bAllow)
        {
            m_btnDelete.Visibility = bAllow ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The term with the row's id; a field that is not a whole number gives 0.
        /// </summary>
        public override object getValue()
        {
            int coeff, exponent;
            int.TryParse(m_coeff.Text, out coeff);
            int.TryParse(m_exponent.Text, out exponent);
            return new PolynomialValues() { polynomialId = m_id, polynomialCoeff = coeff, polynomialExponent = exponent };
        }
    }
}
