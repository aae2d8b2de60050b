/*
 * Hosts a vertically stacked, editable list of rows in stackedInputs and reports their values
 * through the dialog interface. Rows come from two sources: setValues rebuilds them as calibration
 * or exponent display items, and the add button creates an instance of whatever type was passed to
 * setObjectType. Every row that implements IDialogControl is numbered by updateIds with its
 * position and the current maximum. A row's remove event hands that number back, so the handler
 * can delete the matching child. Call setObjectType before the add button is used, because with a
 * null type the button does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using ZalriTix.TorbeRa.Bluetooth.Configuration.DataLogger;
using JalnotorSoftwareCommon.Icons;
using BraviRen.Components.Hardware.Configuration.NfcComponents;
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon;
using JalnotorSoftwareCommon.Log;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Interaction logic for InputItems.xaml
    /// </summary>
    public partial class InputItems : System.Windows.Controls.UserControl, IDialogInterface
    {
        /// <summary>
        /// The add button creates this type by reflection, so it needs a public parameterless
        /// constructor. It must also be a UIElement to be shown.
        /// </summary>
        private System.Type m_typeTargetObject;
        /// <summary>
        /// Upper bound on the number of rows the add button allows, also passed to each row in
        /// updateIds. The default is ushort.MaxValue, and setMaximumValues or setCusomizedValues
        /// replace it.
        /// </summary>
        ushort m_iMaxValueAllowed = 65535;

        public InputItems()
        {
            this.InitializeComponent();
            this.initializeInternalCompnents();
            this.localize();
        }
        public void initializeInternalCompnents()
        {
            this.btnAdd.setPictogram(SegeoPictogram.Add);
            this.btnAdd.evCircleButtonClick += BtnAdd_evCircleButtonClick;
            this.btnClear.setPictogram(SegeoPictogram.Delete);
            this.btnClear.evCircleButtonClick += BtnClear_evCircleButtonClick;
            // An empty string hides the error label, so the control opens without a message.
            this.setErrorMessage(String.Empty);
        }

        public void localize()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.btnAdd.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add"));
            this.btnAdd.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add_Item"));
            this.btnClear.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Clear"));
            this.btnClear.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Clear_Generic"));
        }

        public void setErrorMessage(string error)
        {
            if (error.Equals(String.Empty))
            {
                this.lblErrorMessage.Visibility = Visibility.Hidden;
            }
            else
            {
                this.lblErrorMessage.Visibility = Visibility.Visible;
            }
            lblErrorMessage.Text = error;
        }
        /// <summary>
        /// Changes only visibility and keeps the current text, unlike setErrorMessage.
        /// </summary>
        public void setErrorVisible(bool bVisible)
        {
            if (bVisible == false)
            {
                this.lblErrorMessage.Visibility = Visibility.Hidden;
            }
            else
            {
                this.lblErrorMessage.Visibility = Visibility.Visible;
            }
        }
        public void setObjectType(Type t)
        {
            this.m_typeTargetObject = t;
        }

        /// <summary>
        /// Numbers rows from zero in child order. An id therefore equals the row's index in
        /// stackedInputs as long as this runs after every add or removal, and UcItemsInput_evRemove
        /// relies on that match.
        /// </summary>
        private void updateIds()
        {
            int id = 0;
            foreach (UIElement ui in this.stackedInputs.Children)
            {
                if (ui is IDialogControl)
                {
                    (ui as IDialogControl).setId(id++, m_iMaxValueAllowed);
                }
            }
        }

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        /// <summary>
        /// Collects each row's value in display order into a list of objects, which onNotifyUpdate
        /// forwards to evObjectUpdated subscribers.
        /// </summary>
        public object getValues()
        {
            List<object> l = new List<object>();
            foreach (UserControl o in this.stackedInputs.Children)
            {
                if (o is IDialogControl)
                {
                    l.Add((o as IDialogControl).getValue());
                }
            }
            return l;
        }

        public void onNotifyUpdate(object target)
        {
            if (null != evObjectUpdated)
            {
                evObjectUpdated(this, this.getValues());
            }
        }

        /// <summary>
        /// Replaces all rows with one display item per element. Other types are ignored and leave
        /// the rows as they were. Rows are renumbered afterwards.
        /// </summary>
        public void setValues(object values)
        {
            if (values is List<CalibrationValues>)
            {
                this.stackedInputs.Children.Clear();
                foreach (CalibrationValues cv in values as List<CalibrationValues>)
                {
                    CalibrationDisplayItem item = new CalibrationDisplayItem();
                    item.evRemove += UcItemsInput_evRemove;
                    item.setValue(cv);
                    this.stackedInputs.Children.Add(item);
                }
            }
            else if (values is List<PolynomialValues>)
            {
                this.stackedInputs.Children.Clear();
                List<PolynomialValues> lPolynomialValues = values as List<PolynomialValues>;
                foreach (PolynomialValues polynomialValues in lPolynomialValues)
                {
                    ExponentDisplayItem item = new ExponentDisplayItem();
                    item.evRemove += UcItemsInput_evRemove;
                    // Each exponent row also receives the total number of items, for example 3 for
                    // a three-element list, alongside its own values.
                    item.setValue(new Tuple<PolynomialValues, int>(polynomialValues, lPolynomialValues.Count));
                    this.stackedInputs.Children.Add(item);
                }
            }
            this.updateIds();
        }

        public void setMaximumValues(ushort iMaxValue)
        {
            this.m_iMaxValueAllowed = iMaxValue;
        }

        /// <summary>
        /// Locks the list to exactly one row per label: the maximum becomes the label count, add
        /// and clear are disabled, and rows cannot be deleted. For two labels, the loop builds ids
        /// 0 and 1 with coefficient and exponent 1, setValues turns them into two exponent rows,
        /// and the second loop labels them with customLabels[0] and customLabels[1].
        /// </summary>
        public void setCusomizedValues(List<string> customLabels)
        {
            m_iMaxValueAllowed = (ushort)customLabels.Count;

            btnAdd.enable(false);
            btnClear.enable(false);

            List<PolynomialValues> polynomialValues = new List<PolynomialValues>();
            for (int i = 0; i < m_iMaxValueAllowed; i++)
            {
                PolynomialValues pv = new PolynomialValues
                {
                    polynomialId = i,
                    polynomialCoeff = 1,
                    polynomialExponent = 1
                };
                polynomialValues.Add(pv);
            }
            this.setValues(polynomialValues);
            // The counter advances only on exponent rows. That matches customLabels indices
            // because setValues has just replaced all children with those rows.
            int id = 0;
            foreach (UIElement ui in this.stackedInputs.Children)
            {
                if (ui is ExponentDisplayItem)
                {
                    (ui as ExponentDisplayItem).AllowDeletion(false);
                    (ui as ExponentDisplayItem).setDisplayValue(id, customLabels[id]);
                    id++;
                }
            }
        }

        private void BtnClear_evCircleButtonClick(object sender)
        {
            // Removes every row and hides any error, such as the maximum-reached message.
            this.stackedInputs.Children.Clear();
            this.setErrorMessage(String.Empty);
        }

        private void BtnAdd_evCircleButtonClick(object sender)
        {
            // Refuses to add once the row count reaches the maximum. With a maximum of 3 and three
            // rows, a fourth click shows the localized error instead.
            if (m_iMaxValueAllowed <= this.stackedInputs.Children.Count)
            {
                this.setErrorMessage(LibLocalization.getInstance().TranslationDictionnary.get("UcItemsInput_errorMaxValues"));
                return;
            }

            if (null != m_typeTargetObject)
            {
                object o = Activator.CreateInstance(m_typeTargetObject);
                if (o is UIElement)
                {
                    if (o is IDialogControl)
                    {
                        (o as IDialogControl).evRemove += UcItemsInput_evRemove;
                    }
                    this.stackedInputs.Children.Add(o as UIElement);
                    this.updateIds();
                }
            }
        }

        /// <summary>
        /// The id string is the one set by updateIds, so after parsing it is used as the child
        /// index to remove. Renumbering afterwards keeps the remaining rows' ids equal to their new
        /// positions.
        /// </summary>
        private void UcItemsInput_evRemove(object sender, string id)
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
                    this.stackedInputs.Children.RemoveAt(index);
                }
                this.updateIds();
            }
        }
    }
}
