/*
 * Extends a text setting with a checkbox that makes its value a copy of a linked text setting.
 * LinkTo sets the source, LoadValue ticks the box when both stored values match, and StoreValue
 * copies the source's text box before saving.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsAutoText : SettingsText
    {
        private SettingsText Link { get; set; }

        public void LinkTo(SettingsText link)
        {
            Link = link;
        }

        public string CheckBoxClientID { get { return cbAutoComplete.ClientID; } }

        internal override void LoadValue()
        {
            // Without a link, the box is always unticked.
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

        internal override GenericSettingStringDto StoreValue(List<string> validationMessagesRef = null)
        {
            if (Link != null && cbAutoComplete.Checked)
            {
                // Copied before base.StoreValue so the base reads the copied text.
                this.textBox.Text = Link.GetTextBoxValue();
            }
            return base.StoreValue(validationMessagesRef);
        }

        protected override void SetLabels()
        {
            base.SetLabels();
            this.cbCaption.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.COPY_SENDER_ADDRESS));
        }
    }
}
