/*
 * Edits one string setting in a text box, which can optionally be masked as a password field.
 * Page_Load fills the title, range hint and restart icon from Setting when one is assigned. The
 * host moves values in and out through LoadValue, StoreValue or GetTextBoxValue, and
 * TextboxClientId gives client script the id of the box. LoadValue and StoreValue are virtual, so
 * a derived control can replace them. The length limit and the password type are both applied only
 * in OnPreRender.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SettingsText : WebUserControl
    {
        /// <summary>
        /// Defaults to int.MaxValue, so a host that never sets MaxLength still has this value
        /// written to the box at pre-render.
        /// </summary>
        private int _maxLength = int.MaxValue;

        protected Image iconRestart;
        protected Literal litTitle;
        protected TextBox textBox;
        protected Literal litRange;
        protected Literal litValidation;

        public bool IsPasswordTypeText { get; set; }
        
        public int MaxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
            }
        }
        public GenericSettingStringDto Setting { get; set; }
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
        /// <summary>
        /// ClientID comes from ASP.NET and depends on the naming containers above the box.
        /// </summary>
        public string TextboxClientId
        {
            get
            {
                return textBox.ClientID;
            }
        }
        
        /// <summary>
        /// Returns the raw box text with no checks, unlike StoreValue, which wraps it in a DTO.
        /// </summary>
        internal string GetTextBoxValue()
        {
            return textBox.Text;
        }

        internal virtual void LoadValue()
        {
            // Setting must be non-null. A null Value leaves the box empty, because TextBox.Text
            // returns an empty string for null.
            textBox.Text = Setting.Value;
            litValidation.Text = GenericSettingsManager.BuildValidationMessage(Setting.ValidationErrorList);
        }
        internal virtual GenericSettingStringDto StoreValue(List<string> validationMessagesRef = null)
        {
            // The typed text is returned unchanged. This method adds no errors, so its list is
            // empty unless an override supplies its own checks.
            var storedValue = textBox.Text;
            var validationErrors = new List<string>();

            if (validationMessagesRef != null)
            {
                validationMessagesRef.AddRange(validationErrors);
            }
            var setting = new GenericSettingStringDto { Value = storedValue, ValidationErrorList = validationErrors };
            return setting;
        }
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            textBox.MaxLength = MaxLength;
            // The type attribute is added at render time so the browser masks the input. When
            // IsPasswordTypeText is false, the box keeps its normal type.
            if (IsPasswordTypeText == true) textBox.Attributes.Add("type", "password");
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
            // Without a Setting, the title, range and icon keep their markup values.
            if (Setting == null)
            {
                return;
            }
            // Same three range forms as the other setting controls. A minimum of 3 and a maximum
            // of 20 give "[3 .. 20]", and with no bounds litRange is left unchanged.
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
            // The sanitized title replaces anything the Title property set before Page_Load.
            litTitle.Text = Setting.TranslationEntryTranslated.Sanitize();
        }
    }
}
