/*
 * Answers form posts from the action settings page, chosen by the "exec" field, with raw delimited
 * text: a device's whitelisted commands, a command's argument labels, or a stored alarm-command
 * action's settings plus its command list and both argument lists. Process dispatches to
 * GetCommands and GetArguments, and the loadData case chains them in a fixed order. Commands are
 * read from the live site or, in offline mode, from the session's offline site. Argument labels
 * are always looked up in the live site's command list. Empty or missing inputs give an empty
 * body, and an unknown "exec" gives an error result.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using System.Collections.Generic;
using Dalvato.Go.Business.Offline;

namespace Dalvato.Go.Presentation.Web.Settings
{
/// <summary>
/// Gives the action settings page device commands and their arguments as plain strings: "$"
/// separates items and "@" separates groups.
/// </summary>
public class ActionCommandInvocation : WebRemoteInvocation
{
    #region fields

    /// <summary>
    /// Used only in loadData answers, to split the settings, commands and two argument lists.
    /// </summary>
    private const String GROUP_SEPARATOR = "@";
    /// <summary>
    /// Joins the items inside a group, and in command lists also joins each id to its description.
    /// </summary>
    private const String ITEM_SEPARATOR = "$";

    #endregion

    #region abstract methods

    public override string Key
    {
        get { return "ActionCommandInvocation"; }
    }

    #endregion

    /// <summary>
    /// Typed overload; it matches on the id's string form, the same as the string overload.
    /// </summary>
    internal static String GetArguments(CultureInfo culture, ResourceId commandId)
    {
        // A null command id yields an empty list, not an exception.
        if (commandId == null) return String.Empty;
        return GetArguments(culture, commandId.ToString());
    }

    internal static String GetArguments(CultureInfo culture, String commandId)
    {
        if (String.IsNullOrEmpty(commandId)) return String.Empty;
        // Ids are compared as strings and the first match wins, so duplicate ids resolve to the
        // earliest command in site order.
        DeviceCommandDescriptor command = TheSupervisor.Instance.CurrentSite.Commands.FirstOrDefault(d => d.Id.ToString() == commandId);

        if (command == null)
        {
            DebugHelper.Break();
            // An unknown id gives the same empty string as a command without arguments.
            return String.Empty;
        }
        else
        {
			// Boolean arguments are left out; the rest are numbered from 1 among those kept, so
			// "Argument 2" is the second non-boolean one.
			String arguments = StringHelper.Listing(command.Arguments.Where(a => a.Type != DataValueType.Boolean).Select((a, n) => a.Description == null ? String.Format("{0} {1}", DictionaryConstants.ARGUMENT[culture], n + 1) : Translation.TranslatableDescription(culture, a.Description)).ToList(), ITEM_SEPARATOR);
        // For example, a Boolean, an Int described "Speed" and an undescribed Int give "Speed$"
        // followed by the localized ARGUMENT label and 2.
        return arguments;
    }
    }

    #region handlers

    /// <summary>
    /// The guard reads the combined request collection but the switch reads only the form, so an
    /// "exec" sent only in the URL reaches the default error.
    /// </summary>
    protected override void Process()
    {
        String query = Request["exec"] as String;
        if (String.IsNullOrEmpty(query)) return;

        switch (Request.Form["exec"])
        {
            case "getCommandsHTML":
            {
                String deviceID = Request.Form["deviceID"];
                if(String.IsNullOrEmpty(deviceID))
                {
					DebugHelper.Break();
					break;
				}

                // The id is parsed as device coordinates inside GetCommands.
                String html = GetCommands(deviceID);
                Response.Write(String.Format("{0}", html));
                break;
            }

            case "getArgumentsHTML":
            {
                String commandId = Request.Form["commandID"] ?? String.Empty;

                if (String.IsNullOrEmpty(commandId))
                {
                    DebugHelper.Break();
                    break;
                }

                // Labels are translated with the page's culture.
                String html = GetArguments(CultureInfo, commandId);
                Response.Write(String.Format("{0}", html));
                break;
            }

            case "loadData":
            {
                String actionId = Request.Form["actionID"];
                
                if (String.IsNullOrEmpty(actionId))
                {
                    DebugHelper.Break();
                    break;
                }

                // Writes settings@commands@active args@inactive args; when there are no settings
                // the last three fields are empty, keeping four groups, and an unknown action
                // writes nothing.
                AlarmCommandCoupleAction action = ActionProvider.Get(Convert.ToInt32(actionId)) as AlarmCommandCoupleAction;
                // A non-numeric id makes Convert.ToInt32 throw; an action of another type casts to
                // null and the body stays empty.
                StringBuilder sb = new StringBuilder();
                if (action != null)
                {
                    sb.Append(action.SerializeSettings());
                    sb.Append(GROUP_SEPARATOR);

                    if (action.Settings == null)
                    {
						// These two separators plus the one above give "settings@@@", so the reply
						// still has four groups.
						sb.Append(GROUP_SEPARATOR);
						sb.Append(GROUP_SEPARATOR);
					}
                    else
                    {
						// The coordinates go out as a string and are parsed back by GetCommands.
						sb.Append(GetCommands(action.Settings.Coordinates.ToString()));
						sb.Append(GROUP_SEPARATOR);
						sb.Append(GetArguments(CultureInfo, action.Settings.CommandIdOnActive));
						sb.Append(GROUP_SEPARATOR);
						sb.Append(GetArguments(CultureInfo, action.Settings.CommandIdOnInactive));
					}
				}
                Response.Write(String.Format("{0}", sb.ToString()));
                break;
            }

            default:
                // Only this branch answers through WriteResponse; the known cases write raw text.
                WriteResponse(ActionResult.Error(DictionaryConstants.THERE_ARE_ERRORS));
                break;
        }
    }

    /// <summary>
    /// Lists only whitelisted commands as id$description pairs joined by "$", so ids and
    /// descriptions alternate in one flat list.
    /// </summary>
    private string GetCommands(String deviceId)
    {
        DeviceCoordinates deviceCoordinates = DeviceCoordinates.Parse(deviceId);


        // In offline mode commands come from the driver of the device stored in the session's
        // offline site, not from the live site.
        if (SessionHelper.IsInOfflineNetworkMode)
        {
            var offlineNetwork = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);
            // Every interface's devices are searched, and the first device whose coordinates equal
            // the parsed ones is used.
            OfflineDevice offlineDevice = offlineNetwork.Interfaces.SelectMany(x => x.Devices).FirstOrDefault(x => x.Coordinates == deviceCoordinates);

            if (offlineDevice == null)
            {
                DebugHelper.Break();
                return string.Empty;
            }

            // Uses the driver named on the offline device, with the same whitelist filter and pair
            // format as the live branch.
            IEnumerable<String> commandsAvailableForWhitelist =
                OfflineNetworkDriverHelpers.GetCommandFromDriver(offlineDevice.DriverName)
                .Where(d => AlarmCommandCoupleAction.WhiteLists.IsAvailable(d.Id)).Select(d => d.Id + ITEM_SEPARATOR + Translation.TranslatableDescription(CultureInfo, d.Description))
                .ToList();

            var offlineCommandsInfo =
                StringHelper.Listing(commandsAvailableForWhitelist, ITEM_SEPARATOR);

            return offlineCommandsInfo; //html
        }



        // A null from the site indexer means no device at those coordinates.
        IGeneralDevice device = TheSupervisor.Instance.CurrentSite[deviceCoordinates];
        if (device == null)
        {
            DebugHelper.Break();
            return String.Empty;
        }


		// For example, whitelisted commands 3 "Open" and 7 "Close" give "3$Open$7$Close".
		IEnumerable<String> commandsAvailforWhitelist = 
            device.GetCommandDescriptors()
                  .Where(d => AlarmCommandCoupleAction.WhiteLists.IsAvailable(d.Id))
                  .Select(d => d.Id + ITEM_SEPARATOR + Translation.TranslatableDescription(CultureInfo, d.Description))
                  .ToList();

        String commandsInfo = StringHelper.Listing(commandsAvailforWhitelist, ITEM_SEPARATOR);
        return commandsInfo;//html
    }


    #endregion
}
}
