/*
 * Builds a Modbus TCP register map from an XML project file and attaches three delegates to it:
 * one that reads values, one that writes values, and one that passes raw request bytes through a
 * tunnel. Reads split the requested coordinates into resources, answered from the current
 * hierarchy's cached values, and parameters, grouped per device and read with one session read.
 * Writes group parameters and commands per device: parameters go through a single session write,
 * and commands are executed one at a time. Each per-device path checks that the device exists, is
 * online and has a link before touching it, and reports one outcome per coordinate. Tunnel
 * requests are serialized by a lock and block until the tunnel's completion event fires.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Operations;
using Dalvato.Go.Trace;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Supervisor.Modbus
{
    public static class ModbusCartographer
    {
        /// <summary>
        /// Returns null when the file cannot be parsed or mapping throws. Otherwise it returns a
        /// map with one SlaveResource per resource of every device in the network.
        /// </summary>
        public static ModbusMap LoadFromFile(string filePath)
        {
            ModbusMap map = null;
            try
            {
                // GetNetworkFromFile logs and returns null on its own parse errors, so this catch
                // block sees only failures raised while the map is being built.
                var network = GetNetworkFromFile(filePath);
                if (network != null)
                {
                    map = new ModbusMap();
                    foreach (var modbusDevice in network.ModbusDevices)
                    {
                        var device = modbusDevice;
                        map.AddRange(
                            modbusDevice.Resources.Select
                                (r =>
                                    {
                                        // Maps each configured resource to a register entry that
                                        // is tagged with its owning device's slave address.
                                        return GetSlaveResource(device, r);
                                    }));
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace
                    (
                    TraceLevel.Warn,
                    "ModbusTCP map is invalid.",
                    ex
                    );
                // A partly filled map is thrown away, so callers get either a complete map or
                // null.
                map = null;
            }

            if (map == null)
                return null;

            // IsOk reports whether any two entries collide. A map with collisions is still
            // returned and is only flagged in the log.
            var colliding = (map.IsOk ? "and it is sound." : "but it has colliding registry entries.");

            Tracer.Trace
                (
                 TraceLevel.Info,
                 "ModbusTCP map has been loaded " + colliding
                );

            // The delegates are attached only after a successful load, so a null result never has
            // handlers.
            map.Fetcher = Fetch;
            map.Writer = Write;
            map.DmProRequest = ExecuteCommandThroughTheTunnel;
            return map;
        }

        /// <summary>
        /// Guards the three static fields below, which belong to a single tunnel request at a time.
        /// </summary>
        private static readonly Object Synch = new Object();

        /// <summary>
        /// A new event is created for each tunnel request; Tunneling signals it when the response
        /// arrives.
        /// </summary>
        private static AutoResetEvent _responseObtained;

        private static TimeTicks _startOfTunneling;
        private static byte[] TunnelResponseBytes { set; get; }

        /// <summary>
        /// Adds exactly one outcome per command, so a command coordinate already present in
        /// outcomes makes Add throw. The device checks run in a fixed order: missing, offline, then
        /// no link. For example, a device that is offline and also has no link reports
        /// DeviceOffline.
        /// </summary>
        private static void ExecuteCommands(IDictionary<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, decimal> values, Dalvato.Go.Business.Network.IGeneralDevice device, IEnumerable<Dalvato.Go.BusinessObjects.Ids.CommandCoordinates> commands, IDictionary<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, ValueAccessOutcome> outcomes)
        {
            if (device == null)
            {
                foreach (var cc in commands)
                {
                    outcomes.Add(cc, ValueAccessOutcome.ParameterNotFound);
                }
            }
            else if (!device.IsOnline)
            {
                foreach (var cc in commands)
                {
                    outcomes.Add(cc, ValueAccessOutcome.DeviceOffline);
                }
            }
            else if (device.IsNoLink)
            {
                foreach (var cc in commands)
                {
                    outcomes.Add(cc, ValueAccessOutcome.DeviceNoLink);
                }
            }
            else
            {
                foreach (var cc in commands)
                {
                    // The command id is looked up in the device's descriptors. If no descriptor or
                    // instance is found, the command reports ParameterNotFound.
                    var descriptor = device.GetCommandDescriptors().FirstOrDefault(d => d.Id == cc.CommandId);
                    var instance = device.GetCommandInstance(descriptor);
                    decimal value;
                    // If the coordinate has no value, TryGetValue leaves value at 0, and 0 is then
                    // passed as the argument.
                    values.TryGetValue(cc, out value);
                    if (instance == null || descriptor == null)
                    {
                        outcomes.Add(cc, ValueAccessOutcome.ParameterNotFound);
                    }
                    else
                    {
                        // Every Int or Numeric argument gets the same value in invariant format,
                        // and every other argument gets an empty string. For example, with value
                        // 12.5 and arguments [Int, String], the list is ["12.5", ""].
                        var arguments = descriptor.Arguments.Select(a =>
                            {
                                return a.Type == DataValueType.Int || a.Type == DataValueType.Numeric
                                    ? value.ToString(CultureInfo.InvariantCulture) : "";
                            }).ToList();
                        instance.SetArguments(arguments, CultureInfo.InvariantCulture);
                        // CanExecute is checked after the arguments are set, so it can depend on
                        // them. A refused command is never executed.
                        if (!instance.CanExecute)
                        {
                            outcomes.Add(cc, ValueAccessOutcome.CommandNotAllowed);
                            continue;
                        }
                        // Blocks for at most the configured timeout. A false return is reported as
                        // WriteFailed.
                        var successfulExecution = instance.Execute(GenericSettings.CommandExecutionTimeout);
                        outcomes.Add(cc, successfulExecution ? ValueAccessOutcome.Ok : ValueAccessOutcome.WriteFailed);
                    }
                }
            }
        }

        /// <summary>
        /// The lock makes concurrent callers queue, so each one resets and reads the shared fields
        /// without interleaving. The fields are reset before the tunnel starts, so the handler
        /// measures time from this request and fills in a fresh response slot.
        /// </summary>
        private static byte[] ExecuteCommandThroughTheTunnel(byte[] request)
        {
            lock (Synch)
            {
                TunnelResponseBytes = null;
                _startOfTunneling = TimeTicks.Now;
                _responseObtained = new AutoResetEvent(false);

                var tunnel = new TunnelModbusTcpHandler(TheSupervisor.Instance.DefaultModbusTunnelingInterface, request);
                // Subscribe to the event
                tunnel.TunnelUsed += Tunneling;
                // Start the tunnel - at the end of the tunnelling a tunnelUsed event is launched
                tunnel.UseTunnel();
                
                // Waits with no timeout until Tunneling calls Set, so this thread stays blocked
                // until the tunnel raises its event.
                _responseObtained.WaitOne();

                return TunnelResponseBytes;
            }
        }

        /// <summary>
        /// Resources are each looked up once. A coordinate that appears twice is skipped by the
        /// ContainsKey check. Parameters are batched per device, so each device gets one session
        /// read. Coordinates of any other subtype are ignored and get no entry.
        /// </summary>
        private static Dictionary<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, ValueAccessFeedback> Fetch(IList<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates> coordinates)
        {
            var resourceCoordinates = coordinates.OfType<Dalvato.Go.BusinessObjects.Ids.ResourceCoordinates>().ToList();
            var parameterCoordinates = coordinates.OfType<Dalvato.Go.BusinessObjects.Ids.ParameterCoordinates>().ToList();

            var fetched = new Dictionary<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, ValueAccessFeedback>();

            foreach (var rc in resourceCoordinates)
            {
                if (!fetched.ContainsKey(rc))
                {
                    var feedback = ReadResourceFeedback(rc);
                    fetched.Add(rc, feedback);
                }
            }

            foreach (var deviceParameters in parameterCoordinates.GroupBy(xc => xc.DeviceCoordinates))
            {
                // The device is resolved from the current hierarchy at call time, so a device that
                // has been removed arrives here as null and its parameters report
                // ParameterNotFound.
                ReadParameters(
                    TheSupervisor.Instance.GetCurrentHierarchy()[deviceParameters.Key],
                    deviceParameters.ToList(),
                    fetched
                );
            }

            return fetched;
        }

        private static Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.TelevisGoModbusTcpNetwork GetNetworkFromFile(string filePath)
        {
            try
            {
                // First tries the file as a full project. If that yields no network, the same file
                // is read again as a bare network document.
                var project = GenericSerializerXml.Read<Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.Project>(filePath);
                return project?.ModbusTcpNetwork ??
                    GenericSerializerXml.Read<Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.TelevisGoModbusTcpNetwork>(filePath);
            }
            catch (Exception ex)
            {
                Tracer.Trace
                    (
                     TraceLevel.Warn,
                     "ModbusTCP map is invalid.",
                     ex
                    );
                return null;
            }
        }

        /// <summary>
        /// Register address and slave address are narrowed by casts, with no range check made here.
        /// The coordinates are copied into a new array.
        /// </summary>
        private static SlaveResource GetSlaveResource(Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.ModbusDevice modbusDevice, Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.Resource resource)
        {
            return new SlaveResource
            {
                RegisterAddress = (ushort)resource.ModbusRegistry,
                RegisterContentFormat = resource.Format,
                RegisterContentType = resource.ContentType,
                Coordinates = resource.Coordinates.ToArray(),
                SlaveAddress = (byte)modbusDevice.Address,
            };
        }

        /// <summary>
        /// Reads a group of parameters for one device with a single session read. Device checks
        /// follow the same order as in ExecuteCommands. A key already in fetched is set again
        /// in the first three branches.
        /// </summary>
        private static void ReadParameters(Dalvato.Go.Business.Network.IGeneralDevice device, IList<Dalvato.Go.BusinessObjects.Ids.ParameterCoordinates> parameters, IDictionary<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, ValueAccessFeedback> fetched)
        {
            if (device == null)
            {
                foreach (var xc in parameters)
                {
                    fetched[xc] = new ValueAccessFeedback(ValueAccessOutcome.ParameterNotFound);
                }
            }
            else if (!device.IsOnline)
            {
                foreach (var xc in parameters)
                {
                    fetched[xc] = new ValueAccessFeedback(ValueAccessOutcome.DeviceOffline);
                }
            }
            else if (device.IsNoLink)
            {
                foreach (var xc in parameters)
                {
                    fetched[xc] = new ValueAccessFeedback(ValueAccessOutcome.DeviceNoLink);
                }
            }
            else
            {
                // The session read fills each parameter's last read value, and the loop below uses
                // those values.
                var session = device.GetParameterSession();
                var deviceParameters = session.GetParameters(parameters);
                session.Read(deviceParameters.Values.ToList());

                foreach (var xc in parameters)
                {
                    if (!fetched.ContainsKey(xc))
                    {
                        Dalvato.Go.Business.Parameters.DeviceParameterAbstractInstance parameter;
                        ValueAccessFeedback feedback;
                        // A coordinate with no matching session parameter is ParameterNotFound. A
                        // parameter whose last read value is not numeric is ReadFailed.
                        if (!deviceParameters.TryGetValue(xc, out parameter))
                        {
                            feedback = new ValueAccessFeedback(ValueAccessOutcome.ParameterNotFound);
                        }
                        else if (parameter.AbstractLastReadValue.AsNumber == null)
                        {
                            feedback = new ValueAccessFeedback(ValueAccessOutcome.ReadFailed);
                        }
                        else
                        {
                            feedback = new ValueAccessFeedback(parameter.AbstractLastReadValue.AsNumber.Value);
                        }
                        fetched.Add(xc, feedback);
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins. A missing resource gives
        /// ParameterNotFound, and a stopped acquisition gives AcquisitionStopped even when the
        /// resource is also offline.
        /// </summary>
        private static ValueAccessFeedback ReadResourceFeedback(Dalvato.Go.BusinessObjects.Ids.ResourceCoordinates rc)
        {
            var resource = TheSupervisor.Instance.GetCurrentHierarchy()[rc];

            if (resource == null)
                return new ValueAccessFeedback(ValueAccessOutcome.ParameterNotFound);

            if (!GenericSettings.AcquisitionsRunning)
                return new ValueAccessFeedback(ValueAccessOutcome.AcquisitionStopped);

            if (!resource.IsOnline)
                return new ValueAccessFeedback(ValueAccessOutcome.DeviceOffline);

            if (resource.IsNoLink)
                return new ValueAccessFeedback(ValueAccessOutcome.DeviceNoLink);

            // Both a missing current value and a non-numeric one count as a failed read.
            if (resource.CurrentValue == null || resource.CurrentValue.AsNumber == null)
                return new ValueAccessFeedback(ValueAccessOutcome.ReadFailed);

            return new ValueAccessFeedback(resource.CurrentValue.AsNumber.Value);
        }
        
        /// <summary>
        /// Runs when the tunnel raises TunnelUsed and releases the thread waiting in
        /// ExecuteCommandThroughTheTunnel.
        /// </summary>
        private static void Tunneling(object sender, Dalvato.Go.DataAcquisition.Common.Interfaces.TunnelingExecutionEventArgs tunnelingExecutionEventArgs)
        {  
            var result = "";
            var timeForTunneling = TimeTicks.Now - _startOfTunneling;

            // The response is stored before Set, so the woken caller reads this response.
            TunnelResponseBytes = tunnelingExecutionEventArgs.TunnelResponseBytes;

            if (tunnelingExecutionEventArgs.TunnelResponseBytes == null || tunnelingExecutionEventArgs.IsAlive)
            {
                result += "TUNNEL IS ALIVE!\r\n";
            }
            else
            {
                result += "TUNNEL IS DEAD!\r\n";
            }
            result += $"(In {timeForTunneling} ms)";
            _responseObtained.Set();
        }

        /// <summary>
        /// Parameters are written before commands. Each group resolves its device from the current
        /// hierarchy, and both groups add their outcomes to the same dictionary. Keys that are
        /// neither parameters nor commands get no outcome.
        /// </summary>
        private static Dictionary<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, ValueAccessOutcome> Write(IDictionary<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, decimal> values)
        {
            var outcomes = new Dictionary<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, ValueAccessOutcome>();

            var parameterCoordinates = values.Keys.OfType<Dalvato.Go.BusinessObjects.Ids.ParameterCoordinates>().ToList();
            var commandCoordinates = values.Keys.OfType<Dalvato.Go.BusinessObjects.Ids.CommandCoordinates>().ToList();

            foreach (var deviceParameters in parameterCoordinates.GroupBy(xc => xc.DeviceCoordinates))
            {
                var device = TheSupervisor.Instance.GetCurrentHierarchy()[deviceParameters.Key];
                WriteParameters(values, device, deviceParameters.ToList(), outcomes);
            }

            foreach (var deviceCommands in commandCoordinates.GroupBy(xc => xc.DeviceCoordinates))
            {
                var device = TheSupervisor.Instance.GetCurrentHierarchy()[deviceCommands.Key];
                ExecuteCommands(values, device, deviceCommands.ToList(), outcomes);
            }

            return outcomes;
        }

        /// <summary>
        /// Parameters that cannot be resolved are reported at once. The rest are written in a
        /// single session call, and each one's outcome is then taken from its LastWriteResult.
        /// </summary>
        private static void WriteParameters(IDictionary<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, decimal> values, Dalvato.Go.Business.Network.IGeneralDevice device, IList<Dalvato.Go.BusinessObjects.Ids.ParameterCoordinates> parameters, IDictionary<Dalvato.Go.BusinessObjects.Ids.ElementCoordinates, ValueAccessOutcome> outcomes)
        {
            if (device == null)
            {
                foreach (var xc in parameters)
                {
                    outcomes.Add(xc, ValueAccessOutcome.ParameterNotFound);
                }
            }
            else if (!device.IsOnline)
            {
                foreach (var xc in parameters)
                {
                    outcomes.Add(xc, ValueAccessOutcome.DeviceOffline);
                }
            }
            else if (device.IsNoLink)
            {
                foreach (var xc in parameters)
                {
                    outcomes.Add(xc, ValueAccessOutcome.DeviceNoLink);
                }
            }
            else
            {
                var session = device.GetParameterSession();
                var deviceParameters = session.GetParameters(parameters);

                var writtenParameters = new Dictionary<Dalvato.Go.Business.Parameters.DeviceParameterAbstractInstance, object>();
                foreach (var xc in parameters)
                {
                    Dalvato.Go.Business.Parameters.DeviceParameterAbstractInstance parameter;
                    decimal value;
                    // The non-short-circuit & runs both lookups every time. A missing parameter or
                    // a missing value makes the coordinate ParameterNotFound, and it is not
                    // written.
                    if (!(deviceParameters.TryGetValue(xc, out parameter) & values.TryGetValue(xc, out value)))
                    {
                        outcomes.Add(xc, ValueAccessOutcome.ParameterNotFound);
                    }
                    else
                    {
                        writtenParameters.Add(parameter, value);
                    }
                }

                // Set on the session before Write, so the write call runs with read-before-write
                // enabled.
                session.DoReadBeforeWriting = true;
                session.Write(writtenParameters, false);

                foreach (var parameter in writtenParameters)
                {
                    switch (parameter.Key.LastWriteResult)
                    {
                        case Dalvato.Go.Business.Parameters.ParameterWritingResult.Successful:
                            // Outcomes of written parameters are keyed by the parameter's own
                            // Coordinates rather than by the requested coordinate.
                            outcomes.Add(parameter.Key.Coordinates, ValueAccessOutcome.Ok);
                            break;
                        case Dalvato.Go.Business.Parameters.ParameterWritingResult.OutOfLimits:
                            outcomes.Add(parameter.Key.Coordinates, ValueAccessOutcome.WriteValueCheckFailed);
                            break;
                        case Dalvato.Go.Business.Parameters.ParameterWritingResult.Error:
                        case Dalvato.Go.Business.Parameters.ParameterWritingResult.VerificationError:
                        // A result of None means no write result was recorded for the parameter,
                        // and it is treated as a failure.
                        case Dalvato.Go.Business.Parameters.ParameterWritingResult.None:
                            outcomes.Add(parameter.Key.Coordinates, ValueAccessOutcome.WriteFailed);
                            break;
                        default:
                            // Any write result not listed above throws instead of producing an
                            // outcome.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }
    }
}
