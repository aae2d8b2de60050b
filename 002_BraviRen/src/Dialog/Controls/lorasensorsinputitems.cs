/*
 * Lets the user build a list of sensor names by picking from a combo box of available sensors, and
 * shows each chosen name as a removable row. m_instanciedSensors and the rows in stackedSensors
 * are added and removed together, so a row's index is also its name's index in the list. setValues
 * fills the combo box from a SensorsProperties object and adds its populated Sensor1 to Sensor7
 * fields in order. getValues returns the live list field itself, not a copy.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcComponents;
using JalnotorSoftwareCommon.Icons;
using JalnotorSoftwareCommon.Interfaces;
using ZalriTix.TorbeRa.Common.Json;
using static ZalriTix.TorbeRa.Lora.Configuration.TagLora;
using System.Collections.Generic;
namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logica di interazione per LoraSensorsInputItems.xaml
    /// </summary>
    public partial class LoraSensorsInputItems : System.Windows.Controls.UserControl, IDialogInterface
    {
        /// <summary>
        /// Number of fixed sensor slots, Sensor1 through Sensor7, that setValues walks.
        /// </summary>
        const int iMaxSensors = 7;
        #region Attributes
        /// <summary>
        /// Names offered in the combo box, replaced on each setListSensors call.
        /// </summary>
        List<string> m_listFullSensors = new List<string>();
        /// <summary>
        /// Chosen names in display order. Its indices must stay aligned with the stackedSensors
        /// children, or a removal will hit the wrong entry.
        /// </summary>
        List<string> m_instanciedSensors = new List<string>();
        #endregion

        #region Constructor
        public LoraSensorsInputItems()
        {
            this.InitializeComponent();
            this.initializeInternalCompnents();
            this.localize();
        }
        public void initializeInternalCompnents()
        {
            this.btnAddSensor.setPictogram(SegeoPictogram.Add);
            this.btnAddSensor.evCircleButtonClick += BtnAddSensor_evCircleButtonClick;
            this.tbError.Text = string.Empty;
        }

        public void localize()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.btnAddSensor.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add"));
            this.btnAddSensor.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add_Item"));
            this.cbbSensorsAvailable.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("LoraSensorsInputItems_SensorsAvailable"));
        }
        #endregion

        #region Interface functions
        public event NotifyObjectUpdatedEventHandler evObjectUpdated;
        public object getValues()
        {
            return this.m_instanciedSensors;
        }
        public void onNotifyUpdate(object target)
        {
            if (null != evObjectUpdated)
            {
                evObjectUpdated(this, this.getValues());
            }
        }
        public void setValues(object value)
        {
            if (value is SensorsProperties)
            {
                SensorsProperties lss = value as SensorsProperties;
                if (null != lss)
                {
                    if (null != lss.items)
                    {
                        List<string> sensorList = new List<string>();
                        // Each available item is turned into its display string with ToString.
                        foreach (object o in lss.items)
                        {
                            sensorList.Add(o.ToString());
                        }
                        this.setListSensors(sensorList);
                    }

                    // Slots are visited in order, so rows appear as Sensor1, Sensor2 and so on. A
                    // null slot is skipped without leaving a gap. Existing rows are not cleared
                    // first, so a second call appends to them.
                    for (int id = 0; id < iMaxSensors; id++)
                    {
                        if (0 == id && null != lss.Sensor1)
                        {
                            this.addSensor(lss.Sensor1);
                        }
                        else if (1 == id && null != lss.Sensor2)
                        {
                            this.addSensor(lss.Sensor2);
                        }
                        else if (2 == id && null != lss.Sensor3)
                        {
                            this.addSensor(lss.Sensor3);
                        }
                        else if (3 == id && null != lss.Sensor4)
                        {
                            this.addSensor(lss.Sensor4);
                        }
                        else if (4 == id && null != lss.Sensor5)
                        {
                            this.addSensor(lss.Sensor5);
                        }
                        else if (5 == id && null != lss.Sensor6)
                        {
                            this.addSensor(lss.Sensor6);
                        }
                        else if (6 == id && null != lss.Sensor7)
                        {
                            this.addSensor(lss.Sensor7);
                        }
                    	
                    }
                    this.updateIds();
                }
            }
        }
        #endregion
        /// <summary>
        /// Prefers the field's current value and falls back to its init value. When both are null,
        /// nothing is added.
        /// </summary>
        private void addSensor(JsonField field)
        {
            if (null != field)
            {
                if (null != field.value)
                {
                    this.addSensor(field.value.ToString());
                }
                else if (null != field.init)
                {
                    this.addSensor(field.init.ToString());
                }
            }
        }
        /// <summary>
        /// Adds to the list and the rows together to keep them aligned, and clears any error text.
        /// </summary>
        private void addSensor(string sensorName)
        {
            this.m_instanciedSensors.Add(sensorName);
            LoraSensorsDisplayItem loraSensorsDisplayItem = new LoraSensorsDisplayItem();
            loraSensorsDisplayItem.setValue(sensorName);
            loraSensorsDisplayItem.evRemove += Item_evRemoveSensor;
            this.stackedSensors.Children.Add(loraSensorsDisplayItem);
            this.tbError.Text = string.Empty;
        }
        public void setListSensors(List<string> sensors)
        {
            this.m_listFullSensors.Clear();
            foreach (string s in sensors)
            {
                this.m_listFullSensors.Add(s);
            }

            // Selecting index 0 makes the first available name the default pick for the add
            // button.
            cbbSensorsAvailable.addValues(m_listFullSensors);
            cbbSensorsAvailable.setSelectedIndex(0);
        }
        /// <summary>
        /// Gives each row its zero-based position as its id, which the remove handler turns back
        /// into an index. The second argument is -1, where InputItems passes its maximum.
        /// </summary>
        private void updateIds()
        {
            int id = 0;
            foreach (System.Windows.UIElement ui in this.stackedSensors.Children)
            {
                if (ui is IDialogControl)
                {
                    (ui as IDialogControl).setId(id++, -1);
                }
            }
        }
        private void BtnAddSensor_evCircleButtonClick(object sender)
        {
            // A name already in the list is not added again. The comparison is exact and
            // case-sensitive, so picking the same entry twice leaves a single row.
            bool bDoNotAdd = false;
            string strValue = cbbSensorsAvailable.getSelectedValue();
            foreach (string s in this.m_instanciedSensors)
            {
                if (strValue.Equals(s))
                {
                    bDoNotAdd = true;
                    break;
                }
            }
            if (false == bDoNotAdd)
            {
                this.addSensor(strValue);
                this.updateIds();
            }
        }

        /// <summary>
        /// Removes the row and the list entry at the same index, then renumbers so the remaining
        /// ids match their new positions.
        /// </summary>
        private void Item_evRemoveSensor(object sender, string id)
        {
            if (null != id)
            {
                int index = -1;
                try
                {
                    int.TryParse(id, out index);
                }
                catch
                {
                }
                if (-1 != index)
                {
                    this.stackedSensors.Children.RemoveAt(index);
                    this.m_instanciedSensors.RemoveAt(index);
                }
                this.updateIds();
            }
        }
    }
}
