using System;
using System.Web.UI;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Implements the popup frame collection.
    /// </summary>

    public partial class PopupGenericFrame : WebUserControl
    {
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
        }

        /// <summary>
        /// Sets the labels.
        /// </summary>
        protected override void SetLabels()
        {
        }

        /// <summary>
        /// Sets the images.
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Registers the open popup generic frame wrapper script.
        /// </summary>
        /// <param name="clientScript">The client script.</param>
        /// <param name="type">The type.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="url">The URL.</param>
        public static void RegisterOpenPopupFromServerSideScript(ClientScriptManager clientScript, Type type, string url, int? width = null, int? height = null)
        {
            // A missing size is written as the JS literal null, so the client function receives
            // null rather than a number.
            var stringWidth = width.HasValue ? width.ToString() : "null";
            var stringHeight = height.HasValue ? height.ToString() : "null";
            // This only defines openPopupGenericFrameWrapper; the client page has to call it.
            var scriptContents = "function openPopupGenericFrameWrapper() {" +
                                    String.Format(" openPopupGenericFrame ( '{0}' , {1} , {2} ); ", url, stringWidth, stringHeight) +
                                 "}";
            var executeScriptCommand = String.Format("<script language=\"javascript\" >{0}</script>", scriptContents);
            // All four methods register under the same type and the key "genericpopup".
            // ClientScriptManager keeps only the first block registered per type and key, so only
            // one of them takes effect per request.
            clientScript.RegisterClientScriptBlock(type, "genericpopup", executeScriptCommand);
        }

        /// <summary>
        /// Registers the close popup generic frame script.
        /// </summary>
        /// <param name="clientScript">The client script.</param>
        /// <param name="type">The type.</param>
        public static void RegisterClosePopupFromServerSideScript(ClientScriptManager clientScript, Type type)
        {
            // Assigning the parent's own location reloads the parent page, which also removes the
            // framed popup.
            var scriptContents = @"
            function closePopupGenericFrame()
            {
                // alert('window closing');
                window.parent.location = window.parent.location;
            }

            closePopupGenericFrame();
";
            var executeScriptCommand = String.Format("<script language=\"javascript\" >{0}</script>", scriptContents);
            clientScript.RegisterClientScriptBlock(type, "genericpopup", executeScriptCommand);
        }

        /// <summary>
        /// Registers the close popup generic frame script without reload parent window.
        /// </summary>
        /// <param name="clientScript">The client script.</param>
        /// <param name="type">The type.</param>
        public static void RegisterClosePopupFromServerSideScriptWithoutParentReload(ClientScriptManager clientScript, Type type)
        {
            // Hides the popup through the parent's networkExt.genericPopup without reloading the
            // parent, then calls afterPopupClosedCallback only if the parent defines it.
            var scriptContents = @"
            function closePopupGenericFrame()
            {
                // alert('popup is closing / actually it is hiding');
                window.parent.networkExt.genericPopup.closePopup();

                if (window.parent.afterPopupClosedCallback)
                        window.parent.afterPopupClosedCallback();
            }

            closePopupGenericFrame();
";
            var executeScriptCommand = String.Format("<script language=\"javascript\" >{0}</script>", scriptContents);
            clientScript.RegisterClientScriptBlock(type, "genericpopup", executeScriptCommand);
        }

        /// <summary>
        /// Registers the close popup generic frame script.
        /// </summary>
        /// <param name="clientScript">The client script.</param>
        /// <param name="type">The type.</param>
        /// <param name="destinationUrl">The destination URL.</param>
        public static void RegisterClosePopupAndRedirectFromServerSideScript(ClientScriptManager clientScript, Type type, string destinationUrl)
        {
            // The parent is sent to destinationUrl instead of reloading.
            var scriptContents = @"
            function closePopupGenericFrame()
            {
                // alert('window closing');
                window.parent.location = '" + destinationUrl + @"';
            }

            closePopupGenericFrame();
";
            var executeScriptCommand = String.Format("<script language=\"javascript\" >{0}</script>", scriptContents);
            clientScript.RegisterClientScriptBlock(type, "genericpopup", executeScriptCommand);
        }
    }
}
