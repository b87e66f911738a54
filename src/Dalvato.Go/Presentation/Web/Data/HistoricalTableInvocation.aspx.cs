/*
 * Validates paging parameters for a historical table request. It then forwards them, with the exec
 * task and the session's request id, to the data/historical table-invocation process call under a
 * timeout. Bad parameters end the request with a translated error block instead.
 */
using System;
using System.Web.UI;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Parameters;
using Dalvato.Go.Backend.Shared.Dto.Parameters.Data;
using Dalvato.Go.Presentation.Web.Constants;
using Newtonsoft.Json;
using NLog;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.Data
{
    public class HistoricalTableInvocation : WebPage
    {
        public override string RouteId => "no-route";

        /// <summary>
        /// Static, so every request shares it; values of zero or below fall back to 60000 ms.
        /// </summary>
        public static int WarningTimeoutMilliseconds { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            Process();
        }

        public void Process()
        {
            bool isParamsError = false;

            string task = Request["exec"];

            int count;
            if (int.TryParse(Request["count"], out count))
            {
                // Clamps count to 0..100, then treats 0 as no limit. For example, -5 becomes 0 and
                // then int.MaxValue, 250 becomes 100, and 40 stays 40.
                if (count < 0)
                    count = 0;
                else if (count > 100)
                    count = 100;

                if (count == 0)
                    count = int.MaxValue;
            }
            else
                isParamsError = true;          

            // A missing or non-numeric nextId is also an error; both checks run, so one message
            // covers either failure.
            int nextId;
            if (!int.TryParse(Request["nextId"], out nextId))
                isParamsError = true;

            if(isParamsError)
            {
                // Writes HTML, not JSON, and skips the remote call entirely.
                Response.Write(string.Format("<div class=\"generalmessage actionfeedback\"><p>{0}</p></div>", DictionaryConstants.THERE_ARE_ERRORS.Translate(CultureCode)));
                return;
            }

            var requestDto = new DataHistoricalTableInvocationDtoRequest
            {
                NextId = nextId,
                Task = task,
                UpTo = count,
		        HistoricalDataRequestUniqueSessionId = SessionHelper.DataSession.HistoricalDataRequestUniqueSessionId
            };

            // Same fallback as the chart page: 0 yields 60000.
            var warningTimeoutMilliseconds = WarningTimeoutMilliseconds>0? WarningTimeoutMilliseconds : 60000;
            RemoteInvocation(
                new ApiClientOptions<string>
                {
                   Timeout = warningTimeoutMilliseconds,
                   ResponseIfTimeout = () => "TIMEOUT"
                },
                "data", "historical", requestDto, "table-invocation", "process");
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
        }
    }
}
