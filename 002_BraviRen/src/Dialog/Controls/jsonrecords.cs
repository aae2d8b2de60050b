/*
 * Collects two text records from the user and validates them as they are typed, either as JSON or,
 * in raw mode, as a hexadecimal byte string. Three radio buttons pick the mode: the first enables
 * both inputs, and the other two enable only the first input. Each mode change relabels the first
 * field and reruns validation. Text edits and file drops feed the same checks, and all of them
 * write to one shared error field, so the last check run decides what is shown. getValues packages
 * both texts and a flag that is false only when raw mode is selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon;
using System.Text.RegularExpressions;
using JalnotorSoftwareCommon.Log;
using BraviRen.Components.Basics;
using System;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logica di interazione per JsonRecords.xaml
    /// </summary>
    public partial class JsonRecords : System.Windows.Controls.UserControl, IUserControlBase, IDialogInterface
    {
        /// <summary>
        /// Accepts between 2 and 1024 characters, each a hexadecimal digit in either case. The
        /// even-length rule is checked separately in isRawBufferValid.
        /// </summary>
        const string STR_CHECK_INPUT = "^[0-9a-fA-F]{2,1024}$";

        public JsonRecords()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            
        }
        /// <summary>
        /// Clearing the error field first hides it before any input exists. The text and radio
        /// handlers are then wired, so every later edit or mode change revalidates.
        /// </summary>
        public void initializeInternalComponents()
        {
            updateErrorField(String.Empty);
            tbInput1stJsonRecord.TextChanged += TbInput1stJsonRecord_TextChanged;
            tbInput2ndJsonRecord.TextChanged += TbInput2ndJsonRecord_TextChanged;

            this.rbJsonLess300.Checked += Rb_Checked;
            

            this.rbJsonMore400Json.Checked += Rb_Checked;
           

            this.rbJsonMore400Raw.Checked += Rb_Checked;
        }

        /// <summary>
        /// The sender is matched by its Name rather than by reference, so each radio button must
        /// keep a distinct name.
        /// </summary>
        private void Rb_Checked(object sender, RoutedEventArgs e)
        {
            if( sender is RadioButton)
            {
                if ((sender as RadioButton).Name.Equals(this.rbJsonLess300.Name))
                {
                    this.tbJson1stRecord.Text = LibLocalization.getInstance().TranslationDictionnary.get("JsonRecords_1st_records");
                    this.tbInput1stJsonRecord.IsEnabled = true;
                    this.tbInput2ndJsonRecord.IsEnabled = true;

                    // Both checks write the same error field, so when the second record is
                    // non-empty its result replaces the first record's result.
                    this.checkFirstJsonRecord();
                    this.checkSecondJsonRecord();
                }
                else if ((sender as RadioButton).Name.Equals(this.rbJsonMore400Json.Name))
                {
                    this.tbJson1stRecord.Text = LibLocalization.getInstance().TranslationDictionnary.get("JsonRecords_1st_records");
                    this.tbInput1stJsonRecord.IsEnabled = true;
                    this.tbInput2ndJsonRecord.IsEnabled = false;

                    this.checkFirstJsonRecord();
                }
                else if ((sender as RadioButton).Name.Equals(this.rbJsonMore400Raw.Name))
                {
                    this.tbJson1stRecord.Text = LibLocalization.getInstance().TranslationDictionnary.get("RawRecords_1st_records");
                    this.tbInput1stJsonRecord.IsEnabled = true;
                    this.tbInput2ndJsonRecord.IsEnabled = false;

                    this.checkFirstJsonRecord();
                }
            }
        }

        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.tbJson1stRecord.Text = LibLocalization.getInstance().TranslationDictionnary.get("JsonRecords_1st_records");
            this.tbJson2ndRecord.Text = LibLocalization.getInstance().TranslationDictionnary.get("JsonRecords_2nd_records");
            this.rbJsonLess300.Content = LibLocalization.getInstance().TranslationDictionnary.get("rbJsonLess300");
            this.rbJsonMore400Json.Content = LibLocalization.getInstance().TranslationDictionnary.get("rbJsonMore400Json");
            this.rbJsonMore400Raw.Content = LibLocalization.getInstance().TranslationDictionnary.get("rbJsonMore400Raw");
        }

        #region Interface functions
        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public object getValues()
        {
            // The third item is true unless the raw-mode radio button is checked, so both JSON
            // modes report true.
            return new Tuple<string, string, bool>(tbInput1stJsonRecord.Text, tbInput2ndJsonRecord.Text, !rbJsonMore400Raw.IsChecked.Value);
        }

        public void onNotifyUpdate(object target)
        {
            if (null != evObjectUpdated)
            {
                evObjectUpdated(this, this.getValues());
            }
        }

        /// <summary>
        /// Takes no input; the fields are filled only by typing or by dropping a file.
        /// </summary>
        public void setValues(object values) { }
        #endregion

        #region Data Validation
        /// <summary>
        /// An empty message hides the field but leaves its previous text in place. A later
        /// non-empty message sets new text before the field is shown again.
        /// </summary>
        void updateErrorField(string error)
        {
            if (error.Equals(String.Empty))
            {
                this.tbErrorMessage.Visibility = Visibility.Hidden;
            }
            else
            {
                this.tbErrorMessage.Visibility = Visibility.Visible;
                this.tbErrorMessage.Text = error;
            }
        }

        #region RAW
        /// <summary>
        /// Requires both the pattern match and an even length, so the characters pair into bytes.
        /// For example, "0a1b" passes, "0a1" fails on length, and a string longer than 1024
        /// characters fails the pattern.
        /// </summary>
        bool isRawBufferValid(string strInput)
        {
            bool bRes = true;
            Regex rg = new Regex(STR_CHECK_INPUT);
            if (false == rg.Match(strInput).Success)
            {
                bRes = false;
            }

            if (strInput.Length % 2 == 1)
            {
                bRes = false;
            }
            return bRes;
        }
        #endregion

        #region JSON
        bool IsValidJson(string strInput)
        {
            // Trimming lets surrounding whitespace pass. The bracket test then limits input to an
            // object or array before JToken.Parse is tried, so a bare value such as 42 is rejected
            // without parsing.
            strInput = strInput.Trim();
            if ((strInput.StartsWith("{") && strInput.EndsWith("}")) || //For object
            (strInput.StartsWith("[") && strInput.EndsWith("]"))) //For array
            {
                // Parse failures are logged and reported as invalid rather than thrown, so a user
                // who is typing only sees the error field.
                try
                {
                    var obj = JToken.Parse(strInput);
                    return true;
                }
                catch (JsonReaderException jex)
                {
                    //Exception in parsing json
                    LoggerHandler.getInstance().Logger.add(new LogItem(jex));
                    return false;
                }
                catch (Exception ex) //some other exception
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Validates the first input according to the current mode. An empty box leaves the error
        /// field untouched, so a message from an earlier check can stay visible after the text is
        /// cleared.
        /// </summary>
        void checkFirstJsonRecord()
        {
            // RAW CASE
            if (this.rbJsonMore400Raw.IsChecked.Value)
            {
                if (false == this.tbInput1stJsonRecord.Text.Equals(String.Empty))
                {
                    if (false == isRawBufferValid(tbInput1stJsonRecord.Text))
                    {
                        updateErrorField(LibLocalization.getInstance().TranslationDictionnary.get("RawRecords_Error_1st_records"));
                    }
                    else
                    {
                        updateErrorField(String.Empty);
                    }
                }
            }
            // JSON CASE
            else
            {
                if (false == this.tbInput1stJsonRecord.Text.Equals(String.Empty))
                {
                    if (false == IsValidJson(tbInput1stJsonRecord.Text))
                    {
                        updateErrorField(LibLocalization.getInstance().TranslationDictionnary.get("JsonRecords_Error_1st_records"));
                    }
                    else
                    {
                        updateErrorField(String.Empty);
                    }
                }
            }
        }
        /// <summary>
        /// Always checks as JSON, whatever mode is selected. An empty box leaves the error field as
        /// it was.
        /// </summary>
        void checkSecondJsonRecord()
        {
            if (false == this.tbInput2ndJsonRecord.Text.Equals(String.Empty))
            {
                if (false == IsValidJson(tbInput2ndJsonRecord.Text))
                {
                    updateErrorField(LibLocalization.getInstance().TranslationDictionnary.get("JsonRecords_Error_2nd_records"));
                }
                else
                {
                    updateErrorField(String.Empty);
                }
            }
        }
        private void TbInput2ndJsonRecord_TextChanged(object sender, TextChangedEventArgs e)
        {
            checkSecondJsonRecord();
        }
        private void TbInput1stJsonRecord_TextChanged(object sender, TextChangedEventArgs e)
        {
            checkFirstJsonRecord();
        }
        /// <summary>
        /// Accepts dropped files whose path contains "json" anywhere. Each match replaces the text
        /// box's content, so with several matching files the last one wins. Setting Text fires
        /// TextChanged, which validates the new content.
        /// </summary>
        private void TbInputJsonRecord_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                foreach (string s in files)
                {
                    if (s.Contains("json"))
                    {
                        string strFileContent = File.ReadAllText(s);
                        if (sender is TextBox)
                        {
                            (sender as TextBox).Text = strFileContent;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
