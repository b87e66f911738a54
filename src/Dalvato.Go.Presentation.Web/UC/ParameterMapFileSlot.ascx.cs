namespace Dalvato.Go.Presentation.Web.UC
{
    using System;
    using System.IO;

    using Dalvato.Go.Common.DataTypes;

    /// <summary>
    /// Controls for removing files in a slot.
    /// </summary>
    public class ParameterMapFileSlot : WebUserControl
	{
		protected System.Web.UI.WebControls.Label lblSlotNumber;
		protected System.Web.UI.WebControls.Label mapFileSlot;
		protected System.Web.UI.WebControls.Label lblFileSize;
		protected System.Web.UI.WebControls.Label lblFileDate;
		protected System.Web.UI.WebControls.Button btnDeleteFileMap;

		#region public properties

		/// <summary>
		/// The slot number about which we wish to remove the file.
		/// </summary>
		public int Slot { get; set; }

		#endregion

		/// <summary>
		/// Called when the page is loaded.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The events arguments.</param>
		protected void Page_Load( object sender, EventArgs e )
		{
			this.SetImages();
			this.SetLabels();
		}

		/// <summary>
		/// Assigns the values to the controls.
		/// </summary>
		/// <param name="slot">The slot number.</param>
		/// <param name="fileInfo">The file's information.</param>
		public void StoreValue( string slot, FileInfo fileInfo )
		{
			this.lblSlotNumber.Text = slot;
			this.mapFileSlot.Text = fileInfo.Name;
			// Length is formatted with "N0" under the current thread culture, so 1234567 shows as
			// "1,234,567 Bytes" with an en-US culture; the digit grouping follows the request
			// culture.
			this.lblFileSize.Text = fileInfo.Length.ToString( "N0" ) + " Bytes";
			// The date column shows the file's last access time, not its last write time,
			// formatted with the current culture's default date pattern.
			this.lblFileDate.Text = fileInfo.LastAccessTime.ToString();
		}

		/// <summary>
		/// Clears all the values contained in the controls.
		/// </summary>
		public void ClearValue()
		{
			this.lblSlotNumber.Text = String.Empty;
			this.mapFileSlot.Text = String.Empty;
			this.lblFileSize.Text = String.Empty;
			this.lblFileDate.Text = String.Empty;
		}

		/// <summary>
		/// Activates/deactivate the control values.
		/// </summary>
		/// <param name="isEnabled">Whether the delete control is enabled.</param>
		public void Enable( bool isEnabled )
		{
			this.btnDeleteFileMap.Enabled = isEnabled;
		}

		/// <summary>
		/// Event raised when the user ask for deleting the file.
		/// </summary>
		public event EventHandler<EventArgs<Pair<int, string>>> OnDelete;

		/// <summary>
		/// Called when the delete control is pressed. Notifies any listeners by raising an event.
		/// </summary>
		/// <param name="sender">The control sender.</param>
		/// <param name="e">The event arguments.</param>
		public void Delete_Click( object sender, EventArgs e )
		{
			// When no listener is attached, a click does nothing.
			if( this.OnDelete != null )
			{
				// The event carries the Slot property together with the file name as shown in the
				// label. After ClearValue the label is empty, so listeners receive an empty name
				// for that slot.
				this.OnDelete( this, new EventArgs<Pair<int, string>>( new Pair<int, string>( this.Slot, this.mapFileSlot.Text ) ) );
			}
		}

		/// <summary>
		/// This method is used to set the captions.
		/// </summary>
		protected override void SetLabels()
		{
			this.btnDeleteFileMap.Text = this.Translate( Go.Constants.DictionaryConstants.REMOVE );
		}

		/// <summary>
		/// This method is used to sets the images.
		/// </summary>
		protected override void SetImages()
		{

		}
    }
}
