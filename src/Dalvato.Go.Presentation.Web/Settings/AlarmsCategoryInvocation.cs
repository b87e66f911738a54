/*
 * Turns comma-separated selections posted by a web form into XML fragments and writes them
 * straight to the response. Process reads the "exec" value and picks a branch. For
 * "buildDeviceXML" it groups device entries under interface elements. For "buildAlarmXML" it
 * writes one resource element per usable entry. An empty selection writes an empty response, and
 * any other command writes an error object.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using Dalvato.Go.Constants;
using Dalvato.Go.Common;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Business;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class AlarmsCategoryInvocation : WebRemoteInvocation
    {
        public override string Key
        {
            get { return "AlarmsCategoryInvocation"; }
        }

        protected override void Process()
        {
            // A missing or empty "exec" in any request collection ends the call with nothing
            // written, but the switch below reads the value from the posted form only.
            string exec = Request["exec"] as string;
            if (string.IsNullOrEmpty(exec))
                return;
            switch (Request.Form["exec"])
            {
                //BUILD DEVICE XML
                case "buildDeviceXML":
                    string deviceSelection = Request.Form["deviceSelection"]==null ? string.Empty : Request.Form["deviceSelection"];
                    if (string.IsNullOrEmpty(deviceSelection))
                    {
                        Response.Write("");
                        return;
                    }
                    string[] devices = deviceSelection.Split(',');
                    StringBuilder devicesSB = new StringBuilder();

                    // The value -1 means no interface element is open yet, so nothing needs
                    // closing before the first one.
                    int lastInterfaceId = -1;
                    foreach (string dev in devices)
                    {
                        string[] splittedId = dev.Split('.');
                        // Each entry is expected as seven prefix characters, then the interface
                        // id, a dot and the address. For example, an entry ending in "3.00_1A"
                        // gives interface 3 and address "00:1A". A malformed entry throws here.
                        int interfaceId = int.Parse(splittedId[0].Remove(0, 7));
                        string address = splittedId[1].Replace('_', ':');

                        // Only consecutive entries with the same id share an element, so ids 1, 2,
                        // 1 produce three interface elements.
                        if (lastInterfaceId != interfaceId)
                        {
                            if (lastInterfaceId != -1)
                                devicesSB.AppendLine("</interface>");

                            lastInterfaceId = interfaceId;
                            devicesSB.AppendLine(string.Format("<interface id=\"{0}\">", interfaceId));
                        }

                        devicesSB.AppendLine("<device address=\"" + SecurityElement.Escape(address) + "\"/>");
                    }
                    // chiusura dell'ultimo tag della stringa XML.
                    if (lastInterfaceId != -1)
                        devicesSB.AppendLine("</interface>");

                    string devicesXML = devicesSB.ToString();
                    Response.Write(devicesXML);
                    break;
                //BUILD ALARM XML
                case "buildAlarmXML":

                    string alarmSelection = Request.Form["alarmSelection"] == null ? string.Empty : Request.Form["alarmSelection"];
                    if (string.IsNullOrEmpty(alarmSelection))
                    {
                        Response.Write("");
                        return;
                    }
                    string[] alarms = alarmSelection.Split(',');
                    StringBuilder alarmSB = new StringBuilder();

                    foreach (string alrm in alarms)
                    {
                        // Entries without an underscore are skipped. The id is the text between
                        // the first and second underscore, so "a_5_b" gives "5".
                        if (alrm.IndexOf('_')>-1)
                            alarmSB.AppendLine("<resource id=\"" + SecurityElement.Escape(alrm.Split('_')[1]) + "\"/>");
                    }
                    string alarmsXML = alarmSB.ToString();
                    Response.Write(alarmsXML);
                    break;

                default:
                    Response.Write("{'error': true}");
                    break;
            }
        }
    }
}
