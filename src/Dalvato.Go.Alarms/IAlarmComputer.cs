/*
 * Defines the contract for the alarm engine. Alarms are held both in a string-keyed dictionary and
 * in a read-only list. Work items travel on three synchronized queues, one each for alarm actions,
 * events and persistence items. Saving goes through a persister that can be replaced with
 * SetPersister. State changes come in through calls keyed by alarm, device or interface keys, and
 * subscribers are told of new alarms, value changes and alerting transitions through the three
 * events.
 */
using Dalvato.Go.Alarms.AlarmActionItems;
using Dalvato.Go.Alarms.EventItems;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Scheduler;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Alarms
{
    public interface IAlarmComputer
    {
        SyncQueue<AlarmActionItem> AlarmActionQueue { get; }

        Dictionary<string, Alarm> AlarmDictionary { get; }

        ReadOnlyList<Alarm> Alarms { get; }

        /// <summary>
        /// Looks up one alarm by its coordinates string; Remove takes a key of the same form and
        /// reports the outcome as a bool.
        /// </summary>
        Alarm this[string alarmCoordinates] { get; }

        SyncQueue<EventItem> EventQueue { get; }

        bool IsInitializing { get; }

        SyncQueue<PersistenceItem> PersistenceQueue { get; }

        IAlarmPersister Persister { get; }

        TaskScheduler Scheduler { get; }

        event EventHandler<EventArgs<Alarm>> AlarmAdded;

        event EventHandler<EventArgs<AlarmSnapshot>> AlarmValueChanged;

        event EventHandler<EventArgs<AlarmSnapshot>> AlertingTransitionRisen;

        void CloseAlarmInstance(AlarmInstance instance);

        void ConfirmAlarm(string alarmKey);

        void DeviceStateChanged(string key, bool state);

        /// <summary>
        /// The scope parameter defaults to null, so callers may pass only the key and the new
        /// external state.
        /// </summary>
        void ExternalStateChanged(string key, ResourceExternalState external, AlarmScope? scope = null);

        /// <summary>
        /// Only spikePreventionTime is optional and defaults to null; suppressionTime is nullable
        /// too but must always be passed explicitly.
        /// </summary>
        void InitializeAlarmStatus(string alarmKey,
                                   string deviceKey,
                                   string interfaceKey,
                                   AlarmInternalState internalState,
                                   ResourceExternalState externalState,
                                   TimeSpan? suppressionTime,
                                   bool acquisitionStateRefractory,
                                   bool noLinkStateRefractory,
                                   TimeSpan? spikePreventionTime = null);

        void LoadAlarmInstances(IEnumerable<AlarmInstance> instances);

        bool Remove(string alarmCoordinates);

        void SetInitializationState(bool value);

        void SetPersister(IAlarmPersister instance);

        void SuppressionTimeChanged(string alarmKey,
                                    TimeSpan? suppressionTime);
    }
}
