/*
 * User control with a profile list and a column-count list that signals its host page whenever the
 * choice may have changed. The host must pass the data in with SetDto before the control loads. On
 * the first request that data fills both lists and the profile is restored from a cookie. On
 * postbacks the current profile is written back to that cookie. FilterChanged is raised at the end
 * of every Page_Load and again when either list changes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Profiles;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using Dalvato.Go.Presentation.Web.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class ToolBarFilter : WebUserControl
    {
        /// <summary>
        /// Set by SetDto and read by Page_Load on every request.
        /// </summary>
        private Dto<DataRealTimeDto> _dto;
        public event Action FilterChanged;

        private void notifyFilterChanged()
        {
            // With no subscriber, nothing is raised.
            if (FilterChanged != null) FilterChanged();
        }

        public void SetDto(Dto<DataRealTimeDto> dto)
        {
            this._dto = dto;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();

            if (!this.IsPostBack) // not in post back initialize
            {
                dropDownListProfiles.Items.Clear();
                // With no data or no profiles, the list stays empty.
                if (this._dto?.Data?.Profiles != null)
                {
                    foreach (var item in this._dto.Data.Profiles)
                    {
                        dropDownListProfiles.Items.Add(new ListItem(item.NameDropDownText, item.SurrogateIdDropDownKey));
                    }
                }

                /* numero di colonne */
                if (this._dto?.GenericSettings != null)
                {
                    LiteGrid.PopulateNumberOfColumnsList(this.CultureInfo, ddlColumnsCount, _dto.GenericSettings.LiteGridNumberOfColumnsMinimum, _dto.GenericSettings.LiteGridNumberOfColumnsMaximum);
                    LiteGrid.SelectNumberOfColumns(ddlColumnsCount, _dto.GenericSettings.LiteGridNumberOfColumns);
                }

                /* valori vengono ripristinati dale Cookie */
                this.RestoreFromCookie();

            }
            else // in post back calcola il cookia
            {
                // SetDto must run before a postback's Page_Load, since _dto itself is dereferenced
                // here without a null check; without a system language, no cookie is written.
                if (!string.IsNullOrEmpty(this._dto.GenericSettings?.SystemLanguage))
                {
                    this.SetCookie(this._dto.GenericSettings.SystemLanguage);
                }

            }

            /* coonteggio colonne selezionato "al volo" */
            dropDownListProfiles.SelectedIndexChanged += DropDownListProfiles_SelectedIndexChanged;
            // Handlers are attached on every request, and the lists' change events are raised
            // after Page_Load, so they still fire. A profile change on postback therefore raises
            // FilterChanged twice: once at the end of this method and once from its handler.
            this.ddlColumnsCount.SelectedIndexChanged += ddlColumnsCount_SelectedIndexChanged;

            /* callback per il profilo selezionato  */
            notifyFilterChanged();
        }

        protected void ddlColumnsCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            LiteGrid.SetNumberOfColumns(this.Page, this.ddlColumnsCount);

            notifyFilterChanged();
        }

        private void DropDownListProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            /* callback per il profilo selezionato  */
            notifyFilterChanged();
            
        }

        private void RestoreFromCookie()
        {
            // Reads the request cookie that SetCookie wrote on an earlier postback.
            var cookie = this.Request.Cookies[CookieConstants.RealTimeDataSettings.Name];
            if (cookie == null || cookie.Value == string.Empty)
            {
                //Cookie non presente o non configurato, valori standard ...
                this.dropDownListProfiles.SelectedIndex = 0;
            }
            else
            {
                var vFltSelection = cookie[CookieConstants.RealTimeDataSettings.FltSelection];
                // A stored key that is not among the loaded profiles makes the SelectedValue
                // setter throw ArgumentOutOfRangeException.
                dropDownListProfiles.SelectedValue = vFltSelection;
            }

        }

        /// <summary>
        /// Imposta dei cookie in base alla selezione dei filtri
        /// </summary>
        private void SetCookie(string genericSettingsSystemLanguage)
        {
            try
            {
                var cookie = this.Context.Response.Cookies[CookieConstants.RealTimeDataSettings.Name] ??
                             new HttpCookie(CookieConstants.RealTimeDataSettings.Name, CookieConstants.WebAccess.Name);

                cookie.HttpOnly = true;
                // Kept for 365 days from the server's local time, and HttpOnly keeps it away from
                // client script.
                cookie.Expires = DateTime.Now.AddDays(365);
                // Stores this postback's profile key so that RestoreFromCookie can select it on a
                // later first load.
                cookie[CookieConstants.RealTimeDataSettings.FltSelection] = dropDownListProfiles.SelectedValue;

                this.Context.Response.Cookies.Add(cookie);
            }
            catch (Exception ex)
            {
                // Failures are traced and not rethrown, so a cookie error leaves the page running
                // without a saved selection.
                var error = string
                    .Format(DictionaryConstants.ERROR_WHILE_SETTING_THE_COOKIE
                        .Translate(genericSettingsSystemLanguage), ex.Message);

                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), this, "SetCookie()",null, error, ex);
            }
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            this.lblColumnsCount.Text = this.Translate(MonitoringTexts.TEXT_221, 0);
            this.labelProfile.Text = this.Translate(DictionaryConstants.PROFILE);
        }

        /// <summary>
        /// Restituisce la chiave del profilo selezionato
        /// </summary>
        public string ProfileSelectedKey => dropDownListProfiles.SelectedValue;

        /// <summary>
        /// Marks each control from GeAllEditableControls with a readonly HTML attribute.
        /// </summary>
        public void DisableAllControlsDoesNotWorkBecauseOfCookie()
        {
            foreach (var control in this.GeAllEditableControls())
            {
                control.Attributes.Add("readonly", "readonly");
            }
        }

        /// <summary>
        /// Builds a new array of the two dropdown lists on each call.
        /// </summary>
        private WebControl[]  GeAllEditableControls()
        {
            return new WebControl[]
            {
                dropDownListProfiles, 
                this.ddlColumnsCount
            };
        }
    }
}
