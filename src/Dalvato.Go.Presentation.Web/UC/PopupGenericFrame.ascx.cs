/*
 * Server-side helpers that emit small client scripts to open or close a generic popup frame hosted
 * by a parent page. Each static method builds a script string, wraps it in a script tag and
 * registers it through the ClientScriptManager under the key "genericpopup" for the given type.
 * ASP.NET keeps only one block per type and key, so only the first of these calls for the same
 * type in a request takes effect. The opening script only defines a wrapper function, while the
 * closing scripts run as soon as the frame page loads.
 */
#region

using System;
using System.Web.UI;
using Dalvato.Go.Trace;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public class PopupGenericFrame : WebUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
        }

        #region Interface Implementation

        protected override void SetLabels()
        {
        }

        /// <summary>
        ///     Assigns the images
        /// </summary>
        protected override void SetImages()
        {
        }

        #endregion

        #region Popup Dependency Management

        /// <param name="clientScript">Page.ClientScript</param>
        /// <param name="type">this.GetType()</param>
        public static void RegisterOpenPopupFromServerSideScript(
            ClientScriptManager clientScript,
            Type type,
            string url,
            int? width = null,
            int? height = null)
        {
            // A missing size becomes the JavaScript literal null. For example, url /a.aspx with
            // width 400 and no height yields " openPopupGenericFrame ( '/a.aspx' , 400 , null );
            // ".
            var widthAsString = width.HasValue ? width.ToString() : "null";
            var heightAsString = height.HasValue ? height.ToString() : "null";

            var script = "function openPopupGenericFrameWrapper() {" +
                         string.Format(" openPopupGenericFrame ( '{0}' , {1} , {2} ); ",
                             url, widthAsString, heightAsString) +
                         "}";

            string scriptTag = string.Format("<script language=\"javascript\" >{0}</script>", script);

            clientScript.RegisterClientScriptBlock(type, "genericpopup", scriptTag);
        }

        public static void RegisterClosePopupFromServerSideScript(
            ClientScriptManager clientScript, Type type)
        {
            // Assigning the parent's location to itself reloads the parent page, which also
            // discards the popup frame.
            var script = @"
            function closePopupGenericFrame()
            {
                // alert('window closing');
                window.parent.location = window.parent.location;
            }

            closePopupGenericFrame();
";

            var scriptTag = string.Format("<script language=\"javascript\" >{0}</script>", script);

            clientScript.RegisterClientScriptBlock(type, "genericpopup", scriptTag);
        }

        public static void RegisterClosePopupFromServerSideScriptWithoutParentReload(
            ClientScriptManager clientScript, Type type)
        {
            // Closes the popup through the parent's networkExt.genericPopup object without
            // reloading the parent. It then calls the parent's afterPopupClosedCallback, but only
            // when that callback is defined.
            var script = @"
            function closePopupGenericFrame()
            {
                // alert('popup is closing / actually it is hiding');
                window.parent.networkExt.genericPopup.closePopup();

                if (window.parent.afterPopupClosedCallback)
                        window.parent.afterPopupClosedCallback();
            }

            closePopupGenericFrame();
";

            var scriptTag = string.Format("<script language=\"javascript\" >{0}</script>", script);

            clientScript.RegisterClientScriptBlock(type, "genericpopup", scriptTag);
        }


        public static void RegisterClosePopupAndRedirectFromServerSideScript(
            ClientScriptManager clientScript, Type type, string destinationUrl)
        {
            // destinationUrl is inserted between single quotes, so the parent page navigates to
            // it.
            var script = @"
            function closePopupGenericFrame()
            {
                // alert('window closing');
                window.parent.location = '" + destinationUrl + @"';
            }

            closePopupGenericFrame();
";

            var scriptTag = string.Format("<script language=\"javascript\" >{0}</script>", script);

            clientScript.RegisterClientScriptBlock(type, "genericpopup", scriptTag);
        }

        #endregion
    }
}
