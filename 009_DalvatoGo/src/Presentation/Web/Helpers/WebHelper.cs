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

        public static string NewReportWindow(string reportPage)
        {
            return
                $"<script language=\"javascript\" > window.open(\"{reportPage}\" , \"_blank\",  \"menubar=no,toolbar=no,resizable=yes,scrollbars=yes\") </script> ";
        }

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
            _context.Response.Redirect("/CourtesyPage.aspx");
        }

        #endregion Methods
    }
}
