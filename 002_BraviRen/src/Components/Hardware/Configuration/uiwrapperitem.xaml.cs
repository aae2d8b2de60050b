/*
 * Presents one technology's settings as a stack of collapsible sections and reads them back.
 * update rebuilds stackedSections with one ExpanderContainer per SectionSettings. Each expander
 * hosts a UIWrapperItemSection filled from that section. The technology key and override flag are
 * kept in fields because no control shows them. get walks the same children in order and asks each
 * hosted section for its SectionSettings. Theme changes are pushed to existing children and
 * remembered for sections built later.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Dialog;
using BraviRen.Tools;
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon.Log;
using JalnotorSoftwareCommon.Model.Themes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Hardware.Configuration
{
    /// <summary>
    /// Interaction logic for UIWrapperItem.xaml
    /// </summary>
    public partial class UIWrapperItem : UserControl, IUserTheme, IUserControlBase
    {
        /// <summary>
        /// Theme given to the expanders and sections that update creates; it is replaced on each
        /// updateUserTheme call, so later rebuilds use the latest theme.
        /// </summary>
        private UITheme m_currentUiTheme = new UserTheme().main;


        /// <summary>
        /// Owner window (for modality). Can be null.
        /// </summary>
        private Window m_owner = null;

        /// <summary>
        /// Held only so get can copy it back into the TechnologySettings it builds, together with
        /// the override flag below.
        /// </summary>
        private string m_keyTechnology = string.Empty;
        private bool m_bOverrideJalnotorSection = false;

        public UIWrapperItem(Window parent = null)
        {
            // Must run first, because the calls below use gridMain and stackedSections, which
            // exist only after the XAML is loaded.
            InitializeComponent();
            m_owner = parent;

            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridMain.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);
            // Only children implementing IUserTheme are rethemed; other children are skipped.
            foreach (UIElement uiE in stackedSections.Children)
            {
                if (uiE is IUserTheme)
                {
                    (uiE as IUserTheme).updateUserTheme(uitheme);
                }
            }

            m_currentUiTheme = new UITheme(uitheme);
        }

        public bool update(TechnologySettings settings)
        {
            try
            {
                // Earlier sections are discarded, so a second update shows only the second
                // settings. If an exception occurs midway, it is logged and false is returned, and
                // the expanders added so far stay in place.
                stackedSections.Children.Clear();
                m_keyTechnology = settings.technology;
                m_bOverrideJalnotorSection = settings.bOverrideJalnotorSection;

                foreach (SectionSettings uiS in settings.settings)
                {
                    ExpanderContainer expander = new ExpanderContainer();
                    expander.updateUserTheme(m_currentUiTheme);
                    expander.setTitles(uiS.SectionKey, uiS.SectionDisplayUserValue);
                    expander.updateUserTheme(m_currentUiTheme);

                    // The section gets the same owner window, so dialogs it opens are modal to it.
                    // It is themed before it is filled.
                    UIWrapperItemSection section = new UIWrapperItemSection(m_owner);
                    section.updateUserTheme(m_currentUiTheme);
                    section.update(uiS);
                    expander.addUIElement(section);

                    stackedSections.Children.Add(expander);
                }
                return true;
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(e);
                return false;
            }
        }

        public TechnologySettings get()
        {
            TechnologySettings settings = new TechnologySettings();
            settings.technology = m_keyTechnology;
            settings.bOverrideJalnotorSection = m_bOverrideJalnotorSection;
            settings.settings = new List<SectionSettings>();

            foreach (UIElement uiE in stackedSections.Children)
            {
                // Only the first element of a non-empty expander is read, which matches the single
                // section that update places in each expander; output order follows the order of
                // the children.
                if (uiE is ExpanderContainer && (uiE as ExpanderContainer).getCurrentUIElements().Count > 0)
                {
                    if ((uiE as ExpanderContainer).getCurrentUIElements()[0] is UIWrapperItemSection)
                    {
                        UIWrapperItemSection wrapper = (uiE as ExpanderContainer).getCurrentUIElements()[0] as UIWrapperItemSection;

                        SectionSettings uiS = wrapper.get();
                        settings.settings.Add(uiS);
                    }
                }
            }
            return settings;
        }
    }
}
