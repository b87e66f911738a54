using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Utils.ZipManager;

namespace Dalvato.Go.Presentation.Web
{
    public class DiagnosticsDownloadInvocation : WebRemoteInvocation
    {
        #region Key

        public override string Key
        {
            get { return "Debug"; }
        }

        #endregion

        #region Protected Methods

        protected override void Process()
        {
            // Extract parameters
            string exec = Request["exec"] as string;
            string maxmb = Request["maxmb"] as string;
            exec = string.IsNullOrEmpty(exec) ? "" : exec.Trim().ToLowerInvariant();

            // maxmb defaults to 4 when absent or unparsable; it caps the size of each individual
            // file, not of the archive.
            int sizeUpperBoundInMb = !string.IsNullOrEmpty(maxmb) ? maxmb.Trim().ToLowerInvariant().TryParse(4, CultureInfo) : 4;

            if (exec == "")
            {
                /* Zip bin files and logfiles and send them to user through a web response
                 * Allowed parameters on query string:
                 * maxmb: maximum size of uncompressed data in mb (affect zip file size, alter affects the time needed to generate the package)
                 */
                ZipAndSendDiagnosticFiles(sizeUpperBoundInMb);
            }
            else if (exec == "reloadsettings" || exec == "rs")
            {
                // Reloads generic settings from storage and returns without writing any response
                // body.
                GenericSettings.Reload();
            }
        }

        #endregion

        #region Methods

        private void ZipAndSendDiagnosticFiles(int sizeUpperBoundInMb)
        {
            /* Zip bin files and logfiles and send them to user through a web response */
            ZipManager zipManager = new ZipManager();
            // The archive is written to a fixed path in the bin folder, so concurrent requests
            // share and overwrite the same file.
            string outputFileName =Path.Combine(Paths.BinFolder, "Diagnostics.zip");
            var logFiles = Directory.GetFiles(Paths.TraceFolder, "*.txt");
            var configFiles = Directory.GetFiles(Paths.BinFolder, "*.config");
            var xmlFiles = Directory.GetFiles(Paths.BinFolder, "*.xml");
            IEnumerable<string> files = Utilities.MergeArrays(logFiles, configFiles, xmlFiles).Where(file =>
            {
                FileInfo info = new FileInfo(file);
                // Files larger than the limit are left out of the archive entirely, not truncated.
                // Example: maxmb=4 keeps files up to 4194304 bytes.
                return info.Length <= 1024L*1024*sizeUpperBoundInMb; // Max N MB
            });

            // Compression level 9 trades generation time for a smaller archive.
            zipManager.ZipFiles(outputFileName, files.ToArray(), 9);

            /* Send file to end user */
            Response.ContentType = "application/zip";
            // The file name carries the plant name and a sortable timestamp so downloads from
            // different plants and times do not collide.
            string header = "attachment;filename=\"Diagnostics_" + GenericSettings.PlantName.Value + "_" + StringHelper.LexicographicTimestampFormat(DateTime.Now) + ".zip\"";
            Response.AddHeader("content-disposition", header);
            Response.Charset = "UTF-8";
            var bytes = File.ReadAllBytes(outputFileName);
            Response.Write(bytes, 0, bytes.Length);
            // Response.End stops the page pipeline so nothing else is appended after the zip
            // bytes.
            Response.End();
        }

        #endregion
    }
}
