/*
 * Runs a configured command on one device when an alarm changes state: a rising edge runs the
 * on-active command and a falling edge runs the on-inactive command. Task, driven by the
 * scheduler, reads the transition from the alarm context. ExecuteCommand then resolves the device
 * from the settings' coordinates and runs the command only if both the device model and the
 * command id pass WhiteLists.
 */
using System;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Trace;
using Alarms = Dalvato.Go.Business.Alarms;

namespace Dalvato.Go.Business.Actions
{
  public sealed partial class AlarmCommandCoupleAction : AggregatedAlarmManagingBusinessAction<AlarmCommandCoupleSettings, Alarms.AlarmContext>
  {
    /// <summary>
    /// Reacts to every rising edge but only to the last falling edge.
    /// </summary>
    protected override EdgeManagementBehavior EdgeManagement
    {
      get
      {
        return
          new EdgeManagementBehavior
          {
            EachRisingEdge = true,
            LastFallingEdge = true
          };
      }
    }

    public bool ExecuteCommand(bool isOn, IGeneralHierarchy hierarchy)
    {
      var devices = hierarchy.LogicalSpace[Settings.Coordinates]
                             .Singleton();
      // Anything skipped (a null device, a model or command not allowed, no command instance)
      // leaves success true, so the task completes instead of being rescheduled.
      var success = true;
      foreach (var device in devices)
      {
        if (device == null || !WhiteLists.IsAvailable(device.ModelName))
          continue;

        if (isOn)
        {
          if (!WhiteLists.IsAvailable(Settings.CommandIdOnActive))
            continue;

          var command = device.GetCommandInstance(Settings.CommandIdOnActive);
          if (command == null) continue;
          // &= always evaluates its right side, so Execute still runs when SetArguments fails;
          // either failure makes the whole result false.
          success &= command.SetArguments(Settings.CommandOnActiveArguments, GenericSettings.SystemLanguage.Culture);
          success &= command.Execute((TimeSpan)GenericSettings.CommandExecutionTimeout);
        }
        else
        {
          if (!WhiteLists.IsAvailable(Settings.CommandIdOnInactive))
            continue;

          var command = device.GetCommandInstance(Settings.CommandIdOnInactive);
          if (command == null) continue;
          success &= command.SetArguments(Settings.CommandOnInactiveArguments, GenericSettings.SystemLanguage.Culture);
          success &= command.Execute((TimeSpan)GenericSettings.CommandExecutionTimeout);
        }
      }

      return success;
    }

    /// <summary>
    /// Same three requirements as AlarmCommandCoupleSettings.IsValid, plus a non-null Settings.
    /// </summary>
    public override bool HasValidSettings()
    {
      return Settings != null
             && Settings.Coordinates != null
             && Settings.CommandIdOnActive != null
             && Settings.CommandIdOnInactive != null;
    }

    internal AlarmCommandCoupleAction(AlarmCommandCoupleActionType type)
      : base(type)
    { }

    protected override Dalvato.Go.Business.Alarms.AlarmContext PrepareData<E>(E eventData)
    {
      var context = eventData as Dalvato.Go.Business.Alarms.AlarmContext;
      if (context != null)
        return context;

      // Only AlarmContext data can drive this action; any other event type throws.
      throw new BusinessLayerException("Wrong type when preparing data: it should be an AlarmContext.");
    }

    protected override TaskResult Task(ScheduledTaskContext<ActionExecutionContext<Alarms.AlarmContext>> context)
    {
      var execution = context.State;
      // Missing execution state or invalid settings remove the task; a failed command run
      // reschedules it; otherwise it completes.
      if (execution == null)
        return TaskResult.DeleteMe;

      if (Settings == null || !Settings.IsValid)
      {
        Tracer.Trace(TraceLevel.INFO, this, "Task(ScheduledTaskContext<ActionExecutionContext<AlarmContext>>)",
          new object[] {context}, "Settings are null or not valid.");
        return TaskResult.DeleteMe;
      }

      var hierarchy = context.State.ExecutionData.Resource.Device.Network.Parent;
      var isOn = execution.ExecutionData.Snapshot.Transition.IsRising;
      if (!ExecuteCommand(isOn, hierarchy))
        return TaskResult.Reschedule;

      return TaskResult.Completed;
    }
  }
}
