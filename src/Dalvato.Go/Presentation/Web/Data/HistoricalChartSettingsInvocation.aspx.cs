/*
 * Passes the exec task and the session's historical request id to the data/historical
 * chart-settings-invocation process call, with no timeout options, unlike the chart and table
 * pages.
 */
using System;

using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Parameters;
using Dalvato.Go.Backend.Shared.Dto.Parameters.Data;
using Dalvato.Go.Presentation.Web.Constants;

using Newtonsoft.Json;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;

namespace Dalvato.Go.Presentation.Web.Data
{
    public class HistoricalChartSettingsInvocation : WebPage
    {       
        public override string RouteId => "no-route";
        protected void Page_Load(object sender, EventArgs e)
        {
            Process();
        }

        protected void Process()
        {
            string task = Request["exec"];

            // The id ties this call to the historical data request held in the current session;
            // Task carries exec as received, which is null when the parameter is absent.
            var requestDto = new DataHistoricalChartInvocationDtoRequest
            {
                Task = task,
                HistoricalDataRequestUniqueSessionId = SessionHelper.DataSession.HistoricalDataRequestUniqueSessionId
            };

            RemoteInvocation("data", "historical", requestDto, "chart-settings-invocation", "process");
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
