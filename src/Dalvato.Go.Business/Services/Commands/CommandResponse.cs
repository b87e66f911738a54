/*
 * Runs a command request against the devices a filter selects and serialises each device's outcome
 * as an XML commandResponse string. Write calls Create, which evaluates the request's device
 * filter on the hierarchy and keeps the online devices. For each device, Create checks the link,
 * looks up the command, copies the request arguments through SetArgumentValues and executes the
 * command, recording one CommandResult per device. The overall result is derived from that list
 * afterwards, and both result enums become attribute text through the two lookup dictionaries.
 * Commands run as a side effect of building the response, so calling Write twice runs them twice.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants.Enums;
using System.Text;

namespace Dalvato.Go.Business.Services.Commands
{
    /// <summary>
    /// An instance only holds the per-device results list. Instances are built inside Create and
    /// read back by Write.
    /// </summary>
    internal sealed class CommandResponse
    {

        /// <summary>
        /// Command execution happens entirely inside Create before any XML is written, so every
        /// device's outcome is final by the time it is serialised.
        /// </summary>
        public static string Write(IGeneralHierarchy hierarchy, CommandRequest request)
        {
            CommandResponse response = Create(hierarchy, request);
            StringBuilder str = new StringBuilder();

            // The writer is disposed at the end of the using block, which flushes buffered output
            // into str. Reading str inside the block could miss the last elements.
            using (XmlTextWriter writer = new XmlTextWriter(new System.IO.StringWriter(str)) { Formatting = Formatting.Indented })
            {
                // The declaration is written raw, so it carries only the version and no encoding
                // attribute.
                writer.WriteRaw(@"<?xml version=""1.0""?>");

                //
                // commandResponse
                writer.WriteStartElement("commandResponse");
                // WriteAttributeValue is called here, where the parameter response uses
                // WriteAttributeString.
                writer.WriteAttributeValue("overallResult", MapResultOverall[response.OverallResult]);

                // Writes one commandResult element per device, in the order Create added them,
                // which follows the order of the filtered device list.
                foreach (var deviceResult in response.DeviceResults)
                {
                    // commandResult
                    writer.WriteStartElement("commandResult");
                    writer.WriteAttributeValue("deviceCoordinates", deviceResult.DeviceCoordinates.ToString());
                    // Every CommandResultDevice member has an entry in MapResultDevice, so this
                    // lookup finds a string for any outcome Create assigns.
                    writer.WriteAttributeValue("result", MapResultDevice[deviceResult.Result]);

                    writer.WriteEndElement();
                }

                // Closes commandResponse, so every commandResult element ends up nested inside it.
                writer.WriteEndElement();
            }

            return str.ToString();
        }

        #region private

        /// <summary>
        /// Generates feedback request general answer.
        /// </summary>
        private static CommandResponse Create(IGeneralHierarchy hierarchy, CommandRequest request)
        {
        
            // Only online devices are kept, so offline devices never appear in the response. With
            // no online match the overall result is noDeviceSelected.
            IEnumerable<DeviceCoordinates> pathsOfDevicesSelected = request.DeviceFilter.EvaluateOn(hierarchy).Devices.Where(d=>d.IsOnline).Select(d => d.Coordinates);
            CommandResponse commandTemplateRequestResult = new CommandResponse();
            // Read once and reused for every selected device.
            ResourceId commandId = request.CommandId;

            foreach (var path in pathsOfDevicesSelected)
            {
                var logicalDevice = hierarchy.LogicalSpace[path];
                // The result is added before its outcome is set; Result defaults to Ok until one
                // of the branches assigns it.
                var deviceCommandResult = new CommandResult() { DeviceCoordinates = path };
                commandTemplateRequestResult.DeviceResults.Add(deviceCommandResult);

                // The checks run in a fixed order and the first match decides the outcome. A
                // device without a link gets NoLink even if it lacks the command, and a device
                // without the command gets NotSupported even if the arguments are wrong.
                if (logicalDevice.IsNoLink)
                {
                    deviceCommandResult.Result = CommandResultDevice.NoLink;
                }
                else
                {
                    var commandDescriptor = logicalDevice.GetCommandInstance(commandId);
                    if (commandDescriptor == null)
                    {
                        deviceCommandResult.Result = CommandResultDevice.NotSupported;
                    }
                    else if (!SetArgumentValues(request, commandDescriptor))
                    {
                        // Argument values are written onto this device's own command instance, so
                        // each device's descriptor is filled separately from the same request.
                        deviceCommandResult.Result = CommandResultDevice.ArgumentError;
                    }
                    else
                    {
                   
                        // The configured timeout is cast to TimeSpan, and a false return is
                        // reported as NotExecuted.
                        var executed = commandDescriptor.Execute((TimeSpan)GenericSettings.CommandExecutionTimeout);
                        deviceCommandResult.Result = executed ? CommandResultDevice.Ok : CommandResultDevice.NotExecuted;
                    }
                }
            }

            return commandTemplateRequestResult;
        }

        /// <summary>
        /// Passes the arguments values to the command descriptor
        /// </summary>
        /// <returns>false if there's a problem with arguments</returns>
        private static bool SetArgumentValues(CommandRequest request, DeviceCommandInstance descriptor)
        {
            // The count must match exactly. Duplicate ids can still pass this check; the check on
            // each argument below flags them.
            if (descriptor.Arguments.Count != request.Arguments.Argument.Count)
            {
                return false;
            }

            // Collects a failure from any step. Once it is set, the outer loop stops at its next
            // pass and the method returns false.
            bool isError = false;

            foreach (var commandArgument in descriptor.Arguments)
            {
                if (isError)
                {
                    break;
                }
                // Each descriptor argument must be matched by exactly one request element;
                // a missing or repeated id is flagged as an error.
                if (request.Arguments.Argument.Count(a => a.Id == commandArgument.Id) != 1)
                {
                    isError = true;
                    break;
                }
                // After the count check above, this loop runs exactly once, for the single
                // matching element.
                foreach (var argElem in request.Arguments.Argument.Where(a => a.Id == commandArgument.Id))
                {
                    if (argElem == null)
                    {
                        isError = true;
                        continue;
                    }

                    try
                    {
                        // The declared ValueType and the argument's runtime generic type must both
                        // agree. For example, ValueType Text on a CommandArgument<decimal> is an
                        // error rather than a conversion.
                        switch (commandArgument.ValueType)
                        {

                            case DataValueType.Text:
                                if (commandArgument is CommandArgument<string> stringArg)
                                {
                                    // Text is taken verbatim, with no parsing or trimming.
                                    stringArg.Value = argElem.Value;
                                }
                                else
                                {
                                    isError = true;
                                }
                                break;

                            case DataValueType.NumericThreshold:
                                if (commandArgument is CommandArgument<decimal> decArg)
                                {
                                    // XmlConvert uses invariant XML formats, for example "12.5"
                                    // and "true"/"1", whatever the request culture.
                                    decArg.Value = System.Xml.XmlConvert.ToDecimal(argElem.Value);
                                }
                                else
                                {
                                    isError = true;
                                }
                                break;

                            case DataValueType.Bool:
                                if (commandArgument is CommandArgument<bool> boolArg)
                                {
                                    boolArg.Value = System.Xml.XmlConvert.ToBoolean(argElem.Value);
                                }
                                else
                                {
                                    isError = true;
                                }
                                break;

                            case DataValueType.DateTime:
                                if (commandArgument is CommandArgument<DateTime> dateTimeArg)
                                {
                                    // The parsed value has DateTimeKind.Unspecified.
                                    dateTimeArg.Value = System.Xml.XmlConvert.ToDateTime(argElem.Value, XmlDateTimeSerializationMode.Unspecified);
                                }
                                else
                                {
                                    isError = true;
                                }
                                break;

                            // Any ValueType without a case here fails the whole argument set.
                            default:
                                // unmanaged
                                isError = true;
                                break;

                        }
                    }
                    catch
                    {
                        // Parse failures such as a malformed number are turned into an argument
                        // error rather than thrown.
                        isError = true;
                    }
                }
            }

            // Even when every argument parses, the command is refused unless the descriptor
            // reports it can execute.
            return !isError && descriptor.CanExecute;
        }

        /// <summary>
        /// Computed only from the device results and mapped to text through MapResultOverall.
        /// </summary>
        private enum CommandResultOverall
        {
            AllOk,
            SomeErrors,
            NoDeviceSelected
        }
        /// <summary>
        /// These strings are the exact overallResult attribute values written to the XML.
        /// </summary>
        private static readonly Dictionary<CommandResultOverall, string> MapResultOverall = new Dictionary<CommandResultOverall, string>{
			{CommandResultOverall.AllOk, "allOk"},
			{CommandResultOverall.SomeErrors, "someErrors"},
			{CommandResultOverall.NoDeviceSelected, "noDeviceSelected"}
        };

        /// <summary>
        /// Each member needs an entry in MapResultDevice; a member without one would make the
        /// lookup in Write throw KeyNotFoundException.
        /// </summary>
        private enum CommandResultDevice
        {
            Ok,
            NotSupported,
            NoLink,
            ArgumentError,
            NotExecuted,
        }
        private static readonly Dictionary<CommandResultDevice, string> MapResultDevice = new Dictionary<CommandResultDevice, string>{
			{CommandResultDevice.Ok, "ok"},
            {CommandResultDevice.NotSupported,"notSupported"},
            {CommandResultDevice.NoLink, "noLink"},
			{CommandResultDevice.ArgumentError, "argumentError"},
            {CommandResultDevice.NotExecuted,"notExecuted"}
        };

        /// <summary>
        /// Pairs one device's coordinates with its outcome. It is mutable because Create adds it to
        /// the list before deciding the outcome.
        /// </summary>
        private sealed class CommandResult
        {
            public CommandResultDevice Result
            {
                get;
                set;
            }

            public DeviceCoordinates DeviceCoordinates
            {
                get;
                set;
            }
        }

        /// <summary>
        /// The list is created on first access, so a new CommandResponse starts with an empty list
        /// without a constructor.
        /// </summary>
        private List<CommandResult> DeviceResults
        {
            get
            {
                return this._deviceResults ?? (this._deviceResults = new List<CommandResult>());
            }
        }
        private List<CommandResult> _deviceResults;

        /// <summary>
        /// Recomputed from DeviceResults on each read. For outcomes Ok, NoLink, Ok it gives
        /// SomeErrors, and for Ok, Ok it gives AllOk.
        /// </summary>
        private CommandResultOverall OverallResult
        {
            get
            {
                // An empty list must be checked before All(), which would be true for no devices.
                if (DeviceResults.Count == 0)
                {
                    return CommandResultOverall.NoDeviceSelected;
                }
                else if (DeviceResults.All(r => r.Result == CommandResultDevice.Ok))
                {
                    return CommandResultOverall.AllOk;
                }
                else
                {
                    return CommandResultOverall.SomeErrors;
                }
            }
        }

        #endregion
    }
}
