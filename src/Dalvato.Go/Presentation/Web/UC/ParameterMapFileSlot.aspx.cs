/*
 * Shows the details of one file slot and offers a delete button for it. The host fills the labels
 * from a ComputerControllerFileInfoDto with StoreValue, or blanks them with ClearValue, sets Slot,
 * and toggles the button with Enable. A click raises OnDelete carrying the slot number and the
 * displayed file name. On load the button caption is translated.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Frontend.Web;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", MessageId = "EventArgs")]
    public class ParameterMapFileSlot : WebUserControl
    {
        protected Label lblSlotNumber;
        protected Label mapFileSlot;
        protected Label lblFileSize;
        protected Label lblFileDate;
        protected Button btnDeleteFileMap;

        #region Public Properties

        /// <summary>
        /// Slot is the number sent with OnDelete; it is separate from the slot text that StoreValue
        /// shows in lblSlotNumber.
        /// </summary>
        public int Slot { get; set; }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            this.SetImages();
            this.SetLabels();
        }

        #region Public Methods

        public void StoreValue(string slot, ComputerControllerFileInfoDto fileInfo)
        {
            this.lblSlotNumber.Text = slot;
            this.mapFileSlot.Text = fileInfo.Name;
            // "N0" adds group separators and drops decimals, so a length of 1234567 shows as
            // "1,234,567 Bytes" under an English culture.
            this.lblFileSize.Text = fileInfo.Length.ToString("N0") + " Bytes";
            // The date uses DateTime's default ToString, so its format follows the current
            // culture.
            this.lblFileDate.Text = fileInfo.LastAccessTime.ToString();
        }

        public void ClearValue()
        {
            this.lblSlotNumber.Text = string.Empty;
            this.mapFileSlot.Text = string.Empty;
            this.lblFileSize.Text = string.Empty;
            this.lblFileDate.Text = string.Empty;
        }

        public void Enable(bool isEnabled)
        {
            btnDeleteFileMap.Enabled = isEnabled;
        }

        public event EventHandler<EventArgs<KeyValuePair<int, string>>> OnDelete;

        #endregion

        public void Delete_Click(object sender, EventArgs e)
        {
            // With no subscriber, a click does nothing.
            if (this.OnDelete != null)
            {
                // The file name is read back from the label, so after ClearValue the event carries
                // an empty string.
                this.OnDelete(this, new EventArgs<KeyValuePair<int, string>>(new KeyValuePair<int, string>(this.Slot, mapFileSlot.Text)));
            }
        }

        #region Protected Methods
        protected override void SetLabels()
        {
            btnDeleteFileMap.Text = Translate(DictionaryConstants.REMOVE);
        }

        protected override void SetImages()
        {
        }
        #endregion
    }
}
