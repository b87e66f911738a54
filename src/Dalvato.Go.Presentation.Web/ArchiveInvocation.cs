/*
 * Answers a remote web call that estimates how much an archive run up to a given date would free,
 * writing the estimate as formatted bytes plus its share of the currently filled space, or an
 * error marker for any other command.
 */
using System;
using System.Globalization;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web
{
	public class ArchiveInvocation : WebRemoteInvocation
	{
		#region Properties

		public override string Key { get { return "ArchiveInvocation"; } }

		#endregion

		#region Methods

		protected override void Process()
		{
			var currenAction = Request["exec"] as string;

			// Without an exec value nothing is written to the response.
			if (String.IsNullOrEmpty(currenAction)) return;

			var sessionHelper = new SessionHelper(Context);
			
			if (Request.Form["exec"] == "update")
			{
				var day = Request.Form["day"] ?? String.Empty;
				var month = Request.Form["month"] ?? String.Empty;
				var year = Request.Form["year"] ?? String.Empty;
				
				// Missing or unparsable parts become 0, which the DateTime constructor rejects,
				// sending control to the catch below.
				var dayInt = day.TryParse(0, CultureInfo.InvariantCulture);
				var monthInt = month.TryParse(0, CultureInfo.InvariantCulture);
				var yearInt = year.TryParse(0, CultureInfo.InvariantCulture);
			    try
			    {
			        var dateOfExportChecksum = new DateTime(yearInt, monthInt, dayInt);
                    var estimatedReductionArchive = ArchiveManager.EstimatedReductionArchive(dateOfExportChecksum);

                    var estimatedReductionArchiveFormatted = Translation.Bytes(sessionHelper.CultureInfo, estimatedReductionArchive, bytesPrecision: 0);

                    var totalFullSpace = ArchiveManager.CurrentInfo.FilledBytes;
			        // Share of filled space, clamped to 0..1; an empty store reports 100%.
			        // Example: 250 of 1000 bytes gives 0.25, shown with one decimal place in the
			        // session culture.
			        var rawPercentage = totalFullSpace == 0 ? 1 :
			            ((decimal)estimatedReductionArchive / totalFullSpace * 1).Between(0, 1);
			        var estimatedReductionArchiveFormattedPercentage = rawPercentage.ToString("P1", sessionHelper.CultureInfo);
			        
			        var result = $"{estimatedReductionArchiveFormatted} ({estimatedReductionArchiveFormattedPercentage})";
                    Response.Write(result);
			    }
			    catch (Exception)
			    {
			        Response.Write(string.Empty);
			    }
			}
			else
			{
				Response.Write("{'error': true}");
			}

		}

		#endregion
	}
}
