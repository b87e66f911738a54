/*
 * Runs a configured command on every device that an adaptive filter selects within a device
 * hierarchy, and turns the per-device outcomes into a scheduler result. The scheduler calls Task
 * with the hierarchy that PrepareData derived from the triggering event. Task passes it, together
 * with the command id, arguments and filter from Settings, to the static ExecuteCommand, which can
 * also be called directly.
 */
namespace Dalvato.Go.Business.Actions
{
    using System;
    using System.Collections.Generic;

    using Alarms;
    using Commands;
    using Filters.Adaptive;
    using Network;
    using BusinessObjects.Ids;
    using BusinessObjects.Settings.GenericSettings;
    using Common.Exceptions;
    using Scheduler;
    using Trace;

    public sealed class ExecuteCommandAction : BusinessAction<ExecuteCommandSettings, IGeneralHierarchy>
    {
        /// <summary>
        /// Counts each selected device as lacking, erroneous or successful, then picks the result
        /// in order: if every device is lacking the result is Invalid, otherwise any erroneous
        /// device gives Retry, otherwise Completed. With three devices, one lacking and two
        /// successful gives Completed, one erroneous among them gives Retry, and three lacking
        /// gives Invalid.
        /// </summary>
        public static TaskResult ExecuteCommand(IGeneralHierarchy hierarchy, ResourceId commandId, List<string> arguments, AdaptiveFilter filter, List<string> traceTags)
        {
            AdaptiveFilter.Evaluation evaluation = filter.EvaluateOn(hierarchy);
            // An empty selection is treated as done rather than invalid, so the task is not
            // retried.
            if (evaluation.Devices.Count == 0)
            {
                Tracer.Trace(TraceLevel.Notice.Scope(traceTags), $"\tCommand '{commandId}' has not been executed: no device has been found after filter evaluation; retrying is useless.");
                return TaskResult.Completed;
            }
            int lacking = 0, erroneous = 0, successful = 0;
            foreach (IGeneralDevice device in evaluation.Devices)
            {
                DeviceCommandInstance instance = device.GetCommandInstance(commandId);
                if (instance == null)
                {
                    Tracer.Trace(TraceLevel.Notice.Scope(traceTags), $"\tDevice {device} lacks command {commandId}.");
                    lacking ++;
                }
                else if (!instance.SetArguments(arguments, filter.CultureInfo) || !instance.CanExecute)
                {
                    // SetArguments runs first, and when it returns false CanExecute is never read;
                    // both failures are counted together with missing commands as lacking.
                    Tracer.Trace(TraceLevel.Warn.Scope(traceTags), $"\tCommand instance for {commandId} on {device} couldn't execute.");
                    lacking ++;
                }
                else
                {
                    // The timeout is read again for each device, so each execution uses the value
                    // current at that moment.
                    TimeSpan timeout = GenericSettings.CommandExecutionTimeout.Value;
                    if (!instance.Execute(timeout))
                    {
                        Tracer.Trace(TraceLevel.Warn.Scope(traceTags), $"\tCommand instance for {commandId} on {device} either timed out in {timeout} or was erroneous.");
                        erroneous ++;
                    }
                    else
                    {
                        Tracer.Trace(TraceLevel.Info.Scope(traceTags), $"\tCommand instance for {commandId} on {device} successfully terminated.");
                        successful ++;
                    }
                }
            }
            // Lacking devices make the result Invalid only when no device could even try the
            // command; a mix of lacking and successful devices still completes.
            if (lacking == evaluation.Devices.Count)
            {
                Tracer.Trace(TraceLevel.Notice.Scope(traceTags), $"\tAll devices either lack the {commandId} command or can't execute it: retrying is useless.");
                return TaskResult.Invalid;
            }
            // A single failed or timed-out execution causes a retry even when other devices
            // succeeded.
            if (erroneous > 0)
            {
                Tracer.Trace(TraceLevel.Notice.Scope(traceTags), $"\tCommand execution failed on {commandId} devices: retry suggested.");
                return TaskResult.Retry;
            }
            Tracer.Trace(TraceLevel.Debug.Scope(traceTags), $"\tCommand {commandId} has been successfully executed on all {successful} enabled devices.");
            return TaskResult.Completed;
        }

        public ExecuteCommandAction(ExecuteCommandActionType type) : base(type) { }

        public override bool HasValidSettings()
        {
            // Arguments is not checked because its getter never returns null.
            return Settings != null && Settings.CommandId != null && Settings.Filter != null;
        }

        protected override IGeneralHierarchy PrepareData<E>(E eventData)
        {
            // For an alarm, the hierarchy is reached through the alarmed resource's device, its
            // network and that network's parent.
            if (eventData is AlarmContext ac) return ac.Resource.Device.Network.Parent;
            if (eventData is IGeneralHierarchy hierarchy) return hierarchy;
            throw new BusinessLayerException("Wrong type when preparing data: it should be either an AlarmContext or a IGeneralHierarchy.");
        }

        protected override TaskResult Task(ScheduledTaskContext<ActionExecutionContext<IGeneralHierarchy>> context)
        {
            IGeneralHierarchy hierarchy = context.State.ExecutionData;
            // Missing execution data ends the task as Invalid without calling ExecuteCommand.
            if (hierarchy == null)
                return TaskResult.Invalid;
            return ExecuteCommand(hierarchy, Settings.CommandId, Settings.Arguments, Settings.Filter, TraceScopeTags);
        }
    }
}
