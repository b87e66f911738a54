using System;
using System.Collections.Generic;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace App.Persistence
{
    #region ABSTRACT UPGRADE BASE

    /// <summary>
    /// Classe astratta di base per la definizione degli upgrader di database
    /// </summary>
    abstract class UpgradeStep : IComparable<UpgradeStep>
    {
        private List<string> prerequisites;
        #region ABSTRACT

        /// <summary>
        /// Controlla se si può eseguire il upgrade sul database corrente.
        /// </summary>
        /// <param name="context">Connessione attiva verso il database da eseguire</param>
        /// <returns></returns>
        public abstract bool Execute(PersistenceContext context);

        public abstract System.Version FromVersion { get; }
        public abstract System.Version ToVersion { get; }
        #endregion
        public List<string> Prerequisites
        {
            // Built once on first access from PrerequisiteNames and cached, so later changes to
            // PrerequisiteNames are not seen and callers share and can modify this same list.
            get { return prerequisites ?? (prerequisites = new List<string>(PrerequisiteNames)); }
        }

        /// <summary>
        /// Indica se l'upgrader è applicabile (di default sempre).
        /// </summary>
        public virtual bool IsApplicable
        {
            // Every step is applicable unless a subclass overrides this property.
            get { return true; }
        }

        protected virtual IEnumerable<string> PrerequisiteNames
        {
            get
            {
                // Default is an empty set, so Prerequisites yields an empty list unless a subclass
                // overrides this.
                return new string[0];
            }
        }

        #region COMPARAZIONE
        /// <summary>
        /// Calcolo comparazione versioni
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(UpgradeStep other)
        {
            // Both FromVersion and other must be non-null; a null other or a null version throws
            // here.
            int result = FromVersion.CompareTo(other.FromVersion);

            if (result != 0)
                return result;

            // Sorts by FromVersion ascending; when two steps start from the same version, the one
            // reaching the higher ToVersion sorts first because the ToVersion comparison is
            // negated. Example: steps 7.0→7.1 and 7.0→7.5 order as 7.0→7.5, then 7.0→7.1.
            return -1 * ToVersion.CompareTo(other.ToVersion);
        }
        #endregion COMPARAZIONE

        /// <summary>
        /// Ritorna una rappresentazione in stringa della versione (compatibilità e versione target)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format(StringTable.Get(74713), FromVersion, ToVersion);
        }

        /// <summary>
        /// Valuta un'espressione
        /// </summary>
        /// <param name="message">Messaggio da tracciare</param>
        /// <param name="expression">Espressione da validare</param>
        /// <returns>Valore dell'espressione booleana valutata</returns>
        protected static bool RunCheck(string message, string expression)
        {
            // The check outcome is traced before it is returned, so every evaluation leaves a log
            // entry whether it passes or fails.
            bool result = DataHelper.ExecuteNonQueryWithTimeout(expression);
            TraceResult(result, message);
            return result;
        }

        /// <summary>
        /// Visualizzazione request validation 
        /// </summary>
        /// <param name="result">Risultato validazione</param>
        /// <param name="message">Messaggio</param>
        protected static void TraceResult(bool result, string message)
        {
            TraceLevel level = result ? TraceLevel.Info : TraceLevel.Error;
            // The status suffix appended to the message depends only on the check result; the
            // level follows the same result, Info on success and Error on failure.
            string text = result ? message + StringTable.Get(74751) : message + StringTable.Get(74730);
            Tracer.Trace(
                (level).Scope(TraceScopes.Persistence),
                StringTable.Get(74822) + text);
        }
    }
    #endregion

    #region UPGRADERS

    // Pitstop: 7.4.5 - Tabella di sintesi HistoricalDataQuick
    /// <summary>
    /// Nuova tabella di sintesi HistoricalDataQuick
    /// </summary>
    class CreateHistoricalDataQuickStep : UpgradeStep
    {
        public override System.Version FromVersion
        {
            get { return new Version(7, 4, 5, 0); }
        }

        public override Version ToVersion
        {
            get { return new Version(7, 5, 0, 0); }
        }

        /// <summary>
        /// The whole script is wrapped in an existence test on INFORMATION_SCHEMA.TABLES, so
        /// running it against a database that already has the table creates nothing.
        /// </summary>
        const string CreateTableSql = @"IF (NOT EXISTS (SELECT * 
                 FROM INFORMATION_SCHEMA.TABLES 
                 WHERE TABLE_SCHEMA = 'dbo' 
                 AND  TABLE_NAME = 'HistoricalDataQuick'))
BEGIN
    
    CREATE TABLE [dbo].[HistoricalDataQuick](
        [ID] [int] IDENTITY(1,1) NOT NULL,
        [Timestamp] [datetime] NOT NULL,
        [Type] [smallint] NOT NULL,
        [IDLastAll] [int] NULL,
        [IDRef] [int] NOT NULL,
        [BinaryLength] [smallint] NOT NULL,
        [Data] [varbinary](max) NULL,
     
    CONSTRAINT [PK_HistoricalDataQuick] PRIMARY KEY CLUSTERED ([ID] ASC) 
    WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)
    ON [PRIMARY]) ON [PRIMARY]
       
    CREATE NONCLUSTERED INDEX [IDX_Timestamp_Quick] ON [dbo].[HistoricalDataQuick] ([Timestamp] ASC)
    WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) 
    ON [PRIMARY]
    
    CREATE NONCLUSTERED INDEX [IDX_Type_Timestamp_Quick] ON [dbo].[HistoricalDataQuick] ([Type] ASC, [Timestamp] ASC)
    WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]    

END";
        
        public override bool Execute(PersistenceContext context)
        {
            // The CreateTableSql constant is not used here; only the string table check decides
            // the result.
            return DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(89470));
        }

    }

    // Pitstop: 7.2.0 [HDA 01198]
    class NoOpStep : UpgradeStep
    {
        public override bool Execute(PersistenceContext context)
        {
            return true;
        }

        /// <summary>
        /// Always succeeds, so this step only moves the version from 7.2.0 to 7.2.5 without
        /// checking anything.
        /// </summary>
        public override System.Version FromVersion { get { return new System.Version(7, 2, 0, 0); } }
        public override System.Version ToVersion { get { return new System.Version(7, 2, 5, 0); } }
    }
    // Pitstop: 7.5.0 [INN 00355]
    class TriggerCheckStep : UpgradeStep
    {
        public override bool Execute(PersistenceContext context)
        {
            // Non-short-circuit & runs both checks even when the first fails, so each one is
            // evaluated and its effects happen every time.
            return DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(88870))
                & DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(89172));
        }

        public override System.Version FromVersion
        {
            get { return new System.Version(7, 5, 0, 0); }
        }

        public override System.Version ToVersion
        {
            // Jumps from 7.5.0 straight to 8.2.0.
            get { return new System.Version(8, 2, 0, 0); }
        }
    }
    class CollectRowIdsStep : UpgradeStep
    {

        public override bool Execute(PersistenceContext context)
        {
            bool result = true;

            result &= DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(86478));

            // tableExists is computed but does not affect the returned value.
            bool tableExists = DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(86567));

            // Falls back to -1 when the scalar cannot be read, so every id collected below then
            // compares as different from it.
            int expectedVersion = DataHelper.ExecuteScalar<int>(StringTable.Get(86666), -1, false);

            List<int> ids = new List<int>();
            // The reader result is folded into result, and ids holds only the rows read before any
            // failure.
            result &= DataHelper.ExecuteReader(StringTable.Get(85685), 
                reader => ids.Add(DataHelper.ToInt32(reader[StringTable.Get(3369)])));

            foreach (var version in ids)
            {
                // The label chosen for each id depends on whether it differs from expectedVersion;
                // an empty reader skips the loop and adds no checks.
                var sanityLabel = version != expectedVersion ? StringTable.Get(583) : StringTable.Get(586);
                result &= DataHelper.ExecuteNonQueryWithTimeout(
                    string.Format(StringTable.Get(86804), version, sanityLabel));            
            }

            return result;
        }

        public override System.Version FromVersion
        {
            get { return new System.Version(7, 0, 0, 0); }
        }

        public override System.Version ToVersion
        {
            get { return new System.Version(7, 1, 0, 0); }
        }
    }

    // Pitstop: 7.4.0 [INN 00355]
    class ViewCheckStep : UpgradeStep
    {
        public override bool Execute(PersistenceContext context)
        {
            return DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(86144));
        }

        public override System.Version FromVersion
        {
            get { return new System.Version(7, 3, 4, 14); }
        }
        public override System.Version ToVersion
        {
            get { return new System.Version(7, 4, 0, 0); }
        }
    }
    class ProcedureCheckStep : UpgradeStep
    {

        public override bool Execute(PersistenceContext context)
        {
            // All three checks run regardless of earlier failures because & does not
            // short-circuit.
            return DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(87006))
                & DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(87186))
                & DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(88310));
        }

        public override System.Version FromVersion
        {
            get { return new System.Version(7, 1, 0, 0); }
        }
        public override System.Version ToVersion
        {
            get { return new System.Version(7, 2, 0, 0); }
        }
    }

    // Pitstop: 7.3.4 [INN 00661]
    class MarkerStep : UpgradeStep
    {
        public override bool Execute(PersistenceContext context)
        {
            // Always succeeds; the step only advances the version.
            return true;
        }
        public override System.Version FromVersion { get { return new System.Version(7, 2, 5, 0); } }
        public override System.Version ToVersion { get { return new System.Version(7, 3, 4, 6); } }
    }

    // 8.6.0.0 (PitStop 8.6.0)
    class SchemaCheckStep : UpgradeStep {
        private static readonly string LiteCustomFieldsSql = StringTable.Get(74831);
        private static readonly string EnterpriseCustomFieldsSql = StringTable.Get(75077);
        private static readonly string EnterpriseOperationCustomFieldsSql = StringTable.Get(75297);
        private static readonly string LiteOperationCustomFieldsSql = StringTable.Get(75537);
        private static readonly string ExtendedCustomFieldsSql = StringTable.Get(76317);
        private static readonly string ExtendedOperationCustomFieldsSql = StringTable.Get(76597);

        private static readonly string NonCloseableAlarmsAttributesSql = StringTable.Get(77521);
        private static readonly string RecipeIngredientsAttributesSql = StringTable.Get(78533);
        private static readonly string RecipeParametersAttributesSql = StringTable.Get(79727);
        private static readonly string SchedulesAttributesSql = StringTable.Get(80653);
        private static readonly string TimeSlotsAttributesSql = StringTable.Get(81501);
        private static readonly string AlarmsAttributesSql = StringTable.Get(82231);
        private static readonly string LoggersAttributesSql = StringTable.Get(82985);
        private static readonly string EventsAttributesSql = StringTable.Get(83831);

        /// <summary>
                    /// Ritorna la versione di compatibilità dell'upgrade
                    /// </summary>
        public override Version FromVersion {
            get { return new Version(8, 6, 0, 0); }
        }
        /// <summary>
        /// Ritorna la versione del database al termine dell'upgrade.
        /// </summary>
        public override Version ToVersion {
            // ToVersion carries a large revision component; Version compares all four parts, so
            // this step sorts after any 10.0.0.x target with a smaller revision.
            get { return new Version(10, 0, 0, 2841513); }
        }

        /// <summary>
        /// Esegue tutte le verifiche sul database.
        /// </summary>
        /// <param name="context">Il database interessato dall'upgrade</param>
        /// <returns>True se tutte le verifiche hanno esito positivo.</returns>
        public override bool Execute(PersistenceContext context) {
            // Every check is evaluated with non-short-circuit &, so the result is true only when
            // all fourteen pass, and a failure does not skip the remaining checks.
            var isUpgradeable = DataHelper.ExecuteNonQueryWithTimeout(LiteCustomFieldsSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(EnterpriseCustomFieldsSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(EnterpriseOperationCustomFieldsSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(LiteOperationCustomFieldsSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(ExtendedCustomFieldsSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(ExtendedOperationCustomFieldsSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(NonCloseableAlarmsAttributesSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(RecipeIngredientsAttributesSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(RecipeParametersAttributesSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(SchedulesAttributesSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(TimeSlotsAttributesSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(AlarmsAttributesSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(LoggersAttributesSql)
                                & DataHelper.ExecuteNonQueryWithTimeout(EventsAttributesSql);
            return isUpgradeable;
        }
    }

    class TableCheckStep : UpgradeStep
    {
        public override bool Execute(PersistenceContext context)
        {
            // Starts true so the &= leaves the single check's result as the return value.
            bool v = true;
            v &= DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(84445));
            return v;
        }

        public override Version FromVersion
        {
            get { return new Version(5, 0, 0, 0); }
        }
        public override Version ToVersion
        {
            get { return new Version(5, 1, 0, 0); }
        }
    }

    class ColumnCheckStep : UpgradeStep
    {
        public override bool Execute(PersistenceContext context)
        {
            return
                DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(84536))
                & DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(84639));
        }

        public override Version FromVersion
        {
            get { return new Version(5, 1, 0, 0); }
        }
        public override Version ToVersion
        {
            // The ToVersion 6.0.15 equals IndexCheckStep's FromVersion, so the two steps chain.
            get { return new Version(6, 0, 15, 0); }
        }
    }

    class IndexCheckStep : UpgradeStep
    {
        public override bool Execute(PersistenceContext context)
        {
            return DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(84716));
        }

        public override Version FromVersion
        {
            get { return new Version(6, 0, 15, 0); }
        }
        public override Version ToVersion
        {
            get { return new Version(6, 1, 0, 0); }
        }
    }

    class CollectIdsStep : UpgradeStep
    {
        public override bool Execute(PersistenceContext context)
        {
            bool v = true;
            v &= DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(84799));

            // Returns early when the first check fails, so no scalar, reader or per-id checks run
            // on that path.
            if (!v)
                return false;

            // -1 is the fallback when the scalar cannot be read and is then formatted into both
            // the optional check and the check below.
            int expectedVersion = DataHelper.ExecuteScalar<int>(StringTable.Get(85073), -1, false);
            // optionalCheck does not contribute to the returned result; it is evaluated only for
            // its trace and side effects.
            bool optionalCheck = DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(85205) + String.Format(StringTable.Get(85465), expectedVersion));

            List<int> ids = new List<int>();
            v &= DataHelper.ExecuteReader(StringTable.Get(85685), reader => ids.Add(DataHelper.ToInt32(reader[StringTable.Get(3369)])));

            v &= DataHelper.ExecuteNonQueryWithTimeout(String.Format(StringTable.Get(85744), expectedVersion));
            foreach (var version in ids)
            {
                // Here the label is picked when the id equals expectedVersion, the opposite test
                // from CollectRowIdsStep.
                string sanityLabel = version == expectedVersion ? StringTable.Get(583) : StringTable.Get(586);

                v &= DataHelper.ExecuteNonQueryWithTimeout(
                    String.Format(StringTable.Get(85942), version, sanityLabel));
            }

            return v;
        }

        public override Version FromVersion
        {
            get { return new Version(6, 1, 0, 0); }
        }
        public override Version ToVersion
        {
            get { return new Version(7, 0, 0, 0); }
        }
    }
    


    #endregion UPGRADERS
}
