/*
 * Serves the scheduler-action settings page over web requests, choosing its work from the posted
 * "exec" value. It can answer with a JSON list of undersampling indexes, a JSON list of device or
 * interface values, a command's argument HTML, or a stored action's command id, argument HTML and
 * saved arguments joined into one string. Device and interface values are collected in a Set of
 * ResponseObj and serialized once at the end of Process. Every other case writes its own output
 * and returns early, so it skips that final write. In offline network mode, stored actions are
 * read from the session's offline site instead of the live configuration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class SchedulerActionUtilityInvocation : WebRemoteInvocation
    {
        /// <summary>
        /// Value sent to the page for each device or interface entry; this code always sets id and
        /// display to the same string. Equality compares both fields, while the hash uses only id,
        /// which agrees because equal objects share an id.
        /// </summary>
        public class ResponseObj : IEquatable<ResponseObj>
        {
            public string display { get; set; }

            public string id { get; set; }

            public static bool operator ==(ResponseObj a, ResponseObj b)
            {
                // Returns false when exactly one side is null. When both are null the second line
                // returns true. Otherwise the comparison goes to Equals(ResponseObj).
                if ((!object.Equals(a, null) || !object.Equals(b, null)) && (object.Equals(a, null) || object.Equals(b, null)))
                    return false;
                return object.Equals(a, null) || a.Equals(b);
            }

            public static bool operator !=(ResponseObj a, ResponseObj b)
            {
                return !(a == b);
            }
            public override bool Equals(object obj)
            {
                var other = obj as ResponseObj;
                return !object.Equals(other, null) && Equals(other);
            }

            public override int GetHashCode()
            {
                // A null id throws here, so any entry put in a hashed collection needs a non-null
                // id.
                return id.GetHashCode();
            }
            public bool Equals(ResponseObj other)
            {
                // Dereferences other without a null check; Equals(object) and operator == screen
                // out null before reaching this.
                return object.Equals(id, other.id) && object.Equals(display, other.display);
            }
        }

        private const string GROUP_SEPARATOR = "@";
        private const string ITEM_SEPARATOR = "$";

        public override string Key
        {
            get
            {
                return "SchedulerActionUtilityInvocation";
            }
        }
        protected override void Process()
        {

            var action = Request["exec"] as string;
            // A missing or empty exec value ends the request with no output at all.
            if (string.IsNullOrEmpty(action)) return;

            var jsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Only getDevices and getInterfaces fill this; it is written as a JSON array after the
            // switch.
            var returning = new Set<ResponseObj>();


            switch (Request.Form["exec"])
            {

                case "getWeeklyUndersampling":
                    {
                        // Both undersampling cases write a JSON array of ints and return at once,
                        // bypassing the shared result write.
                        List<int> either = ScheduledDataExport.WeeklyUndersamplingIndexes.ToList();

                        Response.Write(jsSerializer.Serialize(either));
                        return;
                    }

                case "getDailyUndersampling":
                    {
                        List<int> either = ScheduledDataExport.DailyUndersamplingIndexes.ToList();

                        Response.Write(jsSerializer.Serialize(either));
                        return;
                    }

                case "getDevices":
                    {

                        // argumentID selects what each device contributes: "address" gives the
                        // coordinate device id, "model" the model name, and any other value,
                        // including null, the long-alias-then-long-name display name.
                        var filter = Request.Form["argumentID"];
                        var interfaceId = Request.Form["interfaceID"];

                        var Devices = ScheduledActions.GetDevices(interfaceId);

                        foreach (IGeneralDevice device in Devices)
                        {
                            string item;
                            switch (filter)
                            {
                                case "address":
                                    item = device.Coordinates.DeviceId.ToString();
                                    break;
                                case "model":
                                    item = device.ModelName;
                                    break;
                                default:
                                    item = DeviceFormatter.Name(device, NamingPriority.LongAliasThenLongName);
                                    break;
                            }

                            returning.Add(new ResponseObj { id = item, display = item });
                        }
                    }
                    break;

                case "getInterfaces":
                    {

                        // "id" yields the interface coordinate id as text; any other argumentID
                        // yields the interface name.
                        var filter = Request.Form["argumentID"];

                        var Interfaces = ScheduledActions.GetInterfaces();

                        foreach (var iface in Interfaces)
                        {
                            string item;
                            switch (filter)
                            {
                                case "id":
                                    item = iface.Coordinates.Id.ToString();
                                    break;
                                default:
                                    item = iface.Name;
                                    break;
                            }
                            returning.Add(new ResponseObj { id = item, display = item });
                        }
                    }
                    break;
                case "getArgumentsHTML":
                    {
                        var command = Request.Form["commandID"] ?? string.Empty;
                        // With no commandID, the request stops after a debug break and writes
                        // nothing.
                        if (string.IsNullOrEmpty(command))
                        {
                            DebugHelper.Break();
                            return;
                        }
                        var html = GetArguments(command);

                        // Writing through the "{0}" format puts the HTML out unchanged, as the
                        // sole content of the reply.
                        Response.Write("{0}", html);
                        return;
                    }

                case "loadData":
                    {
                        int id;

                        var actionId = Request.Form["actionID"];
                        if (string.IsNullOrEmpty(actionId))
                        {
                            DebugHelper.Break();
                            return;
                        }
                        // A non-numeric actionID makes Convert.ToInt32 throw instead of returning.
                        id = Convert.ToInt32(actionId);
                        var sb = new StringBuilder();
                        string commandId = null;
                        string arguments = null;

                        bool offline = SessionHelper.IsInOfflineNetworkMode;

                        if (offline)
                        {
                            var currentOfflineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);
                            // Takes the first offline action with this id; only a ScheduledCommand
                            // supplies a command id and arguments.
                            var q = currentOfflineSite.ScheduledActions.FirstOrDefault(x => x.Id == id);
                            if (q != null)
                            {
                                var command = q.ScheduledAction as ScheduledCommand;
                                if (command != null)
                                {
                                    commandId = command.IdAsString;
                                    arguments = command.ArgumentsAsString;
                                }
                            }
                        }
                        else
                        {
                            // Online lookup uses the live configuration; an action that is not a
                            // ScheduledCommand casts to null and is treated as not found.
                            var c =
                                ScheduledActions.Configuration.Actions.Find(a => a.Id == id) as
                                    ScheduledCommand;
                            if (c != null)
                            {
                                commandId = c.IdAsString;
                                arguments = c.ArgumentsAsString;
                            }
                        }
                        // When no command was found the builder stays empty, so the reply is an
                        // empty string rather than an error.
                        if (commandId != null)
                        {
                            sb.Append(commandId);
                            sb.Append(GROUP_SEPARATOR);
                            var html = GetArguments(commandId);
                            sb.Append(html);
                            sb.Append(GROUP_SEPARATOR);
                            var valuePlaceholder = arguments;
                            sb.Append(valuePlaceholder);
                        }
                        Response.Write("{0}", sb);
                        return;
                    }

                default:
                    // An unrecognised exec value gets an error result built from the shared
                    // dictionary constant.
                    WriteResponse(ActionResult.Error(DictionaryConstants.THERE_ARE_ERRORS));
                    return;
            }

            // Reached only by getDevices and getInterfaces, each writing a JSON array of objects
            // with display and id fields.
            Response.Write(jsSerializer.Serialize(returning.ToList()));
        }

        private string GetArguments(string commandId)
        {
            // Builds the argument HTML for the given command using this request's culture.
            return ActionCommandInvocation.GetArguments(CultureInfo, commandId);
        }
    }
}
