/*
 * Acts as a JSON endpoint for the historical-data page: on load it reads the "exec" request value,
 * builds a request object carrying the session's historical-data request id plus whichever form
 * fields that action needs, and forwards it to a backend "data/historical/invocation" action. Only
 * "getselectableresources" builds a body here, by rendering the selectable-resource grid to HTML
 * and serializing it with the HACCP flags. Every other branch calls RemoteInvocation and leaves
 * the local response string empty. The HTTP response is then cleared, typed as UTF-8 JSON, written
 * and ended.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Web;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;

#pragma warning disable IDE1006

namespace Dalvato.Go.Presentation.Web.Data
{
    public class HistoricalInvocation : WebPage
    {
        public override string RouteId => "no-route";

        /// <summary>
        /// Page load.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load is the only entry point, so every request to this page runs Process with
            // the current context.
            Process(Context);
        }

        /// <summary>
        /// Left empty because Process ends the response before any page markup is produced.
        /// </summary>
        protected override void SetImages() { }
        protected override void SetLabels() { }
        protected override void SetTitle() { }

        public void Process(HttpContext Context)
        {
            var Request = Context.Request;

            Console.WriteLine("HistoricalInvocation.rix invoked");

            var Exec = Request["exec"];
            var Response = string.Empty;
            // Built fresh for each call with the session id. An "exec" value that is missing or
            // matches no case sends an empty body.
            var Data = new DataHistoricalInvocationDtoRequest
            {
                HistoricalDataRequestUniqueSessionId = SessionHelper.DataSession.HistoricalDataRequestUniqueSessionId
            };

            switch (Exec)
            {
                case "getselectableresources":
                    // Post wraps its result. Its Data carries both the resource result and the
                    // generic settings whose column count sizes the grid.
                    var selectableResources = Post<DataHistoricalInvocationDtoRequest, DataHistoricalInvocationSelctableResourcesDto>
                        (Data, "data", "historical", "invocation", "get-selectable-resources", null).Data;

                    Response = BuildResxTableJson(selectableResources.Result.Aggregated, selectableResources.GenericSettings.LiteGridNumberOfColumns, selectableResources.Result.SelectedResources,
                        selectableResources.Result.HistoricalProfileIsHaccp, selectableResources.Result.HistoricalProfileCanBeHaccp);
                    break;
                case "getcurrentresources":
                    RemoteInvocation("data", "historical", Data, "invocation", "get-current-resources", null);
                    break;
                case "iscurrentresourceshaccp":
                    // The resources value is passed through as the raw form string, with no
                    // parsing here.
                    Data.Resources = Request.Form["resources"];
                    RemoteInvocation("data", "historical", Data, "invocation", "is-current-resources-haccp", null);
                    break;
                case "getprofiles":
                    RemoteInvocation("data", "historical", Data, "invocation", "get-profiles", null);
                    break;
                case "loadprofile":
                    Data.ProfileId = Request.Form["profileId"];
                    RemoteInvocation("data", "historical", Data, "invocation", "load-profile", null);
                    break;
                case "deleteprofile":
                    Data.ProfileId = Request.Form["profileId"];
                    RemoteInvocation("data", "historical", Data, "invocation", "delete-profile", null);
                    break;
                case "saveprofile":
                    Data.ProfileId = Request.Form["profileId"];
                    Data.ProfileName = Request.Form["profileName"];
                    Data.ProfileIsHaccp = Request.Form["profileIsHaccp"];
                    RemoteInvocation("data", "historical", Data, "invocation", "save-profile", null);
                    break;
                case "setresources":
                    Data.Resources = Request.Form["resources"];
                    Data.Haccp = Request.Form["haccp"];
                    RemoteInvocation("data", "historical", Data, "invocation", "set-resources", null);
                    break;
                case "setarchive":
                    Data.Label = Request.Form["label"];
                    // The client's field names differ from the request object's: "sampAprox" fills
                    // Undersampling and "sampMult" fills Multiplier.
                    Data.Undersampling = Request.Form["sampAprox"];
                    Data.Multiplier = Request.Form["sampMult"];
                    RemoteInvocation("data", "historical", Data, "invocation", "set-archive", null);
                    break;
                case "settimestamp":
                    // The type, from and to fields are copied as raw strings, so any validation of
                    // the time range happens past this call.
                    Data.TimeType = Request.Form["type"];
                    Data.TimeFrom = Request.Form["from"];
                    Data.TimeTo = Request.Form["to"];
                    RemoteInvocation("data", "historical", Data, "invocation", "set-timestamp", null);
                    break;
                case "timeintervalmovenext":
                    RemoteInvocation("data", "historical", Data, "invocation", "time-interval-move-next", null);
                    break;
                case "timeintervalmoveprev":
                    RemoteInvocation("data", "historical", Data, "invocation", "time-interval-move-prev", null);
                    break;
            }

            // Clear drops anything already buffered so only the JSON reaches the client. End then
            // stops the rest of the page lifecycle.
            Context.Response.Clear();
            Context.Response.ContentType = "application/json; charset=utf-8";
            Context.Response.Write(Response);
            Context.Response.End();
        }

        /// <summary>
        /// Renders the grid into a StringBuilder through LiteGrid, then packs the HTML and both
        /// HACCP flags into one JSON object for the client.
        /// </summary>
        private string BuildResxTableJson(SiteProjectionDto aggregated, int GenericSettingsLiteGridNumberOfColumns, List<ResourceCoordinatesDto> selectedResources, bool HistoricalProfileIsHaccp, bool HistoricalProfileCanBeHaccp)
        {
            var json = new JsonResxTable();
            var html = new StringBuilder();

            // Configured for picking resources: checkboxes and interface ids are shown, live
            // values are hidden, and groups start collapsed.
            var settings = new LiteGridSettings()
            {
                Columns = GenericSettingsLiteGridNumberOfColumns,
                Projection = aggregated,
                SelectedResources = selectedResources,
                ShowInterfaceId = true,
                ShowRealTimeValues = false,
                ShowSelectionCheckboxes = true,
                StartCollapsed = true
            };

            LiteGrid.RenderLiteTable(html, settings, CultureInfo, true);

            json.Html = html.ToString();
            // The property name is spelled IsHacpp, but it is serialized under the "isHaccp" key.
            json.IsHacpp = HistoricalProfileIsHaccp;
            json.CanBeHaccp = HistoricalProfileCanBeHaccp;

            return Common.Helpers.JsonHelper.Serialize(json);
        }

        /// <summary>
        /// The DataMember names set the JSON keys the client reads, so renaming the properties does
        /// not change the output.
        /// </summary>
        [DataContract]
        public class JsonResxTable
        {
            [DataMember(Name = "isHaccp")]
            public bool IsHacpp { get; set; }

            [DataMember(Name = "canBeHaccp")]
            public bool CanBeHaccp { get; set; }

            [DataMember(Name = "html")]
            public string Html { get; set; }

        }
    }
}
