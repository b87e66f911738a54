using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Business;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// Pagina per la configurazione dei parametri di sistema.
    /// </summary>
    public partial class Generic_System : WebPage
    {
        #region Overrides

        /// <summary>
        /// Business function Id.
        /// </summary>
        protected override int BusinessFunctionId { get { return 6; } }

        /// <summary>
        /// Imposta il titolo della pagina.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.GENERIC_SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.SYSTEM));
        }

        /// <summary>
        /// Imposta le immagini della pagina.
        /// </summary>
        protected override void SetImages()
        {
        }
        
        /// <summary>
        /// Imposta etichette della pagina.
        /// Chiamato da Page_Load.
        /// </summary>
        protected override void SetLabels()
        {
            this.literalLanguagesGroupTitle.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.LANGUAGES));
            this.literalSystemLanguageTitle.Text = SanitizationHelper.Sanitize(this.Translate(GenericSettings.SystemLanguage.TranslationEntry));
            this.literalPortsGroupTitle.Text = SanitizationHelper.Sanitize(this.Translate((short)673));
            this.literalEmailLifeTestGroupTitle.Text = SanitizationHelper.Sanitize(DictionaryConstants.EMAIL_LIFE_TEST[this.CultureCode]);
        }

        #endregion // Overrides

        #region Event handler

        /// <summary>
        /// Gestisce eventi scatenati dalla toolbar.
        /// </summary>
        /// <param name="sender"> Istanza della toolbar. </param>
        /// <param name="ea"> Evento inviato come parametro dalla toolbar. </param>
        private void PageToolbar1_ButtonClick(Object sender, ToolbarEventArgs ea)
        {
            // get all values
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.SavePage:
                    var values = new List<String>();

                    // As on the alarms page, each StoreValue call returns that control's
                    // validation messages, and all of them are collected.
                    values.AddRange(settingsNumberWebServerPort.StoreValue());
                    values.AddRange(settingsNumberPullModeDataTransferPort.StoreValue());
                    values.AddRange(settingsEmailLifeTestInterval.StoreValue());
                    values.AddRange(settingsEmailLifeTestStartingHour.StoreValue());
                    values.AddRange(settingsEmailLifeTestRecipient.StoreValue());

                    // language settings
                    GenericSettings.SystemLanguage.Value = ddlSystemLanguage.SelectedValue;

                    // save only if all values are valid
                    if (values.Count == 0)
                    {
                        // verify if need log
                        UserAction.Instance.Trace(
                                    this.User, // user authentication
                                    UserActivityLoggingType.GeneralSettingsSystem, // log type
                                    UserActivityLoggingMessages.GeneralSettingsSystemsModifyAndSave,  // message
                                    new SettingsSystemInfo(
                                        (String)GenericSettings.SystemLanguage.Value,
                                        settingsNumberWebServerPort.Setting.ToString(),
                                        settingsNumberPullModeDataTransferPort.Setting.ToString(),
                                        settingsEmailLifeTestStartingHour.Setting.ToString(),
                                        settingsEmailLifeTestInterval.Setting.ToString(),
                                        settingsEmailLifeTestRecipient.Setting.ToString())); // attached infos
                    }
                    else
                    {
                        this.GeneralMessage1.Type = GeneralMessageType.Stop;
                        this.GeneralMessage1.Text = this.Translate(DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                    }
                    break;
            }
        }

        #endregion // Event handler

        #region Page event handlers

        /// <summary>
        /// Page load.
        /// </summary>
        /// <param name="sender"> Oggetto chiamante. </param>
        /// <param name="e"> Parametri evento. </param>
        protected void Page_Load(Object sender, EventArgs e)
        {
            // refresh pop up value
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                this.ToolBar1.PageEditCommandsVisible = false;
                this.ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }

            // Insert css reference inside modalpopup 
            PopupStartStop.IncludeModalPopupCss(this.modalPopupCSSLink, this);

            this.SetLabels();
            this.ToolBar1.ButtonClick += this.PageToolbar1_ButtonClick;

            // The language list is rebuilt on every request before LoadValues selects an item.
            // Setting SelectedValue to a value missing from the list would throw.
            Generic_System.InitializeLanguages(this.ddlSystemLanguage);

            this.settingsNumberWebServerPort.Setting = GenericSettings.WebServerPort;
            this.settingsNumberPullModeDataTransferPort.Setting = GenericSettings.DataTransferPullModeServerPort;
            this.settingsEmailLifeTestStartingHour.Setting = GenericSettings.EmailLifeTestStartingHour;
            this.settingsEmailLifeTestInterval.Setting = GenericSettings.EmailLifeTestInterval;
            this.settingsEmailLifeTestRecipient.Setting = GenericSettings.EmailLifeTestRecipient;
            // Whether the e-mail life test panel is shown comes from a setting. The controls
            // inside it are bound either way.
            this.emailLifeTestPanel.Visible = (bool)GenericSettings.EmailLifeTestVisible;

            // Saved values are loaded only on the first request, so a postback keeps what the user
            // typed.
            if (!this.IsPostBack)
            {
                this.LoadValues();
            }

            this.GeneralMessageSystemNeedRestart.Initialize(this.ToolBar1, this.Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT));

            // genera il pulsante e validazione mail
            this.LiteralMailValidator.Text = RecipientsValidationPopup.GenerateMailValidationHtmlButton_ForCallerPage(this);
        }

        #endregion // Page event handlers

        #region Private method

        /// <summary>
        /// Inizializza i tag select fornendo la lista delle lingue disponibili.
        /// </summary>
        /// <param name="targetList"> Tag da inizializzare. </param>
        private static void InitializeLanguages(DropDownList targetList)
        {
            // The list is cleared first so that repeated loads do not duplicate entries. Each item
            // shows the language name, and its value is the culture code that is saved as the
            // system language.
            targetList.Items.Clear();
            targetList.Items.AddRange(Languages.Instance.Items
                .Select(language => new { language = language, cultureCode = DictionaryFacade.GetCultureCodeFromLanguageID(language.LanguageId) })
                .Select(a => new ListItem(a.language.Name, a.cultureCode))
                .ToArray());
        }

        /// <summary>
        /// Carica i valori sui controlli per la visualizzazione.
        /// </summary>
        private void LoadValues()
        {
            // lingua
            this.ddlSystemLanguage.SelectedValue = (String)GenericSettings.SystemLanguage;

            // porte
            this.settingsNumberWebServerPort.LoadValue();
            this.settingsNumberPullModeDataTransferPort.LoadValue();

            // email life test
            this.settingsEmailLifeTestStartingHour.LoadValue();
            this.settingsEmailLifeTestInterval.LoadValue();
            this.settingsEmailLifeTestRecipient.LoadValue();
        }

        #endregion // Private method
    }
}
