/*
 * Edits one drop-down generic setting. InitializeDropDownList stores the DTO and fills the
 * options. LoadValue then selects the stored value among them, and StoreValue returns a new DTO
 * holding only the selected value. Page_Load sets the title and restart icon when Setting is
 * present.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsDropDownList : WebUserControl
    {
        public GenericSettingDropDownDto Setting { get; set; }

        public string Title
        {
            get { return this.litTitle.Text; }
            set { this.litTitle.Text = value; }
        }

        /// <summary>
        /// Clears the items first, so calling it again replaces the options; each option shows
        /// TranslatedText and submits Value.
        /// </summary>
        internal void InitializeDropDownList(GenericSettingDropDownDto setting)
        {
            this.Setting = setting;
            this.ddlId.Items.Clear();
            foreach (var item in setting.Items)
            {
                this.ddlId.Items.Add(new System.Web.UI.WebControls.ListItem(item.TranslatedText, item.Value));
            }
        }

        internal void LoadValue()
        {
            // Needs InitializeDropDownList to run first, since the selection is made among the
            // items it added.
            this.ddlId.SelectedValue = this.Setting.SelectedValue;
        }

        internal GenericSettingDropDownDto StoreValue(List<string> validationMessagesRef = null)
        {
            var validationMessages = new List<string>();
            if (validationMessagesRef != null)
                validationMessagesRef.AddRange(validationMessages);

            // The items and display fields are not carried into the returned DTO.
            return new GenericSettingDropDownDto
            {
                SelectedValue = this.ddlId.SelectedValue,
                ValidationErrorList = validationMessages
            };
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            InitalizeData();
            SetImages();
            SetLabels();
        }

        protected override void SetImages()
        {
            iconRestart.ImageUrl = "/media/img/Others/Settings/NeedRestart.png";
        }

        protected override void SetLabels()
        {
        }

        private void InitalizeData()
        {
            // Without a Setting, the title and icon keep their markup values.
            if (this.Setting == null)
                return;
            iconRestart.Visible = this.Setting.NeedsReboot;
            litTitle.Text = SanitizationHelper.Sanitize(this.Setting.TranslationEntryTranslated);
        }
    }
}
