/*
 * Shows one integer setting as a text box, together with its translated title, an optional
 * allowed-range hint and a restart icon. On page load, InitializeData fills the title, range and
 * icon from Setting, but only when a Setting has been assigned. LoadValue and StoreValue are not
 * called inside this control. LoadValue copies the stored value and its validation errors into the
 * page, and StoreValue parses the box back into a new DTO. MaxLength reaches the text box only in
 * OnPreRender, so the host may set it at any point before rendering.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SettingsNumber : WebUserControl
    {
        protected Image iconRestart;
        protected Literal litTitle;
        protected TextBox textBox;
        protected Literal litRange;
        protected Literal litValidation;

        public int MaxLength { get; set; }
        public GenericSettingIntDto Setting { get; set; }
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
            // Setting must be non-null here, because this method has no null check of its own.
            textBox.Text = Setting.Value.ToString();
            litValidation.Text = GenericSettingsManager.BuildValidationMessage(Setting.ValidationErrorList);
        }

        internal GenericSettingIntDto StoreValue(List<string> validationMessagesRef = null)
        {
            List<string> validationErrors = new List<string>();
            int result;
            // When parsing fails, result stays 0 and the returned DTO still carries Value 0, so
            // callers must look at ValidationErrorList rather than at the value. For example,
            // "12a" gives Value 0 and one error. A number too large for int, such as
            // "99999999999", also fails TryParse.
            if (int.TryParse(textBox.Text, out result) == false)
            {
                validationErrors = new List<string>() { Translate(DictionaryConstants.FORMAT_NOT_SUPPORTED_EXPECTED_IS_AN_INTEGER) };
                // The message literal is written only on failure, so a successful parse leaves
                // whatever litValidation already showed.
                litValidation.Text = GenericSettingsManager.BuildValidationMessage(validationErrors);
            }
            // Errors are appended so that one list can gather messages from several setting
            // controls. On success the empty list adds nothing.
            if (validationMessagesRef != null)
            {
                validationMessagesRef.AddRange(validationErrors);
            }
            var setting = new GenericSettingIntDto { ValidationErrorList = validationErrors, Value = result };
            return setting;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Setting this at pre-render lets a MaxLength assigned after Page_Load still reach the
            // rendered box. A value of 0 means the TextBox has no length limit.
            textBox.MaxLength = MaxLength;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            InitializeData();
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

        private void InitializeData()
        {
            // Without a Setting, the title, range and icon keep their markup values.
            if (Setting == null)
            {
                return;
            }
            // Only one range form is written. Both bounds give "[1 .. 60]", only a minimum of 1
            // gives "&gt;= 1", which the browser shows as ">= 1", and only a maximum of 60 gives
            // "&lt;= 60". With neither bound, litRange keeps its markup text.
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
            // This overwrites any text that the Title property put into litTitle before Page_Load.
            litTitle.Text = Setting.TranslationEntryTranslated.Sanitize();
        }
    }
}
