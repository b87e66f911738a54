/*
 * Produces small script blocks that pages register to open report windows, reload or redirect
 * frames, and schedule postbacks. It also sends errors to a courtesy page. Instance methods use
 * the HttpContext given to the constructor. The redirect methods store the exception in session
 * under "WebError" or "WebMessage", append it to a fixed dump file, trace the sanitized request
 * path, and then redirect. Writes to the dump file swallow any failure, so a file problem does not
 * interrupt the redirect.
 */
using System;
using System.IO;
using System.Web;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.Helpers
{
    public sealed class WebHelper
    {
        #region Fields

        private readonly HttpContext _context;

        #endregion Fields

        #region Constructors and Destructors

        public WebHelper(HttpContext context)
        {
            _context = context;
        }

        #endregion Constructors and Destructors

        #region Public Methods and Operators

        /// <summary>
        /// Opens the page in a new window without menu bar or toolbar, but resizable and with
        /// scrollbars.
        /// </summary>
        public static string NewReportWindow(string reportPage)
        {
            return
                $"<script language=\"javascript\" > window.open(\"{reportPage}\" , \"_blank\",  \"menubar=no,toolbar=no,resizable=yes,scrollbars=yes\") </script> ";
        }

        // The scripts below are registered into the page head, which takes them as XML: no '<' or '&' in them.
        // The frames are those of Index.aspx's frameset: frmStatusbar (Systatusbar.aspx) and frmWka (the working area).

        /// <summary>Reloads the status bar frame.</summary>
        public static string RefreshSystatusbar()
        {
            return "<script language=\"javascript\" > var bar = window.parent.frames[\"frmStatusbar\"]; if (bar) bar.location.reload(); </script>";
        }

        /// <summary>Posts the page back after the given milliseconds.</summary>
        public static string PostBackWithTimer(int milliseconds)
        {
            // Calls __doPostBack with an empty target and argument after the delay. The number is
            // written into the script as is.
            return $"<script language=\"javascript\" > setTimeout(function () {{ __doPostBack(\"\", \"\"); }}, {milliseconds}); </script>";
        }

        /// <summary>Sends the working area frame to the given path.</summary>
        public static string SetOperationalFrame(string path)
        {
            return $"<script language=\"javascript\" > var wka = window.parent.frames[\"frmWka\"]; if (wka) wka.location = \"{HttpUtility.JavaScriptStringEncode(path)}\"; </script>";
        }

        /// <summary>Reloads the working area frame.</summary>
        public static string RefreshOperationalFrame()
        {
            return "<script language=\"javascript\" > var wka = window.parent.frames[\"frmWka\"]; if (wka) wka.location.reload(); </script>";
        }

        /// <summary>
        /// Writes a timestamped line with the exception's text and then its stack trace. Any I/O
        /// error, such as a missing folder, is ignored.
        /// </summary>
        public void PrimalTrace(Exception exception)
        {
            try
            {
                File.AppendAllLines(@"C:\Dalvato\Televis\www\DUMP.txt", new[] { $"{DateTime.Now} - {exception}", exception.StackTrace });
            }
            catch
            {
            }
        }

        public void PrimalTrace(string message)
        {
            try
            {
                File.AppendAllLines(@"C:\Dalvato\Televis\www\DUMP.txt", new[] { $"{DateTime.Now} - {message}" });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Differs from RedirectToMessagePage only in the session key the exception is stored
        /// under.
        /// </summary>
        public void RedirectToErrorPage(Exception exception)
        {
            _context.Session["WebError"] = exception;
            RedirectToCourtesyPage(exception);
        }

        public void RedirectToMessagePage(Exception exception)
        {
            _context.Session["WebMessage"] = exception;
            RedirectToCourtesyPage(exception);
        }

        #endregion Public Methods and Operators

        #region Methods

        private void RedirectToCourtesyPage(Exception exception)
        {
            this.PrimalTrace(exception);
            var pathString = Tracer.SanitizeForLog(_context.Request.Url.PathAndQuery);
            Tracer.Trace("Redirecting from page: " + pathString, exception);
            // Response.Redirect with a URL alone ends the current response, so code after a call
            // to the public redirect methods does not run.
            _context.Response.Redirect("/CourtesyPage.aspx");
        }

        #endregion Methods
    }
}
