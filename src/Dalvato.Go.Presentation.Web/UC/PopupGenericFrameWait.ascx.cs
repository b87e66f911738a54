#region

using System;
using System.Web.UI;
using Dalvato.Go.Constants;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PopupGenericFrameWait : WebPage
    {
// ReSharper restore InconsistentNaming

        #region Page Events        

// ReSharper disable InconsistentNaming
        /// <summary>
        /// This is the Page InitEvent
        /// </summary>
        /// <param name="e">Event parameters</param>
        protected internal override void OnInit(EventArgs e)
// ReSharper restore InconsistentNaming
        {
            ((MasterPage) (Master)).Controls["MenuGeneralArea"].Visible = false;
            // Hides the master page's general menu area before base initialization, so the wait
            // frame shows only its message. Assumes the master exposes a control keyed
            // "MenuGeneralArea"; a missing key throws here.
            base.OnInit(e);
        }


// ReSharper disable InconsistentNaming
        /// <summary>
        /// This is the Page LoadEvent
        /// </summary>
        /// <param name="sender">Event invoker</param>
        /// <param name="e">Event parameters</param>
        protected void Page_Load(object sender, EventArgs e)
// ReSharper restore InconsistentNaming
        {
            // The only visible content is the translated "operation in progress" message.
            SetLabels();

            // View state is turned off after the labels are set, since this page handles no
            // postback events.
            EnableViewState = false; // to avoid issues with postback events (postback events not used)
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Assigns the images
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Translate the labels
        /// </summary>
        protected override void SetLabels()
        {
            LabelMessage.Text = Translate(DictionaryConstants.OPERATION_IN_PROGRESS);
        }

        #endregion

        /// <summary>
        /// Left empty, so the wait frame sets no page title.
        /// </summary>
        protected override void SetTitle()
        {
        }
    }
}
