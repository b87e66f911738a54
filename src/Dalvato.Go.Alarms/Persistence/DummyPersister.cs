/*
 * Implements IAlarmPersister with no effect. Every save, close and purge call does nothing. Every
 * load returns either a fresh empty list or null, so the engine can run without any storage behind
 * it.
 */
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Alarms.Persistence
{
    sealed class DummyPersister : IAlarmPersister
    {
        public void CloseAlarmInstance(AlarmInstance instance)
        {}

        public void CloseOpenedAlarmActions(ActionOutcome closingState)
        {}

        public List<AlarmActionPersistenceItem> LoadAlarmActions(int alarmInstanceId)
        {
            // Returns a new list on every call, so a caller that adds to it does not change what
            // later calls return.
            return new List<AlarmActionPersistenceItem>();
        }

        public AlarmInstance LoadAlarmInstance(int instanceId)
        {
            // Always returns null, so callers loading a single instance must handle a missing
            // result.
            return null;
        }

        /// <summary>
        /// The from parameter is passed by ref but left unchanged. The interface's null default for
        /// coordinates only applies when this is called through IAlarmPersister.
        /// </summary>
        public List<AlarmInstance> LoadAlarmInstances(ref DateTime from,
            DateTime to,
            HistoricalAlarmQueryType queryType,
            HistoricalAlarmQueryLevel queryLevel,
            ICollection<ResourceCoordinates> coordinates)
        {
            return new List<AlarmInstance>();
        }

        public void LoadAlarmInstanceStatuses(AlarmInstance instance)
        {}

        public List<AlarmInstance> LoadOpenedAlarmInstances()
        {
            return new List<AlarmInstance>();
        }

        public void PurgeAlarmInstances(DateTime upTo)
        {}

        public void SaveAlarmAction(AlarmActionPersistenceItem action)
        {}

        public void SaveAlarmInstance(AlarmInstancePersistenceItem instance)
        {}

        public void SaveAlarmStatus(AlarmStatusPersistenceItem status)
        {}
    }
}
