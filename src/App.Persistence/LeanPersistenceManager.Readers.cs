using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dalvato.Go.Business.Data;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Persistence.Manager.Lean;
using Dalvato.Go.Trace;

namespace App.Persistence
{
    /// <summary>
    /// Contiene porciones del módulo del manejador de persistencia usando SQL.
    /// </summary>
    internal sealed partial class LeanPersistenceManager : PersistenceBase, ILeanPersistenceManager
    {        
        #region Utils

        /// <summary>
        /// Coalesce los registros indicados.
        /// </summary>
        /// <param name="request">Solicitud histórica que
        /// solicita la coalescencia de valores.</param>
        /// <returns>Enumerable de registros históricos coalescidos.</returns>
        private IEnumerable<IHistoricalCoalescence> CoalesceRecords(IHistoricalDataRequest request)
        {
            // These sentinels make the first fatal record's timestamp become both ends of the
            // range through Min and Max.
            var earliest = DateTime.MaxValue;
            var latest = DateTime.MinValue;
            var anyCoalesced = false;

            // Analiza la forma de coalescer los valores solicitados.
            var coalescences = request.Options.RefinementType switch
            {
                HistoricalDataRequestRefinementType.Time => YieldCoalescencesForRequest(request),
                HistoricalDataRequestRefinementType.Value => YieldRefinedCoalescences(request),
                HistoricalDataRequestRefinementType.Random => YieldHistoricalCoalescences(request),
                _ => null
            };

            // An unrecognized refinement type yields an empty sequence rather than throwing.
            if (coalescences == null) yield break;

            foreach (var pending in coalescences)
            {
                // Each record is yielded before its fatal flag is checked, so a record with a
                // fatal error still reaches the caller even when enumeration stops right after it.
                yield return pending;

                // Null records and records without a fatal error pass through untouched and do not
                // count toward the traced range.
                if (pending == null || !pending.FatalError) continue;

                // With stop-on-error set, only the first fatal record is traced and enumeration
                // ends; otherwise fatal records are collected into one summary trace.
                if (GenericSettings.HistoricalStopOnError)
                {
                    Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Persistence), string.Format(StringTable.Get(109709), pending.Timestamp));
                    yield break;
                }

                anyCoalesced = true;
                earliest = DateTimeHelper.Min(earliest, pending.Timestamp);
                latest = DateTimeHelper.Max(latest, pending.Timestamp);
            }

            // This trace is emitted once, after full enumeration, and only when at least one fatal
            // record was seen without stopping.
            if (anyCoalesced)
                Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Persistence), string.Format(StringTable.Get(109806), earliest, latest, request));
        }

        /// <summary>
        /// Lee el registro histórico del recurso en la base de datos, en el intervalo
        /// de tiempo indicado.
        /// </summary>
        /// <param name="resource">Recurso del cual extraer el registro.</param>
        /// <param name="interval">Intervalo de tiempo del registro a extraer.</param>
        /// <param name="filterFlag">Valor de la marca de filtrado que deben tener los registros devueltos.</param>
        /// <returns>Enumerable de los valores de ese recurso en el intervalo de tiempo indicado.</returns>
        private IEnumerable<HistoricalResourceValueTimed> ReadHistoricalValues(IGeneralResource resource, TimeInterval interval, bool filterFlag)
        {
            // Sanity check.
            if (resource?.Coordinates == null) yield break;

            // Si se está generando la consulta y la conexión no está abierta, el enumerador probablemente tiene
            // una referencia obsoleta (no válida) de la conexión por tanto se fuerza a vaciar la conexión actual
            // para que se reconstruya la conexión en el enumerador            
            if (Connection.State != ConnectionState.Open)
                connection = null;

            // Consulta lo valores para el recurso objetivo.
            using (var command = new SqlCommand())
            {
                // The query runs outside any transaction on the shared connection.
                command.Transaction = null;
                command.Connection = Connection;
                command.CommandType = CommandType.Text;
                command.CommandText = StringTable.Get(109167);

                command.Parameters.Add(StringTable.Get(45884), SqlDbType.DateTime);
                command.Parameters.Add(StringTable.Get(3323),  SqlDbType.DateTime);
                command.Parameters.Add(StringTable.Get(56348), SqlDbType.Int);
                command.Parameters.Add(StringTable.Get(43116), SqlDbType.Int);

                // The command is prepared once the parameter types are declared and before any
                // value is assigned.
                command.Prepare();

                command.Parameters[StringTable.Get(45884)].Value = ValueConverter.ToDateTime(interval.Since);
                command.Parameters[StringTable.Get(3323)].Value  = ValueConverter.ToDateTime(interval.Until);
                // The flag is sent as 0 or 1 to match the Int parameter declared above.
                command.Parameters[StringTable.Get(56348)].Value = ValueConverter.ToInt32(filterFlag ? 1 : 0);
                command.Parameters[StringTable.Get(43116)].Value = GetCoordinatesId(resource.Coordinates);

                using (var reader = command.ExecuteReader())
                {
                    // Reading stops as soon as sync is disabled; the using blocks then dispose the
                    // reader and command, as they also do if the caller abandons enumeration.
                    while (reader.Read() && !IsSyncDisabled())
                    {
                        // Obtiene los valores leídos.
                        var isFiltered  = ValueConverter.ToBoolean(reader[StringTable.Get(55877)]);
                        // The XOR keeps only rows whose filtered mark equals the requested flag:
                        // with filterFlag true only filtered rows pass, with false only unfiltered
                        // ones.
                        if (filterFlag ^ isFiltered) continue;

                        var timestamp   = ValueConverter.ToDateTime(reader[StringTable.Get(4280)]);
                        // The stored timestamp is converted to local time; a value of Unspecified
                        // kind is treated as UTC by ToLocalTime.
                        var localTime   = timestamp.ToLocalTime();
                        var value       = ValueConverter.ToNullableDecimal(reader[StringTable.Get(55839)]);
                        var valueString = ValueConverter.ToText(reader[StringTable.Get(55850)]);

                        var isLowAlarm  = ValueConverter.ToBoolean(reader[StringTable.Get(55923)]);
                        var isHighAlarm = ValueConverter.ToBoolean(reader[StringTable.Get(55942)]);
                        var isBreak     = ValueConverter.ToBoolean(reader[StringTable.Get(55965)]);
                        var lowAlarm    = ValueConverter.ToBoolean(reader[StringTable.Get(55986)]);
                        var isPanic     = ValueConverter.ToBoolean(reader[StringTable.Get(55896)]);

                        // Interpreta los metadatos.
                        var metadata    = LoggedValueMetadata.New(isFiltered, isPanic, lowAlarm, isLowAlarm, isHighAlarm, isBreak);

                        // Construye el valor histórico que luego se devuelve.
                        var historical = new HistoricalResourceValueTimed
                        {
                            Timestamp   = localTime,
                            Value       = LoggedValueConverter.InferValue(resource, value, valueString),
                            FatalError  = false,
                            Historical  = HistoricalStatus.Read,
                            Internal    = metadata.State.ToValueStatus(),
                            Metadata    =
                            {
                                Defrost = metadata.Asterisk
                            }
                        };

                        // Values are produced lazily, so the connection and reader stay in use for
                        // as long as the caller keeps enumerating.
                        yield return historical;
                    }
                }
            }
        }

        #endregion Utils
    }
}
