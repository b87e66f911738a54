using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Implements the popup frame collection.
    /// </summary>
    public partial class PopupGenericFrameWait : WebPage
    {
        /// <summary>
        /// Gets page route id.
        /// </summary>
        public override string RouteId { get { return "no-route"; } }

        /// <summary>
        /// Hides the master's ReactAppLegacy control before base initialization. If the master has
        /// no such control, FindControl returns null and this line throws.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
          Master.FindControl("ReactAppLegacy").Visible =false;
          base.OnInit(e);
        }
        
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();

            // View state is turned off because the page only shows a fixed message.
            this.EnableViewState = false;
        }

        /// <summary>
        /// Sets the images.
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Sets the labels.
        /// </summary>
        protected override void SetLabels()
        {
            LabelMessage.Text = Translate(DictionaryConstants.OPERATION_IN_PROGRESS);
        }

        /// <summary>
        /// Left empty so the wait page sets no title.
        /// </summary>
        protected override void SetTitle()
        {
        }
    }
}
