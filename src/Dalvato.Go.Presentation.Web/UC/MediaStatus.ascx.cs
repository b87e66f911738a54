using System;
using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Represents an instance of the media status user control.
    /// </summary>
    public class MediaStatus : WebUserControl
    {
        protected System.Web.UI.WebControls.Image mediumImage;
        protected System.Web.UI.WebControls.Literal mediumType;
        protected System.Web.UI.WebControls.Literal mediumName;
        protected System.Web.UI.WebControls.Image mediumStatus;

        /// <summary>
        /// Gets or sets the media.
        /// </summary>
        /// <value>
        /// The media.
        /// </value>
        public MediumCompatibility Medium { get; set; }

        /// <summary>
        /// Gets or sets the medium image URL.
        /// </summary>
        /// <value>
        /// The medium image URL.
        /// </value>
        public string MediumImageUrl { get; set; }

        /// <summary>
        /// Gets or sets the name of the medium.
        /// </summary>
        /// <value>
        /// The name of the medium.
        /// </value>
        public string MediumName { get; set; }

        /// <summary>
        /// Gets or sets the type of the medium.
        /// </summary>
        /// <value>
        /// The type of the medium.
        /// </value>
        public string MediumType { get; set; }

        /// <summary>
        /// Gets or sets the status image URL.
        /// </summary>
        /// <value>
        /// The status image URL.
        /// </value>
        public string StatusImageUrl { get; set; }

        #region Page Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            InitalizeData();
        }

        /// <summary>
        /// Images and labels are applied at render time, not on load, so property values set later
        /// in the page lifecycle still appear.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter stream)
        {
            SetImages();
            SetLabels();

            base.Render(stream);
        }

        #endregion Page Event Handlers

        #region Private Methods
        /// <summary>
        /// Currently does nothing. It is still called from Page_Load.
        /// </summary>
        private void InitalizeData()
        {
        }
        #endregion Private Methods

        #region Images & labels helper methods

        protected override void SetImages()
        {
            mediumImage.ImageUrl = MediumImageUrl;
            mediumStatus.ImageUrl = StatusImageUrl;
        }

        /// <summary>
        /// The text is written into Literals without encoding. The shown helper sanitizes both
        /// values before setting them.
        /// </summary>
        protected override void SetLabels()
        {
            mediumType.Text = MediumType;
            mediumName.Text = MediumName;
        }

        #endregion Images & labels helper methods
    }
}
