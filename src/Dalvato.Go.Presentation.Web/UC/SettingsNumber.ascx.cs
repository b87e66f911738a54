/*
 * Edits one integer setting through a text box on a settings page. The host assigns Setting, and
 * optionally MaxLength, before Page_Load, where InitializeData fills in the title, the
 * allowed-range hint and the restart icon from that setting. LoadValue copies the setting's value
 * into the text box. StoreValue parses the text with the session culture, runs the setting's own
 * validation, and writes the value back only when no messages come out; any messages are shown in
 * litValidation. MaxLength reaches the text box only at PreRender, so it can still be changed late
 * in the page cycle.
 */
using System;
using System.Collections.Generic;

using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsNumber
        : WebUserControl
    {
        /// <summary>
        /// Copied to the text box in OnPreRender; left at its default of 0, ASP.NET puts no length
        /// limit on the text box.
        /// </summary>
        public int MaxLength
        {
            get;
            set;
        }

        public GenericSetting<int> Setting
        {
            get; 
            set;
        }

        public String Title
        {
            // When Setting is assigned, a title set before Page_Load does not last, because
            // InitializeData overwrites litTitle with the translated setting entry.
            get { return litTitle.Text; }
            set { litTitle.Text = value; }
        }

        /// <summary>
        /// Requires Setting to be assigned; the integer is written with its default ToString
        /// formatting.
        /// </summary>
        internal void LoadValue()
        {
            this.textBox.Text = this.Setting.Value.ToString();
        }

        /// <summary>
        /// Returns the messages that block the save, and an empty list means Setting.Value now
        /// holds the parsed integer. Example: the text "abc" fails to parse, so the result is the
        /// single format message and the setting keeps its old value.
        /// </summary>
        internal IEnumerable<String> StoreValue()
        {
            List<String> result;

            Nullable<int> integer = this.textBox.Text.TryParse<int>(SessionHelper.CultureInfo);
            if (integer.HasValue)
            {
                // A non-empty list from the setting's own rules, for example a number outside its
                // bounds, leaves Setting.Value unchanged and is shown to the user.
                result = this.Setting.Validate(integer, SessionHelper.CultureCode);
                if (result.Count == 0)
                {
                    this.Setting.Value = integer.Value;
                    // Clearing the literal removes any message left by an earlier failed attempt.
                    this.litValidation.TextUnsanitized = string.Empty;
                }
                else
                {
                    this.litValidation.TextUnsanitized = GenericSettingsManager.BuildValidationMessage(result);
                }
            }
            else
            {
                result = new List<string>() { Translate(DictionaryConstants.FORMAT_NOT_SUPPORTED_EXPECTED_IS_AN_INTEGER) };
                this.litValidation.TextUnsanitized = GenericSettingsManager.BuildValidationMessage(result);
            }

            return result;
        }

        private void InitializeData()
        {
            // Without a setting, the range hint, icon and title are left as the markup declares
            // them.
            if (this.Setting == null) return;

            if (this.Setting.MaxDefined && this.Setting.MinDefined)
            {
                // With Minimum 1 and Maximum 100 this renders "[1 .. 100]". The entities in the
                // single-bound cases display as >= and <=. When neither bound is defined, litRange
                // is not written.
                this.litRange.TextUnsanitized = string.Format("[{0} .. {1}]", this.Setting.Minimum, this.Setting.Maximum);
            }
            else if (this.Setting.MinDefined)
            {
                this.litRange.TextUnsanitized = string.Format("&gt;= {0}", this.Setting.Minimum);
            }
            else if (this.Setting.MaxDefined)
            {
                this.litRange.TextUnsanitized = string.Format("&lt;= {0}", this.Setting.Maximum);
            }

            this.iconRestart.Visible = this.Setting.NeedsReboot;
            this.litTitle.TextUnsanitized = SanitizationHelper.Sanitize(this.Translate(this.Setting.TranslationEntry));
        }



        #region Override Controlli Asp

        protected internal override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Applied here rather than at load, so a MaxLength set by the host after Page_Load
            // still takes effect.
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
