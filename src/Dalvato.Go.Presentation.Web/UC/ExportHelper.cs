using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using Dalvato.Go.Business.Data.Historical.Reports;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.UC
{
    internal static class ExportHelper
    {
        #region CSV

        public static void RenderExportHistoricalDataCsv(HttpResponse response, CultureInfo culture, IHistoricalDataRequest request)
        {
            string fileName = FileNameFormatter.GetHistoricalDataCsv(culture);

            // The CSV is sent with the Excel content type, and the UTF-8 preamble is written first
            // so Excel reads the encoding correctly.
            response.ContentType = "application/vnd.ms-excel";
            response.AddHeader("content-disposition", "attachment;filename=\"" + fileName + "\"");
            response.BinaryWrite(Encoding.UTF8.GetPreamble());

            // support for cancellation
            bool canceled = false;

            try
            {
                // force samples to null for csv (these are for PDF only) and for VariationsOnly
                var actualRequest = request.DeepClone();
                actualRequest.Options.VariationsOnly = true;
                actualRequest.Options.Samples = null;
                // The export polls this condition and stops once it returns true.
                actualRequest.SetEndingCondition(() => canceled);

                DataExportCsvFile.GenerateHistorical(response.Write, actualRequest, HistoricalDataExportSettings.Excel(culture));
            }
            finally
            {
                // flag the request as canceled so in case it is running in a background thread 
                // it could possibly terminate earlier            
                canceled = true;
            }

            // End stops the page pipeline so no page markup is appended to the file.
            response.End();
        }


        #endregion

        #region Pdf
        // PDF_REPORTS is not defined: 030's PDF reports (DataExportPdfFile, ReportTemplates) are left out of the build,
        // as their engine, QuestPDF, is not to be had (see parts/030.props); so are these PDF exports and their callers'
        // PDF actions. The CSV export above is built.
#if PDF_REPORTS

        public static void RenderExportHistoricalDataPdf(HttpResponse response, CultureInfo culture, IHistoricalDataRequest request)
        {
            string fileName = String.Format("DataExport_{0}_Historical_{1}.pdf", GenericSettings.PlantName.Value, StringHelper.LexicographicTimestampFormat(DateTime.Now));
            // Removes characters the plant name may bring that are not valid in a file name before
            // it is used as a path and header value.
            fileName = FileSystemHelper.EpurateCharacters(fileName, true);
            string path = Path.Combine( Paths.GetTempPath(), fileName);
            // On failure it returns without writing headers, and the normal page response goes on.
            if (!DataExportPdfFile.ExportHistorical(request, ReportTemplates.Current.Historical, culture, path))
                return;

            response.ContentType = "application/pdf";
            response.AddHeader("content-disposition", "attachment;filename=\"" + fileName + "\"");

            // The bytes are read before the temp file is deleted, so the file does not stay in the
            // temp folder after the response is sent.
            var data = File.ReadAllBytes(path);
            FileSystemHelper.SafeDelete(path, false);

            response.BinaryWrite(data);

            response.End();
        }

        public static void RenderExportRealTimePdf(HttpResponse response, CultureInfo culture, IResourceProfile profile, IGeneralHierarchy site, bool fallBack)
        {
            string fileName = String.Format("DataExport_{0}_Flash_{1}.pdf", GenericSettings.PlantName.Value, StringHelper.LexicographicTimestampFormat(DateTime.Now));
            fileName = FileSystemHelper.EpurateCharacters(fileName, true);
            string path = Path.Combine( Paths.GetTempPath(), fileName);
            // fallBack is passed through unchanged to ExportFlash; on failure nothing is written.
            if (!DataExportPdfFile.ExportFlash(profile, site, ReportTemplates.Current.RealTime, culture, path, fallBack))
                return;

            response.ContentType = "application/pdf";
            response.AddHeader("content-disposition", "attachment;filename=\"" + fileName + "\"");

            var data = File.ReadAllBytes(path);
            FileSystemHelper.SafeDelete(path, false);

            response.BinaryWrite(data);

            response.End();

        }

#endif
        #endregion

    }
}
