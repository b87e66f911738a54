/*
 * Edits one time-span setting as text and keeps the text itself in the DTO rather than a parsed
 * TimeSpan. Page_Load fills the title, range hint and restart icon from Setting when one is
 * assigned. The host calls LoadValue to show the stored text and its errors, and StoreValue to
 * check the box and build a new DTO. The box's MaxLength is applied at pre-render.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SettingsTimeSpan : WebUserControl
    {
        protected Image iconRestart;
        protected Literal litTitle;
        protected TextBox textBox;
        protected Literal litRange;
        protected Literal litValidation;

        public int MaxLength { get; set; }
        public GenericSettingTimeSpanDto Setting { get; set; }
        public string Title
        {
            get
            {
                return litTitle.Text;
            }
            set
            {
                litTitle.Text = value;
            }
        }

        internal void LoadValue()
        {
            // Value is already a string, so it appears exactly as stored. Setting must be
            // non-null.
            textBox.Text = Setting.Value;
            litValidation.Text = GenericSettingsManager.BuildValidationMessage(Setting.ValidationErrorList);
        }

        internal GenericSettingTimeSpanDto StoreValue(List<string> validationMessagesRef = null)
        {
            List<string> validationErrors = new List<string>();
            TimeSpan time;
            // TryParse uses the current culture and accepts forms such as "1.02:30:00" (1 day, 2 h
            // 30 min) or "02:30" (2 h 30 min). The parsed time serves only as a format check.
            if (TimeSpan.TryParse(textBox.Text, out time) == false)
            {
                validationErrors = new List<string>() {Translate(DictionaryConstants.FORMAT_NOT_SUPPORTED_EXPECTED_IS_DD_HH_MM_SS)};
                // The message is shown only on failure. A valid entry leaves any earlier message
                // in place.
                litValidation.Text = GenericSettingsManager.BuildValidationMessage(validationErrors);
            }
            if (validationMessagesRef != null)
            {
                validationMessagesRef.AddRange(validationErrors);
            }
            // Value keeps the typed text even when parsing failed, so invalid input travels back
            // together with its error instead of being replaced.
            var setting = new GenericSettingTimeSpanDto { ValidationErrorList = validationErrors, Value = textBox.Text };
            return setting;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // A MaxLength of 0, the default, leaves the box without a length limit.
            textBox.MaxLength = MaxLength;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            InitalizeData();
            SetImages();
            SetLabels();
        }

        protected override void SetImages()
        {
            iconRestart.ImageUrl = "/media/img/Others/Settings/" + "NeedRestart.png";
        }

        protected override void SetLabels()
        {
        }

        private void InitalizeData()
        {
            if (Setting == null)
            {
                return;
            }
            // Chooses one of the bounds form, the minimum-only form or the maximum-only form. With
            // no bounds, litRange keeps its markup text.
            if (Setting.MaxDefined && Setting.MinDefined)
            {
                litRange.Text = String.Format("[{0} .. {1}]", Setting.Minimum, Setting.Maximum);
            }
            else if (Setting.MinDefined)
            {
                litRange.Text = String.Format("&gt;= {0}", Setting.Minimum);
            }
            else if (Setting.MaxDefined)
            {
                litRange.Text = String.Format("&lt;= {0}", Setting.Maximum);
            }
            iconRestart.Visible = Setting.NeedsReboot;
            litTitle.Text = Setting.TranslationEntryTranslated.Sanitize();
        }
    }
}
