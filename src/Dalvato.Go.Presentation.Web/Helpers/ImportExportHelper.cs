using System.Web;

namespace Dalvato.Go.Presentation.Web.Helpers
{
    /// <summary>
    /// Hands files to the browser as downloads (written from its caller, the scheduler prints page, in the
    /// form ExportHelper sends its PDF exports).
    /// </summary>
    internal static class ImportExportHelper
    {
        public static void ExportToPdf(byte[] data, string fileName, HttpContext context)
        {
            HttpResponse response = context.Response;
            response.ContentType = "application/pdf";
            response.AddHeader("content-disposition", "attachment;filename=\"" + fileName + "\"");
            response.BinaryWrite(data);
            response.End();
        }
    }
}
