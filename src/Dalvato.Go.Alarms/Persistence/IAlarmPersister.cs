using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Alarms.Persistence
{
    /// <summary>
    /// Storage contract for alarm instances, their statuses and actions.
    /// </summary>
    public interface IAlarmPersister
    {
        #region Metodi pubblici

        void CloseAlarmInstance(AlarmInstance instance);

        /// <summary>
        /// Closes every action still open, marking each with the given outcome.
        /// </summary>
        void CloseOpenedAlarmActions(ActionOutcome closingState);

        List<AlarmActionPersistenceItem> LoadAlarmActions(int alarmInstanceId);

        AlarmInstance LoadAlarmInstance(int instanceId);

        /// <summary>
        /// Carica gli allarmi nell'intervallo [from, to]
        /// </summary>
        /// <param name="from">Inizio del periodo di scaricamento.</param>
        /// <param name="to">Fine del periodo di scaricamento</param>
        /// <param name="queryType">Tipo di allarmi da scaricare</param>
        /// <param name="queryLevel">Livello di dettaglio da scaricare</param>
        /// <param name="coordinates">Opzionalmente possiamo filtrare per singoli dispositivi o gateway</param>
        /// <returns>L'elenco delle istanze di allarmi</returns>
        List<AlarmInstance> LoadAlarmInstances(ref DateTime from,
            DateTime to, 
            HistoricalAlarmQueryType queryType,
            HistoricalAlarmQueryLevel queryLevel,
            ICollection<ResourceCoordinates> coordinates = null);

        /// <summary>
        /// Fills the given instance in place rather than returning a new one.
        /// </summary>
        void LoadAlarmInstanceStatuses(AlarmInstance instance);

        List<AlarmInstance> LoadOpenedAlarmInstances();

        /// <summary>
        /// Removes stored instances up to the given instant.
        /// </summary>
        void PurgeAlarmInstances(DateTime upTo);

        void SaveAlarmAction(AlarmActionPersistenceItem action);

        void SaveAlarmInstance(AlarmInstancePersistenceItem instance);

        void SaveAlarmStatus(AlarmStatusPersistenceItem status);

        #endregion
    }
}
