/*
 * Lets the user edit the ten colours of one UITheme, each in its own colour-picker control. The
 * constructor builds the XAML tree, caps each picker's width, styles the pickers with a default
 * theme, and then sets their translated labels. The class keeps two separate roles apart.
 * updateUserTheme only changes how the pickers look, while updateDisplaytUserTheme loads colour
 * values into them for editing. getUserTheme reads those edited values back into a new UITheme,
 * using the same field-to-picker pairing as updateDisplaytUserTheme so that a load followed by a
 * read returns the same colours.
 */
namespace BraviRen.Components.Basics
{
    using BraviRen.Components.Labelized;
    using BraviRen.Components.Tools;
    using BraviRen.Tools;
    using JalnotorSoftwareCommon.Interfaces;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Logique d'interaction pour UIThemeDefinition.xaml
    /// </summary>
    public partial class UIThemeDefinition : UserControl, IUserControlBase ,IUserTheme
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public UIThemeDefinition()
        {
            // InitializeComponent must run first, because the named pickers used by the next two
            // calls are created by it and are null before it runs.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #endregion
        
        #region Interface

        /// <summary>
        /// initializeInternalComponents
        /// </summary>
        public void initializeInternalComponents()
        {
            GuiConstants.setComponentMaxWidth(this.colorBackground);
            GuiConstants.setComponentMaxWidth(this.colorBackgroundEmpty);
            GuiConstants.setComponentMaxWidth(this.colorTextMain);
            GuiConstants.setComponentMaxWidth(this.colorTextSubtitle);
            GuiConstants.setComponentMaxWidth(this.colorTextInput);
            GuiConstants.setComponentMaxWidth(this.colorHoverEffect);
            GuiConstants.setComponentMaxWidth(this.colorLevelError);
            GuiConstants.setComponentMaxWidth(this.colorLevelExceptions);
            GuiConstants.setComponentMaxWidth(this.colorLevelInformation);
            GuiConstants.setComponentMaxWidth(this.colorTextWarning);
            // Gives the pickers the styling of a fresh UserTheme's main part, so they have colours
            // before any caller pushes a real theme. This changes only their look, not the values
            // being edited.
            this.updateUserTheme(new UserTheme());
        }

        /// <summary>
        /// localizeComponents
        /// </summary>
        public void localizeComponents()
        {
            // Points the dictionary returned by getInstance at the current thread's culture name
            // before any lookup, so every label below uses that locale.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            this.colorBackground.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcDisplaySection_colorBackground"));
            this.colorBackgroundEmpty.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcDisplaySection_colorBackgroundEmpty"));
            this.colorTextMain.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcDisplaySection_colorTextMain"));
            this.colorTextSubtitle.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcDisplaySection_colorTextSubtitle"));
            this.colorTextInput.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcDisplaySection_colorTextInput"));
            this.colorHoverEffect.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcDisplaySection_colorHoverEffect"));
            this.colorLevelError.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcDisplaySection_colorLevelError"));
            this.colorLevelExceptions.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcDisplaySection_colorLevelExceptions"));
            this.colorLevelInformation.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcDisplaySection_colorLevelInformation"));
            this.colorTextWarning.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcDisplaySection_colorTextWarning"));
            
        }

        /// <summary>
        /// updateUserTheme
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the UserTheme styles this panel; its other parts are ignored
            // here.
            this.updateUserTheme(theme.main);
        }

        /// <summary>
        /// updateUserTheme
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Every picker gets the same UITheme for its own appearance. The colour values the
            // user is editing are not touched.
            this.colorBackground.updateUserTheme(uitheme);
            this.colorBackgroundEmpty.updateUserTheme(uitheme);
            this.colorTextMain.updateUserTheme(uitheme);
            this.colorTextSubtitle.updateUserTheme(uitheme);
            this.colorTextInput.updateUserTheme(uitheme);
            this.colorHoverEffect.updateUserTheme(uitheme);
            this.colorLevelError.updateUserTheme(uitheme);
            this.colorLevelExceptions.updateUserTheme(uitheme);
            this.colorLevelInformation.updateUserTheme(uitheme);
            this.colorTextWarning.updateUserTheme(uitheme);
        }

        /// <summary>
        /// updateDisplaytUserTheme
        /// </summary>
        /// <param name="theme"></param>
        public void updateDisplaytUserTheme(UITheme theme)
        {
            // Each picker is paired with one UITheme field. Some names differ: colorTextWarning
            // holds level_warning and colorLevelExceptions holds level_exception. getUserTheme
            // must keep the same pairing, or colours would move to a different field on a load and
            // save round trip.
            this.colorBackground.setColor(theme.background);
            this.colorBackgroundEmpty.setColor(theme.background_empty_components);
            this.colorTextMain.setColor(theme.text_main);
            this.colorTextSubtitle.setColor(theme.text_subtitle);
            this.colorTextInput.setColor(theme.text_input);
            this.colorHoverEffect.setColor(theme.hover_effect);
            this.colorLevelError.setColor(theme.level_error);
            this.colorLevelExceptions.setColor(theme.level_exception);
            this.colorLevelInformation.setColor(theme.level_information);
            this.colorTextWarning.setColor(theme.level_warning);
        }

        /// <summary>
        /// getUserTheme
        /// </summary>
        /// <returns></returns>
        public UITheme getUserTheme()
        {

            // A new UITheme is built rather than changing one the caller owns. Any UITheme field
            // not assigned below keeps whatever the parameterless constructor gives it.
            UITheme t = new UITheme();
            t.background = this.colorBackground.getColor();
            t.background_empty_components = this.colorBackgroundEmpty.getColor();
            t.text_main = this.colorTextMain.getColor();
            t.text_subtitle = this.colorTextSubtitle.getColor();
            t.hover_effect = this.colorHoverEffect.getColor();
            t.level_error = this.colorLevelError.getColor();
            t.level_exception = this.colorLevelExceptions.getColor();
            t.text_input = this.colorTextInput.getColor();
            t.level_information = this.colorLevelInformation.getColor();
            t.level_warning = this.colorTextWarning.getColor();
            return t;
        }
        
        #endregion
    }
}
