/*
 * Answers an "exec=getdevices" remote call with a JSON array of checkbox names for every device a
 * scheduled action targets on the current site, so the page can tick those devices. The action
 * comes from the posted "actionId", a type and an id joined by the filter delimiter; any other
 * exec value writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Supervisor;
using static Dalvato.Go.Supervisor.ScheduledActions;
using System.Web.Script.Serialization;
using Newtonsoft.Json;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public class CommandsManagerInvcation : WebRemoteInvocation
    {
        public override string Key
        {
            get { return "CommandsManagerInvcation"; }
        }

        #region Methods
        protected override void Process()
        {
            string action = Request["exec"] as string;
            if (string.IsNullOrEmpty(action))
                return;

            // The exec value is matched after trimming and lowercasing, so "GetDevices " also
            // matches.
            if ((action = action.Trim().ToLowerInvariant()) == "getdevices")
            {
                List<string> items = new List<string>();
                JavaScriptSerializer serializer = new JavaScriptSerializer();

                string selectId = Request.Form["actionId"];
                string[] splittedVal = selectId.Split(NetworkFilterCommandsSection.Delimiter); // Inside array res[0] = Type, res[1] = ID
                int actionId = Convert.ToInt32(splittedVal[1]); // es "A.76"
                // Only scheduled actions are searched, so a command id returns an empty list.
                ScheduledAction scheduledAction = splittedVal[0].Trim() == "A"
                    ? Configuration.Actions.Find(a => a.Id == actionId)
                    : null;
                if (scheduledAction != null)
                {
                    SiteProjection siteProjection = scheduledAction.Project(TheSupervisor.Instance.CurrentSite);
                    // Each device's coordinate text becomes "chkdev_" plus the coordinates with
                    // every ':' replaced by '_', the same field-name prefix the Commands page
                    // reads back.
                    items.AddRange(
                        siteProjection.Devices.AsList().Select(
                            device => "chkdev_" + device.Coordinates.ToString().Replace(':', '_')));
                }
                // serialize the array result into a JSON string
                Response.Write(serializer.Serialize(items));
            }
        }

        #endregion
    }
}
