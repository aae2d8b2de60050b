/*
 * Lays out a label and a ComboBox in two equal star columns of a Grid. The ComboBox's
 * SelectionChanged is forwarded as evSelectionChanged, carrying the ComboBox's SelectedItem. Items
 * are added as plain strings by addValues, which is why getSelectedValue's string cast matches
 * them. setSelectedIndex goes through the same ComboBox selection, so a change of index made in
 * code also raises evSelectionChanged.
 */
namespace BraviRen.Components.Basics
{
    using BraviRen.Tools;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    public delegate void LabelizedComboboxSelectionChangedEventHandler(object sender, object item);

    /// <summary>
    /// A label beside a combo box of strings; evSelectionChanged gives the newly selected item.
    /// </summary>
    public class LabelizedCombobox : UserControl
    {
        public event LabelizedComboboxSelectionChangedEventHandler evSelectionChanged;

        private readonly Label m_label = new Label();
        private readonly ComboBox m_combobox = new ComboBox();

        public LabelizedCombobox()
        {
            Grid grid = new Grid();
            // Two 1* columns split the width evenly: at 400 units wide, the label and the combo
            // box get 200 each.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            m_label.VerticalAlignment = VerticalAlignment.Center;
            m_combobox.Margin = new Thickness(5);
            m_combobox.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetColumn(m_combobox, 1);
            grid.Children.Add(m_label);
            grid.Children.Add(m_combobox);
            this.Content = grid;
            // The item is null when the selection is cleared, for example after
            // setSelectedIndex(-1), so handlers must accept null.
            m_combobox.SelectionChanged += (s, e) => this.evSelectionChanged?.Invoke(this, m_combobox.SelectedItem);
        }

        public void setDisplayLabel(string label)
        {
            m_label.Content = label;
        }

        /// <summary>
        /// Appends the values after the items already there.
        /// </summary>
        public void addValues(List<string> values)
        {
            foreach (string v in values)
                m_combobox.Items.Add(v);
        }

        public void setSelectedIndex(int index)
        {
            // -1 clears the selection, after which getSelectedValue returns null.
            m_combobox.SelectedIndex = index;
        }

        /// <summary>
        /// The selected string, or null when nothing is selected.
        /// </summary>
        public string getSelectedValue()
        {
            return m_combobox.SelectedItem as string;
        }

        public void updateUserTheme(UITheme uitheme)
        {
            m_label.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            // The combo box text uses text_input while the label uses text_main; no background is
            // set, so the ComboBox keeps its own.
            m_combobox.Foreground = ColorAdapter.getBrush(uitheme.text_input);
        }
    }
}
