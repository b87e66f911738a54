/*
 * Forwards a chart task from the exec request parameter, together with the session's historical
 * request id, to the data/historical chart-invocation process call. The response is typed as UTF-8
 * JSON and the call runs under a configurable timeout.
 */
using System;
using System.Threading;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Parameters;
using Dalvato.Go.Backend.Shared.Dto.Parameters.Data;
using Dalvato.Go.Presentation.Web.Constants;
using Newtonsoft.Json;
using NLog;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;

namespace Dalvato.Go.Presentation.Web.Data
{
    public class HistoricalChartInvocation : WebPage
    {
        /// <summary>
        /// Static, so every request shares it; zero or a negative value means the 60000 ms default
        /// below is used.
        /// </summary>
        public static int WarningTimeoutMilliseconds { get; set; }

        public override string RouteId => "no-route";
        protected void Page_Load(object sender, EventArgs e)
        {
            Process();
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

        protected void Process()
        {
            string task = Request["exec"];

            var requestDto = new DataHistoricalTableInvocationDtoRequest
            {
                Task = task,
		HistoricalDataRequestUniqueSessionId = SessionHelper.DataSession.HistoricalDataRequestUniqueSessionId
            };

            Context.Response.ContentType = "application/json; charset=utf-8";
            // Example: WarningTimeoutMilliseconds left at 0 gives 60000, and set to 15000 gives
            // 15000.
            var warningTimeoutMilliseconds = WarningTimeoutMilliseconds>0? WarningTimeoutMilliseconds : 60000;
            // The options pair the timeout with a callback that yields the literal TIMEOUT string
            // as the response value.
            RemoteInvocation(
                new ApiClientOptions<string>
                {
                    Timeout = warningTimeoutMilliseconds,
                    ResponseIfTimeout = () => "TIMEOUT"
                },
                "data", "historical", requestDto, "chart-invocation", "process");
        }
    }
}
