/*
 * Serves a page with no route that turns request parameters into remote calls on the tools-layout
 * controller. Page_Load calls Process, which requires an id and builds a single-layout DTO from
 * it. The req value then chooses the action: device update, chevron, command, parameter write or
 * parameter read, each adding its own fields. A missing required field or an unknown req ends
 * without a call. A rebuild request instead posts to the layouts rebuild endpoint. The image,
 * label and title hooks do nothing, and pre-render is skipped.
 */
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Presentation.Web;
using System;

namespace Dalvato.Go.Frontend.Web.Tools
{
    public class LayoutInvocation : WebPage
    {
        public override string RouteId => "no-route";
        protected override bool SkipPreRender => true;
        /// <summary>
        /// Lock object for the dispatch in Process; it belongs to this page instance.
        /// </summary>
        private readonly object _synch = new object();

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
            // Request[...] searches the query string, form, cookies and server variables in turn,
            // so these values may come from any of them.
            string id = Request["id"];
            if (id == null)
                return; // so - not this time

            // Convert.ToInt32 throws on non-numeric text, for example id "12" gives LayoutId 12
            // but "abc" fails before any dispatch.
            SingleLayoutInvocationDto invoke = new SingleLayoutInvocationDto
            {
                LayoutId = Convert.ToInt32(id)
            };

            lock (_synch)
            {
                string req = Request["req"];
                switch (req)
                {
                    case "dev":
                        string key = Request["key"];
                        if (key == null)
                            return;

                        invoke.Key = Convert.ToInt32(key);
                        this.RemoteInvocation($"tools-layout", "single-layout", invoke, $"invocation", "device-update");
                        return;

                    case "chevron":
                        string keys = Request["keys"];
                        if (keys == null)
                            return;

                        invoke.Keys = keys;
                        this.RemoteInvocation($"tools-layout", "single-layout", invoke, $"invocation", "chevron");
                        return;

                    // Reads the same "key" parameter as "dev" but sends it as a command; a
                    // non-numeric key makes Int32.Parse throw.
                    case "cmd":
                        string command = Request["key"];
                        if (command == null)
                            return;

                        int cmdKey = Int32.Parse(command);
                        invoke.Key = cmdKey;
                        this.RemoteInvocation($"tools-layout", "single-layout", invoke, $"invocation", "command");
                        return;

                    // Needs both key and value; the value is sent as text without parsing, while
                    // the key must be an integer.
                    case "pw":
                        string pwKey = Request["key"];
                        if (pwKey == null)
                            return;

                        string pwValue = Request["value"];
                        if (pwValue == null)
                            return;

                        int pw = Int32.Parse(pwKey);
                        invoke.Key = pw;
                        invoke.ValueAsText = pwValue;
                        this.RemoteInvocation($"tools-layout", "single-layout", invoke, $"invocation", "parameter-write");
                        return;

                    // Sends only the LayoutId, with no key or value fields set.
                    case "pr":
                        this.RemoteInvocation($"tools-layout", "single-layout", invoke, $"invocation", "parameter-read");
                        return;

                    // The id check above still applies here, although this call posts an empty
                    // body and does not use the single-layout DTO.
                    case "rebuild":
                        var r = Post<string, LayoutListControllerDto>("", "tools-layout", "layouts", "rebuild");
                        var data = r.Data;
                        break;
                }
            }
        }
    }
}
