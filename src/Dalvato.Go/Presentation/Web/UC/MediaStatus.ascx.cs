/*
 * Displays one communication medium as an icon, a type text, a name and a status icon. Callers
 * assign the four string properties, and Render copies them into the child Image and Literal
 * controls just before output, so any value set up to the render stage appears in the page.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    using System;
    using System.Web.UI;

    public class MediaStatus : WebUserControl
    {
        protected System.Web.UI.WebControls.Image mediumImage;
        protected System.Web.UI.WebControls.Literal mediumType;
        protected System.Web.UI.WebControls.Literal mediumName;
        protected System.Web.UI.WebControls.Image mediumStatus;

        public string MediumImageUrl { get; set; }

        public string MediumName { get; set; }

        public string MediumType { get; set; }

        public string StatusImageUrl { get; set; }

        #region EVENTS

        protected void Page_Load(object sender, EventArgs e)
        {
            this.InitalizeData();
        }

        protected override void Render(HtmlTextWriter stream)
        {
            // Copying here rather than in Page_Load picks up properties assigned later in the page
            // lifecycle; both steps must come before base.Render, or the children would render the
            // values they held before.
            this.SetImages();
            this.SetLabels();
            base.Render(stream);
        }

        #endregion EVENTS

        #region METHODS

        private void InitalizeData()
        {
        }

        protected override void SetImages()
        {
            this.mediumImage.ImageUrl = this.MediumImageUrl;
            this.mediumStatus.ImageUrl = this.StatusImageUrl;
        }

        protected override void SetLabels()
        {
            this.mediumType.Text = this.MediumType;
            this.mediumName.Text = this.MediumName;
        }

        #endregion METHODS
    }
}
