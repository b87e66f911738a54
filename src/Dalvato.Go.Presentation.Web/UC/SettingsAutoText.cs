/*
 * Adds a checkbox to the text setting control that copies the value of another SettingsText given
 * through LinkTo. LoadValue ticks the box when both settings currently hold the same value. When
 * the box is ticked, StoreValue overwrites this text box with the linked one's text before the
 * base validates and stores it. Without a link the checkbox has no effect.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SettingsAutoText : SettingsText
    {
        protected System.Web.UI.WebControls.Literal cbCaption;
        protected System.Web.UI.WebControls.CheckBox cbAutoComplete;

        public void LinkTo(SettingsText link)
        {
            Link = link;
        }

        internal override void LoadValue()
        {
            if (Link != null && Link.Setting.Value == Setting.Value)
            {
                cbAutoComplete.Checked = true;
            }
            else
            {
                cbAutoComplete.Checked = false;
            }
            base.LoadValue();
        }
        
        internal override List<string> StoreValue()
        {
            if (Link != null && cbAutoComplete.Checked)
            {
                textBox.Text = Link.GetTextBoxValue();
            }
            return base.StoreValue();
        }
        protected override void SetLabels()
        {
            base.SetLabels();
            cbCaption.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.COPY_SENDER_ADDRESS));
        }
        private SettingsText Link { get; set; }
    }
}
