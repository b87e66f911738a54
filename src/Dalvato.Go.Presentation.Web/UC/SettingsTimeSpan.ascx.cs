/*
 * Edits one TimeSpan setting through a text box, following the same cycle as the integer settings
 * control. The host assigns Setting before Page_Load, and InitializeData then shows the title, the
 * restart icon and a range hint built from the compact translated form of the bounds. LoadValue
 * fills the text box from the setting. StoreValue parses the text with the session culture,
 * validates it against the setting, and stores it only when validation returns no messages.
 * MaxLength is pushed to the text box at PreRender.
 */
using System;
using System.Collections.Generic;

using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsTimeSpan
        : WebUserControl
    {
        /// <summary>
        /// Copied to the text box in OnPreRender; at the default of 0 the text box gets no length
        /// limit.
        /// </summary>
        public int MaxLength
        {
            get;
            set;
        }

        public GenericSetting<TimeSpan> Setting
        {
            get;
            set;
        }

        public String Title
        {
            // When Setting is assigned, InitializeData replaces any title set here before
            // Page_Load with the translated setting entry.
            get { return litTitle.Text; }
            set { litTitle.Text = value; }
        }

        /// <summary>
        /// Requires Setting to be assigned; TimeSpan.ToString gives the constant form, e.g. one
        /// day, two hours, three minutes and four seconds becomes "1.02:03:04".
        /// </summary>
        internal void LoadValue()
        {
            this.textBox.Text = this.Setting.Value.ToString();
        }

        /// <summary>
        /// Returns the blocking messages, and an empty list means the parsed span was stored. Text
        /// that does not parse as a TimeSpan in the session culture yields only the
        /// day-hour-minute-second format message, and the setting is not touched.
        /// </summary>
        internal IEnumerable<String> StoreValue()
        {
            List<String> result;

            Nullable<TimeSpan> span = this.textBox.Text.TryParse<TimeSpan>(SessionHelper.CultureInfo);
            if (span.HasValue)
            {
                // A non-empty list, such as a span beyond Maximum, keeps the old value and
                // displays the messages in litValidation.
                result = this.Setting.Validate(span, SessionHelper.CultureCode);
                if (result.Count == 0)
                {
                    this.Setting.Value = span.Value;
                    // Clears any message shown by a previous failed save.
                    this.litValidation.TextUnsanitized = String.Empty;
                }
                else
                {
                    this.litValidation.TextUnsanitized = GenericSettingsManager.BuildValidationMessage(result);
                }
            }
            else
            {
                result = new List<string>() { Translate(DictionaryConstants.FORMAT_NOT_SUPPORTED_EXPECTED_IS_DD_HH_MM_SS) };
                this.litValidation.TextUnsanitized = GenericSettingsManager.BuildValidationMessage(result);
            }

            return result;
        }

        private void InitializeData()
        {
            if (this.Setting == null) return;

            // Both bounds are formatted and sanitized before the branch, even when undefined, so
            // the strings below can be concatenated as they are; only the defined ones end up
            // displayed.
            String minimum = SanitizationHelper.Sanitize(Translation.TimeSpan(SessionHelper.CultureInfo, this.Setting.Minimum, TimeSpanFormat.Compact));
            String maximum = SanitizationHelper.Sanitize(Translation.TimeSpan(SessionHelper.CultureInfo, this.Setting.Maximum, TimeSpanFormat.Compact));

            if (this.Setting.MaxDefined && this.Setting.MinDefined)
            {
                // Produces "[min .. max]" when both bounds exist, or a single ">=" or "<=" hint
                // via HTML entities. Nothing is written when neither bound is defined.
                this.litRange.TextUnsanitized = "[" + minimum + " .. " + maximum + "]";
            }
            else if (this.Setting.MinDefined)
            {
                this.litRange.TextUnsanitized = "&gt;= " + minimum;
            }
            else if (this.Setting.MaxDefined)
            {
                this.litRange.TextUnsanitized = "&lt;= " + maximum;
            }

            this.iconRestart.Visible = this.Setting.NeedsReboot;
            this.litTitle.TextUnsanitized = SanitizationHelper.Sanitize(this.Translate(this.Setting.TranslationEntry));
        }



        #region Override Controlli Asp

        protected internal override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Set at PreRender so a value assigned after Page_Load is still applied.
            this.textBox.MaxLength = this.MaxLength;
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            this.InitializeData();
            this.SetImages();
            this.SetLabels();
        }


        #endregion

        #region WebUserControl members

        protected override void SetImages()
        {
            this.iconRestart.ImageUrl = "/media/img/Others/Settings/" + "NeedRestart.png";
        }

        protected override void SetLabels()
        {

        }

        #endregion
    }
}
