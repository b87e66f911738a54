/*
 * Edits one boolean generic setting. Page_Load shows the title and restart icon from Setting,
 * LoadValue pushes its value and validation errors into the controls, and StoreValue reads the
 * checkbox back into a new DTO.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsBoolean : WebUserControl
    {
        /// <summary>
        /// Must be set before LoadValue; Page_Load skips its setup when this is null.
        /// </summary>
        internal GenericSettingBooleanDto Setting { get; set; }

        internal string Title
        {
            get { return this.litTitle.Text; }
            set { this.litTitle.Text = value; }
        }

        internal void LoadValue()
        {
            this.checkBoxValue.Checked = this.Setting.Value;
            this.litValidation.Text = GenericSettingsManager.BuildValidationMessage(this.Setting.ValidationErrorList);
        }

        internal GenericSettingBooleanDto StoreValue(List<string> validationMessagesRef = null)
        {
            var value = this.checkBoxValue.Checked;
            // Nothing is added to this list, so the DTO and the caller's list get no messages from
            // a checkbox.
            var validationMessages = new List<string>();
            if (validationMessagesRef != null)
                validationMessagesRef.AddRange(validationMessages);
            // Only Value and ValidationErrorList are set; the other DTO fields stay at their
            // defaults.
            return new GenericSettingBooleanDto
            {
                Value = value,
                ValidationErrorList = validationMessages
            };
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            InitializeData();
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

        private void InitializeData()
        {
            if (this.Setting == null)
                return;
            // The restart icon appears only for settings that need a reboot.
            this.iconRestart.Visible = this.Setting.NeedsReboot;
            this.litTitle.Text = SanitizationHelper.Sanitize(this.Setting.TranslationEntryTranslated);
        }
    }
}
