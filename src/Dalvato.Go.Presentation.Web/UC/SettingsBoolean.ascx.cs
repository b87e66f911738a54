/*
 * Edits a boolean setting through a checkbox. Page_Load shows the restart icon and the translated
 * title taken from Setting, and skips both when Setting is unset. LoadValue copies the stored
 * value into the checkbox. StoreValue validates the checked state for the session culture and
 * writes it back only when validation returns no errors, clearing the message; otherwise it shows
 * the errors as a sanitized HTML list and leaves the setting unchanged. LoadValue and StoreValue
 * dereference Setting, so it must be assigned before they are called.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SettingsBoolean : WebUserControl
    {
        protected System.Web.UI.WebControls.Image iconRestart;
        protected System.Web.UI.WebControls.Literal litTitle;
        protected System.Web.UI.WebControls.CheckBox checkBoxValue;
        protected System.Web.UI.WebControls.Literal litValidation;

        internal void LoadValue()
        {
            checkBoxValue.Checked = this.Setting.Value;
        }

        internal IEnumerable<string> StoreValue()
        {
            var value = checkBoxValue.Checked;
            var errorList = Setting.Validate(value, SessionHelper.CultureCode);
            if (errorList.Count == 0)
            {
                Setting.Value = value;
                litValidation.TextUnsanitized = string.Empty;
            }
            else
            {
                litValidation.TextUnsanitized = GenericSettingsManager.BuildValidationMessage(errorList);
            }
            // Callers receive the errors either way, and an empty list means the value was stored.
            return errorList;
        }
        
        internal GenericSetting<bool> Setting { get; set; }

        internal string Title
        {
            get { return litTitle.Text; }
            set { litTitle.Text = value; }
        }

        private void InitializeData()
        {
            if (this.Setting == null) return;

            this.iconRestart.Visible = this.Setting.NeedsReboot;
            
            this.litTitle.TextUnsanitized = SanitizationHelper.Sanitize(this.Translate(this.Setting.TranslationEntry));
        }

        protected void Page_Load( object sender, System.EventArgs e )
        {
            this.InitializeData();
            this.SetImages();
            this.SetLabels();
        }

        protected override void SetImages()
        {
            this.iconRestart.ImageUrl = "/media/img/Others/Settings/" + "NeedRestart.png";
        }

        protected override void SetLabels()
        {

        }
    }
}
