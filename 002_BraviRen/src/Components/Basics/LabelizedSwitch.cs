/*
 * Puts a label in a stretching star column and a CheckBox in an auto-sized column, so the check
 * box sits at the right edge at its own width. The switch state is written and read through the
 * CheckBox's IsChecked.
 */
namespace BraviRen.Components.Basics
{
    using BraviRen.Tools;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A label beside an on/off switch (a check box).
    /// </summary>
    public class LabelizedSwitch : UserControl
    {
        private readonly Label m_label = new Label();
        private readonly CheckBox m_switch = new CheckBox();

        public LabelizedSwitch()
        {
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            // Auto sizes the column to the check box, and the star column before it takes all the
            // remaining width.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            m_label.VerticalAlignment = VerticalAlignment.Center;
            m_switch.Margin = new Thickness(5);
            m_switch.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetColumn(m_switch, 1);
            grid.Children.Add(m_label);
            grid.Children.Add(m_switch);
            this.Content = grid;
        }

        public void setDisplayLabel(string label)
        {
            m_label.Content = label;
        }

        public void setSwitchState(bool state)
        {
            m_switch.IsChecked = state;
        }

        public bool getSwitchState()
        {
            // IsChecked is a nullable bool, so comparing with true reads both null and false as
            // off.
            return m_switch.IsChecked == true;
        }

        public void updateUserTheme(UITheme uitheme)
        {
            m_label.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            // Only the foregrounds are themed; backgrounds keep their defaults.
            m_switch.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
