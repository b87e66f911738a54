/*
 * Keeps the registry of alarms keyed by their coordinates and sends every confirmation, state
 * change, event and save either to one of three lazily created SyncQueue workers or straight to
 * execution on the caller's thread, depending on GenericSettings.UseSyncQueuesOnAlarms. Alarms can
 * be added or removed only while IsInitializing is true, and device state and suppression changes
 * are ignored during that phase. Alarm events become EventItem objects that carry the subscribers
 * present when the event was raised. DoEvent delivers them and then queues a save of a dirty
 * current instance. Dispose stops the queues and the scheduler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalvato.Go.Alarms.AlarmActionItems;
using Dalvato.Go.Alarms.EventItems;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Alarms
{
  public sealed class AlarmComputer : IAlarmComputer, IDisposable
  {
    /// <summary>
    /// Taken only when adding or removing entries in AlarmDictionary and DeviceCoordinates; the
    /// indexer and SuppressionTimeChanged read the dictionary without it.
    /// </summary>
    private readonly object _dictionarySync = new object();
    private SyncQueue<AlarmActionItem> _alarmActionQueue;
    private Dictionary<string, Alarm> _alarmDictionary;
    private Wallet<string> _deviceCoordinates;
    private SyncQueue<EventItem> _eventQueue;
    private bool _isDisposed;
    private SyncQueue<PersistenceItem> _persistenceQueue;
    private IAlarmPersister _persister;
    private TaskScheduler _scheduler;

    public SyncQueue<AlarmActionItem> AlarmActionQueue
    {
      get
      {
        if (_alarmActionQueue != null)
          return _alarmActionQueue;

        // Built on first access with DoAction as its handler and started only when queues are
        // enabled, which matches Persist(AlarmActionItem); that overload runs items inline when
        // queues are off.
        _alarmActionQueue = new SyncQueue<AlarmActionItem>(DoAction)
        {
          IntraBurstSleepTime = TimeSpan.Zero,
          PreBurstSafetyTimeout = TimeSpan.Zero
        };

        if (GenericSettings.UseSyncQueuesOnAlarms)
          _alarmActionQueue.Start();

        return _alarmActionQueue;
      }
    }

    public Dictionary<string, Alarm> AlarmDictionary
    {
      get { return _alarmDictionary ?? (_alarmDictionary = new Dictionary<string, Alarm>()); }
    }

    public ReadOnlyList<Alarm> Alarms
    {
      get { return new ReadOnlyList<Alarm>(AlarmDictionary.Values); }
    }

    public SyncQueue<EventItem> EventQueue
    {
      get
      {
        if (_eventQueue != null)
          return _eventQueue;

        _eventQueue = new SyncQueue<EventItem>(DoEvent)
        {
          IntraBurstSleepTime = TimeSpan.Zero,
          PreBurstSafetyTimeout = TimeSpan.Zero
        };

        if (GenericSettings.UseSyncQueuesOnAlarms)
          _eventQueue.Start();

        return _eventQueue;
      }
    }

    public bool IsInitializing { get; private set; }

    public SyncQueue<PersistenceItem> PersistenceQueue
    {
      get
      {
        if (_persistenceQueue != null)
          return _persistenceQueue;

        _persistenceQueue = new SyncQueue<PersistenceItem>(DoSave)
        {
          IntraBurstSleepTime = TimeSpan.Zero,
          PreBurstSafetyTimeout = TimeSpan.Zero
        };

        if (GenericSettings.UseSyncQueuesOnAlarms)
          _persistenceQueue.Start();

        return _persistenceQueue;
      }
    }

    public IAlarmPersister Persister
    {
      // Falls back to a DummyPersister until SetPersister supplies one; setting null makes the
      // next read create a new dummy.
      get { return _persister ?? (_persister = new DummyPersister()); }
    }

    public TaskScheduler Scheduler
    {
      get
      {
        if (_scheduler != null)
          return _scheduler;

        // Created and started on first read; Dispose reads it, so a scheduler is created then if
        // it was never used before.
        _scheduler = TaskScheduler.GetNewScheduler();
        _scheduler.Start();

        return _scheduler;
      }
    }

    /// <summary>
    /// Remembers the value before closing, appends a Reposed/Offline status stamped now, and
    /// persists the status and then the instance. It then raises the alerting transition from the
    /// old to the new value through the handler that alarms use, so subscribers receive it as an
    /// EventItem.
    /// </summary>
    public void CloseAlarmInstance(AlarmInstance instance)
    {
      if (instance == null)
        return;

      var oldValue = instance.LastStatus.Value;
      var newValue = instance.CreateStatus(new AlarmValue(AlarmInternalState.Reposed, ResourceExternalState.Offline), DateTime.Now);

      Persist(new AlarmStatusPersistenceItem(this, newValue));
      Persist(new AlarmInstancePersistenceItem(this, instance));
      OnAlertingTransitionRisen(instance.Alarm, new EventArgs<AlarmTransition>(new AlarmTransition(oldValue, newValue.Value, instance)));
    }

    public void ConfirmAlarm(string alarmKey)
    {
      var confirmation = new AlarmConfirmation(this, alarmKey, DateTime.Now);
      Persist(confirmation);
    }

    /// <summary>
    /// Device changes that arrive during initialization are dropped. Otherwise a timestamped
    /// DeviceStatusChange goes through the matching Persist overload.
    /// </summary>
    public void DeviceStateChanged(string key, bool state)
    {
      if (IsInitializing)
        return;

      var ignition = new DeviceStatusChange(this, key, state, DateTime.Now);
      Persist(ignition);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    public void ExternalStateChanged(string key, ResourceExternalState external, AlarmScope? scope = null)
    {
      var statusChange = new ExternalAlarmStatusChange(this, key, external, DateTime.Now, scope);
      Persist(statusChange);
    }

    /// <summary>
    /// Works only during initialization, and a null suppression time becomes zero. An alarm with
    /// coordinates that are already registered replaces the old one. The old alarm is unhooked
    /// first so that its events no longer reach this computer.
    /// </summary>
    public void InitializeAlarmStatus(string alarmKey, string deviceKey, string interfaceKey, AlarmInternalState internalState, ResourceExternalState externalState, TimeSpan? suppressionTime, bool acquisitionStateRefractory, bool noLinkStateRefractory, TimeSpan? spikePreventionTime = null)
    {
      if (!IsInitializing)
        return;

      var alarm = new Alarm(this, alarmKey, deviceKey, interfaceKey, internalState, externalState, suppressionTime ?? TimeSpan.Zero)
      {
        AcquisitionStateRefractory = acquisitionStateRefractory,
        SpikePreventionTime = spikePreventionTime
      };
      alarm.SetNoLinkStateRefractory(noLinkStateRefractory);

      lock (_dictionarySync)
      {
        DeviceCoordinates.Add(alarm.DeviceCoordinates);

        if (AlarmDictionary.ContainsKey(alarm.AlarmCoordinates))
        {
          AlarmDictionary[alarm.AlarmCoordinates].ValueChanged -= OnAlarmValueChanged;
          AlarmDictionary[alarm.AlarmCoordinates].AlertingTransitionRisen -= OnAlertingTransitionRisen;
          AlarmDictionary[alarm.AlarmCoordinates] = alarm;
        }
        else
          AlarmDictionary.Add(alarm.AlarmCoordinates, alarm);

        AlarmDictionary[alarm.AlarmCoordinates].ValueChanged += OnAlarmValueChanged;
        AlarmDictionary[alarm.AlarmCoordinates].AlertingTransitionRisen += OnAlertingTransitionRisen;
      }

      // Raised after the lock is released, so AlarmAdded handlers run without holding
      // _dictionarySync.
      OnAlarmAdded(alarm);
    }

    public void LoadAlarmInstances(IEnumerable<AlarmInstance> instances)
    {
      // Skips null instances and instances with no alarm. When several instances point at the same
      // alarm, the last one in the sequence becomes CurrentInstance.
      foreach (var ai in from i in instances where i != null && i.Alarm != null select i)
        ai.Alarm.CurrentInstance = ai;
    }

    public bool Remove(string alarmCoordinates)
    {
      if (!IsInitializing)
        return false;

      var alarm = this[alarmCoordinates];

      if (alarm == null)
        return false;

      // An open instance is closed first, which persists its Reposed status and raises an alerting
      // event before the alarm leaves the registry.
      if (alarm.CurrentInstance != null && alarm.CurrentInstance.IsOpen)
        CloseAlarmInstance(alarm.CurrentInstance);

      return RemoveAlarm(alarm);
    }

    public Alarm this[string alarmCoordinates]
    {
      // Returns null for unknown coordinates; a null key makes Dictionary throw
      // ArgumentNullException.
      get { return !AlarmDictionary.ContainsKey(alarmCoordinates) ? null : AlarmDictionary[alarmCoordinates]; }
    }

    public void SetInitializationState(bool value)
    {
      IsInitializing = value;

      if (!value)
        return;

      // On entering initialization the method waits for the action, event and persistence queues
      // to drain, in that order, polling every 100 ms. All three share one 10-second deadline: if
      // the action queue takes 7 s, only 3 s remain for the other two. Leaving initialization
      // returns at once.
      var timeout = DateTime.Now + TimeSpan.FromSeconds(10);

      while (AlarmActionQueue.Count > 0 && DateTime.Now < timeout)
        Thread.Sleep(100);

      while (EventQueue.Count > 0 && DateTime.Now < timeout)
        Thread.Sleep(100);

      while (PersistenceQueue.Count > 0 && DateTime.Now < timeout)
        Thread.Sleep(100);
    }

    public void SetPersister(IAlarmPersister instance)
    {
      _persister = instance;
    }

    public void SuppressionTimeChanged(string alarmKey, TimeSpan? suppressionTime)
    {
      if (IsInitializing)
        return;

      // Unknown keys are ignored.
      if (AlarmDictionary.ContainsKey(alarmKey))
        AlarmDictionary[alarmKey].SuppressionTime = suppressionTime ?? TimeSpan.Zero;
    }

    public event EventHandler<EventArgs<Alarm>> AlarmAdded;

    public event EventHandler<EventArgs<AlarmSnapshot>> AlarmValueChanged;

    public event EventHandler<EventArgs<AlarmSnapshot>> AlertingTransitionRisen;

    private Wallet<string> DeviceCoordinates
    {
      get { return _deviceCoordinates ?? (_deviceCoordinates = new Wallet<string>()); }
    }

    private static void DoAction(AlarmActionItem item)
    {
      item.Execute();
    }

    private static void DoSave(PersistenceItem item)
    {
      item.Save();
    }

    /// <summary>
    /// Only explicit disposal stops the queues and the scheduler. The finalizer path just marks the
    /// instance disposed.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!_isDisposed && disposing)
      {
        AlarmActionQueue.Stop(false);
        PersistenceQueue.Stop(false);
        EventQueue.Stop(false);

        // ReSharper disable PossibleNullReferenceException
        Scheduler.Stop();
        // ReSharper restore PossibleNullReferenceException
      }

      _isDisposed = true;
    }

    /// <summary>
    /// Calls each handler captured when the EventItem was built, so a subscriber added later does
    /// not get this event. After the handlers run, a dirty current instance of the alarm is queued
    /// for saving.
    /// </summary>
    private void DoEvent(EventItem item)
    {
      foreach (var handler in item.InvocationList)
        ((EventHandler<EventArgs<AlarmSnapshot>>)handler).Invoke(item.Sender, new EventArgs<AlarmSnapshot>(item.AlarmSnapshot));

      if (item.AlarmSnapshot.Alarm?.CurrentInstance?.PersistenceState?.IsDirty == true)
        Persist(new AlarmInstancePersistenceItem(this, item.AlarmSnapshot.Alarm.CurrentInstance));
    }

    private void OnAlarmAdded(Alarm alarm)
    {
      AlarmAdded?.Invoke(this, new EventArgs<Alarm>(alarm));
    }

    private void OnAlarmValueChanged(object sender, EventArgs<AlarmTransition> e)
    {
      // With no subscribers no EventItem is created, so the dirty-instance save in DoEvent is
      // skipped as well.
      if (AlarmValueChanged == null)
        return;

      var valueChanged = new EventItem(this, new AlarmSnapshot(sender as Alarm, e.Value), AlarmValueChanged.GetInvocationList());
      Persist(valueChanged);
    }

    private void OnAlertingTransitionRisen(object sender, EventArgs<AlarmTransition> e)
    {
      if (AlertingTransitionRisen == null)
        return;

      var alertingRisen = new EventItem(this, new AlarmSnapshot(sender as Alarm, e.Value), AlertingTransitionRisen.GetInvocationList());
      Persist(alertingRisen);
    }

    /// <summary>
    /// The overload is chosen by the argument's static type. Each overload either enqueues the item
    /// or runs it at once on the caller's thread.
    /// </summary>
    private void Persist(AlarmActionItem alarmActionItem)
    {
      if (GenericSettings.UseSyncQueuesOnAlarms)
        AlarmActionQueue.Enqueue(alarmActionItem);
      else
        alarmActionItem.Execute();
    }

    /// <summary>
    /// Instance saves share the persistence queue with other PersistenceItem saves, so they are
    /// handled in the order they were enqueued.
    /// </summary>
    private void Persist(AlarmInstancePersistenceItem instanceItem)
    {
      if (GenericSettings.UseSyncQueuesOnAlarms)
        PersistenceQueue.Enqueue(instanceItem);
      else
        instanceItem.Save();
    }

    private void Persist(EventItem eventItem)
    {
      if (GenericSettings.UseSyncQueuesOnAlarms)
        EventQueue.Enqueue(eventItem);
      else
        DoEvent(eventItem);
    }

    private void Persist(PersistenceItem outOfNetworkItem)
    {
      if (GenericSettings.UseSyncQueuesOnAlarms)
        PersistenceQueue.Enqueue(outOfNetworkItem);
      else
        outOfNetworkItem.Save();
    }

    private bool RemoveAlarm(Alarm alarm)
    {
      if (!IsInitializing)
        return false;

      lock (_dictionarySync)
      {
        AlarmDictionary.Remove(alarm.AlarmCoordinates);
        // Removes the interface.device prefix, taken from the first two dot-separated segments of
        // the alarm coordinates.
        DeviceCoordinates.Remove(Constants.DeviceCoordinates(alarm.AlarmCoordinates));
      }

      return true;
    }

    /// <summary>
    /// Passes false, so finalization stops neither the queues nor the scheduler.
    /// </summary>
    ~AlarmComputer()
    {
      Dispose(false);
    }
  }
}
