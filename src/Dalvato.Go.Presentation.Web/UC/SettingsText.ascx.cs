using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// This class represents a Controls containing a Literal and a TextBox
    /// </summary>
    public class SettingsText : WebUserControl
    {
        protected System.Web.UI.WebControls.Image iconRestart;
        protected System.Web.UI.WebControls.Literal litTitle;
        protected System.Web.UI.WebControls.TextBox textBox;
        protected System.Web.UI.WebControls.Literal litRange;
        protected System.Web.UI.WebControls.Literal litValidation;

        /// <summary>
        /// The text box is a password type
        /// </summary>
        public bool IsPasswordTypeText { get; set; }

        /// <summary>
        /// The number of maximum characters expected in the text box
        /// </summary>
        /// <value>
        /// The maximum number of characters permitted in the text box.
        /// </value>
        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }
        /// <summary>
        /// Starts at int.MaxValue, which in practice means no length limit. It is copied to the
        /// text box on every PreRender.
        /// </summary>
        int _maxLength = int.MaxValue;

        /// <summary>
        /// The setting that this control takes care of
        /// </summary>
        /// <value>
        /// The setting that this control takes care of.
        /// </value>
        public GenericSetting<string> Setting { get; set; }

        /// <summary>
        /// The title of the setting. To be displayed to the user
        /// </summary>
        /// <value>
        /// The human readable title of the setting.
        /// </value>
        public string Title
        {
            get { return litTitle.Text; }
            set { litTitle.Text = value; }
        }
        
        internal string GetTextBoxValue()
        {
            return textBox.Text;
        }

        /// <summary>
        /// Loads the value from the current user settings to this control
        /// </summary>
        internal virtual void LoadValue()
        {
            textBox.Text = Setting.Value;
        }

       
        /// <summary>
        /// Stores the value(s) from this control to the selected user settings
        /// </summary>
        internal virtual List<string> StoreValue()
        {
            var text = textBox.Text;
            // The value is validated with the session culture. Only a value with no errors is
            // written to the setting; otherwise the setting keeps its old value and the errors are
            // rendered.
            var errorList = Setting.Validate(text, SessionHelper.CultureCode);
            if (errorList.Count == 0)
            {
                Setting.Value = text;
                litValidation.TextUnsanitized = string.Empty;
            }
            else
            {
                litValidation.TextUnsanitized = GenericSettingsManager.BuildValidationMessage(errorList);
            }
            return errorList;
        }

        /// <summary>
        /// The length limit and attributes are set in PreRender so that values assigned after Load
        /// still take effect.
        /// </summary>
        protected internal override void OnPreRender( EventArgs e )
        {
            base.OnPreRender( e );

            this.textBox.MaxLength = this.MaxLength;

            if( this.IsPasswordTypeText )
            {
                this.textBox.Attributes.Add( "TextMode", "Password" );
            }
        }
        protected void Page_Load( object sender, EventArgs e )
        {
            this.InitalizeData();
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
        private void InitalizeData()
        {
            if( this.Setting == null ) return;

            // The range hint shows "[min .. max]" when both bounds are defined, for example "[1 ..
            // 10]", or a single ">=" or "<=" bound. With no bounds the literal is left unchanged.
            if( this.Setting.MaxDefined && this.Setting.MinDefined )
            {
                this.litRange.TextUnsanitized = "[" + SanitizationHelper.Sanitize( this.Setting.Minimum ) + " .. " + SanitizationHelper.Sanitize( this.Setting.Maximum ) + "]";
            }
            else if( this.Setting.MinDefined )
            {
                // The comparison sign is written as an HTML entity because the literal is emitted
                // unsanitized.
                this.litRange.TextUnsanitized = "&gt;= " + SanitizationHelper.Sanitize( this.Setting.Minimum );
            }
            else if( this.Setting.MaxDefined )
            {
                this.litRange.TextUnsanitized = "&lt;= " + SanitizationHelper.Sanitize( this.Setting.Maximum );
            }

            this.iconRestart.Visible = this.Setting.NeedsReboot;

            this.litTitle.TextUnsanitized = SanitizationHelper.Sanitize( this.Translate( this.Setting.TranslationEntry ) );
        }
    }
}
