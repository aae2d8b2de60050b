namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    using BraviRen.Components.Basics;
    using JalnotorSoftwareCommon.Icons;
    using JalnotorSoftwareCommon.Interfaces;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// One row of a dialog list: its id, its fields, and a delete button that raises evRemove with
    /// the id (the row's position in its list, as set by setId).
    /// </summary>
    public abstract class DisplayItemBase : UserControl, IDialogControl
    {
        public event RemoveEventHandler evRemove;

        protected int m_id = 0;
        protected readonly Label m_label = new Label();
        protected readonly StackPanel m_fields = new StackPanel() { Orientation = Orientation.Horizontal };
        protected readonly CircleButton m_btnDelete = new CircleButton();

        protected DisplayItemBase()
        {
            DockPanel panel = new DockPanel();
            m_label.MinWidth = 40;
            m_label.VerticalAlignment = VerticalAlignment.Center;
            m_btnDelete.setPictogram(SegeoPictogram.Delete);
            m_btnDelete.evCircleButtonClick += (s) => this.evRemove?.Invoke(this, m_id.ToString());
            DockPanel.SetDock(m_label, Dock.Left);
            DockPanel.SetDock(m_btnDelete, Dock.Right);
            panel.Children.Add(m_label);
            panel.Children.Add(m_btnDelete);
            panel.Children.Add(m_fields);
            this.Content = panel;
        }

        /// <summary>
        /// max is the list's limit (-1 for none); the row shows only its id.
        /// </summary>
        public virtual void setId(int id, int max)
        {
            m_id = id;
            m_label.Content = id.ToString();
        }

        public abstract object getValue();

        public abstract void setValue(object value);

        protected static TextBox addField(StackPanel fields, string hint)
        {
            TextBox box = new TextBox() { MinWidth = 80, Margin = new Thickness(5), ToolTip = hint, VerticalAlignment = VerticalAlignment.Center };
            fields.Children.Add(box);
            return box;
        }
    }
}
