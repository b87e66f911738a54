/*
 * Renders one sub-tab as a div with a link, and the link's URL is gated by a concurrency check.
 * Reading LinkUrl registers the session's WebUser with the tab's business function through
 * Supervisor.Concurrency. On success it returns the URL saved in view state; otherwise it stores
 * the failure message in session and returns a courtesy page path. Parent menus set the label, URL
 * and function id in their own Load, which runs before this control's Load, so the markup built
 * here sees those values.
 */
#region

using System;
using System.Globalization;
using System.Web;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Trace;
using Dalvato.Go.Presentation.Web.Helpers;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabItem : System.Web.UI.UserControl
    {
        private string _lnkUrl;

        public SubtabItem()
        {
            // -1 is the function id used when no parent assigns one.
            BusinessFunctionId = -1;
        }

        public virtual int BusinessFunctionId { get; set; }

        public string LblTag { get; set; }

        public string LinkUrl
        {
            get
            {
                var actionResult = Check();
                if (actionResult.IsSuccessful == true)
                {
                    // The view state key includes the control ID, so sibling tabs keep separate
                    // URLs across postbacks.
                    return (string) ViewState["linkUrl" + ID];
                }

                var exception = new Exception(actionResult.GetMessage(CultureInfo));
                // The exception message is localized with the session's culture and left in
                // session under "WebMessage" for the courtesy page.
                Context.Session["WebMessage"] = exception;

                var currentPath = Context.Request.Url.PathAndQuery;
                // Session "IsMobileApplication" must hold a bool, because the unboxing cast throws
                // when the value is missing.
                var courtesyPath = (bool) Context.Session["IsMobileApplication"]
                    ? "/Mobile/CourtesyPageMobile.aspx"
                    : "/CourtesyPage.aspx";


                Tracer.Trace(TraceScopeExtender.Scope(
                        TraceLevel.Verbose, Go.Constants.TraceScopes.Web),
                    "Redirecting to courtesy page from: " + currentPath);

                return courtesyPath;
            }
            set
            {
                _lnkUrl = value;
                ViewState["linkUrl" + ID] = _lnkUrl;
            }
        }

        public string ObjCssClass { get; set; }
        public string ObjId { get; set; }

        private ActionResult Check()
        {
            var actionResult = Supervisor.Concurrency.RegisterToBusinessFunction(
                BusinessFunctionId, Session["WebUser"] as Business.Users.User);
            return actionResult;
        }

        // ReSharper disable InconsistentNaming
        protected void Page_Load(object sender, EventArgs e)
            // ReSharper restore InconsistentNaming
        {
            // Hidden tabs and tabs without a label render nothing. LinkUrl, together with its
            // check, is read only when the tab actually renders.
            litMenuItem.TextUnsanitized = Visible && !string.IsNullOrEmpty(LblTag)
                ? "<div id=\"" + ObjId + "\" class=\"tab " + ObjCssClass + "\"><a href=\"" + LinkUrl + "\"><span>" + SanitizationHelper.Sanitize(LblTag) +
                  "</span></a></div>"
                : string.Empty;
        }

        protected string CultureCode
        {
            get { return SessionHelper.CultureCode; }
        }

        protected CultureInfo CultureInfo
        {
            get
            {
                return CultureInfo.GetCultureInfo(CultureCode);
            }
        }

        protected SessionHelper SessionHelper
        {
            get { return new SessionHelper(Context); }
        }

        protected WebHelper WebHelper
        {
            get { return new WebHelper(Context); }
        }

    }
}
