/*
 * Runs SQL Server maintenance for the application database: a consistency check through DBCC
 * CHECKDB, full and log backups, first-time creation from script files, an existence probe, and a
 * call to the ExpressMaint procedure. Every member is static and stateless except two read-only
 * maps. These maps turn the nested enums into the text codes that the procedure and the backup
 * scripts expect. CreateDatabase depends on this order: filegroup script, file script, objects
 * script, data script, then a full backup.
 */
#region using

using App.Persistence;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;

using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using Dalvato.Utils.Persistence.Sql;
using Dalvato.Utils.Persistence.Sql.ExecuteSql;
using ExecuteSql = Dalvato.Utils.Persistence.Sql.ExecuteSql;

#endregion

namespace Dalvato.Go.Persistence.Sql
{
    public static class SqlBootstrap
    {
        #region MEMBERS

        /// <summary>
        /// Code sent as the operation argument of ExpressMaint. Any enum value that is missing from
        /// this map fails the indexer lookup in ExpressMaintain.
        /// </summary>
        private readonly static Map<OperationType, string> OperationTypeToString = new Map<OperationType, string>(
            OperationType.Log, "L", 
            OperationType.Database, "D", 
            OperationType.Differential, "I", 
            OperationType.Reindex, "I1", 
            OperationType.Reorganize, "I5", 
            OperationType.CheckDb, "CHECKDB");

        /// <summary>
        /// Retention unit text used both for the ExpressMaint retain arguments and for the
        /// RetainUnitBackup variable of the backup scripts.
        /// </summary>
        private readonly static Map<RetainUnit, string> RetainUnitToString = new Map<RetainUnit, string>(
            RetainUnit.Minutes, "MINUTES", 
            RetainUnit.Hours, "HOURS", 
            RetainUnit.Days, "DAYS", 
            RetainUnit.Weeks, "WEEKS", 
            RetainUnit.Months, "MONTHS", 
            RetainUnit.Copies, "COPIES");
        #endregion

        #region STATIC METHODS

        /// <summary>
        /// Verifica il funzionamento del database.
        /// </summary>
        public static Boolean CheckDb()
        {
            // A null result means the command failed or threw, not that the database is faulty.
            // The configured options are tried first.
            var checkDbInformation = GetCheckDbInformation(GenericSettings.DatabaseName, GenericSettings.DatabaseCheckDbOptions);
            if (checkDbInformation == null)
            {
                // Retries with no extra options, so options rejected by the server do not prevent
                // the check.
                checkDbInformation = GetCheckDbInformation(GenericSettings.DatabaseName, String.Empty);
            }
            // Both attempts failed, so the health of the database is unknown and is reported as
            // not working.
            if (checkDbInformation == null)
            {
                return false;
            }
            // More than one returned row is treated as a list of errors. Each row is traced before
            // returning false.
            if (checkDbInformation.Count > 1)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), "Database check: check completed with following errors");
                foreach (var error in checkDbInformation)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), "\t" + error);
                }
                return false;
            }
            else if (checkDbInformation.Count == 0)
            {
                return true;
            }
            else
            {
                // A single row counts as healthy only when its message text is blank after
                // trimming. For example, "" or "  " gives true, and any real message gives false.
                return checkDbInformation[0].ToLower().Trim() == String.Empty;
            }
        }

        /// <summary>
        /// Invia il comando a database per eseguire le verifiche di consistenza.
        /// </summary>
        /// <param name="databaseName">Il nome del database.</param>
        /// <param name="checkDbOptions">Le opzioni di verifica.</param>
        /// <returns>Elenco degli errori.</returns>
        private static List<string> GetCheckDbInformation(String databaseName, String checkDbOptions)
        {
            var result = new List<String>();
            // Doubling "]" keeps the name valid inside the [..] quoting of USE. With options
            // "PHYSICAL_ONLY" the command becomes "DBCC CHECKDB WITH PHYSICAL_ONLY, ALL_ERRORMSGS,
            // NO_INFOMSGS, TABLERESULTS;". Blank options drop the prefix and its comma.
            var text = String.Format(
                "USE [{0}];" +
                "DECLARE @errors TABLE (Error INT, Level INT, State INT, MessageText NVARCHAR(MAX));" +
                "DBCC CHECKDB WITH {1} {2};" +
                "SELECT Error, Level, State, MessageText FROM @errors;",
                (databaseName ?? String.Empty).Replace("]", "]]"),
                String.IsNullOrWhiteSpace(checkDbOptions) ? String.Empty : checkDbOptions + ",",
                "ALL_ERRORMSGS, NO_INFOMSGS, TABLERESULTS");
            try
            {
                // Each row read adds its MessageText column to result. The long command timeout is
                // used because a full consistency check can run for a long time.
                if (!DataHelper.ExecuteReaderWithTimeout(text, reader => result.Add(DataHelper.ToStringOrEmpty(reader["MessageText"])), 
                    GenericSettings.DatabaseLongCommandTimeout))
                {
                    // The helper reported failure, so null is returned and CheckDb can tell
                    // failure apart from an empty error list.
                    return null;
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), "Error in DBCC CHECKDB execution", ex);
                return null;
            }
            // Can be empty, which CheckDb reads as a clean check.
            return result;
        }

        /// <summary>
        /// Makes sure both folders exist before the script writes to them. It then runs Backup.sql
        /// with sqlcmd-style :setvar variables and a weekly retention unit. A failure is only
        /// traced and is not returned to the caller.
        /// </summary>
        public static void Backup()
        {
            if (!Directory.Exists(Paths.DatabaseBackupFolder))
            {
                var result = Directory.CreateDirectory(Paths.DatabaseBackupFolder);
            }
            if (!Directory.Exists(Paths.DatabaseReportFolder))
            {
                Directory.CreateDirectory(Paths.DatabaseReportFolder);
            }
            var file = Path.Combine(Paths.SqlScriptsFolder, "Backup.sql");
            var executionResult = ExecuteSql.ExecuteScriptFile.WithVariables(
                file, ExecuteScriptMode.GoFormat,
                String.Format(@":setvar DatabaseName ""{0}""", GenericSettings.DatabaseName),
                @":setvar BackupFolder """ + Paths.DatabaseBackupFolder + @"""",
                @":setvar ReportFolder """ + Paths.DatabaseReportFolder + @"""",
                @":setvar RetainUnitBackup """ + RetainUnitToString[RetainUnit.Weeks] + @"""");
            if (executionResult != ExecuteSql.ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), String.Format("{0} = {1}", file, executionResult));
            }
        }

        /// <summary>
        /// Same as Backup, but runs BackupLog.sql with a daily retention unit. The script result is
        /// not checked.
        /// </summary>
        public static void BackupLog()
        {
            if (!Directory.Exists(Paths.DatabaseBackupFolder))
            {
                Directory.CreateDirectory(Paths.DatabaseBackupFolder);
            }
            if (!Directory.Exists(Paths.DatabaseReportFolder))
            {
                var result = Directory.CreateDirectory(Paths.DatabaseReportFolder);
            }
            var file = Path.Combine(Paths.SqlScriptsFolder, "BackupLog.sql");
            ExecuteSql.ExecuteScriptFile.WithVariables(
                file, ExecuteScriptMode.GoFormat,
                String.Format(@":setvar DatabaseName ""{0}""", GenericSettings.DatabaseName),
                @":setvar BackupFolder """ + Paths.DatabaseBackupFolder + @"""",
                @":setvar ReportFolder """ + Paths.DatabaseReportFolder + @"""",
                @":setvar RetainUnitBackup """ + RetainUnitToString[RetainUnit.Days] + @"""");
        }

        public static void CreateBatchFiles()
        {
        }

        /// <summary>
        /// Builds the database in four progress-reported steps. It stops with false at the first
        /// script that does not return Success, so later scripts never run after an earlier one
        /// fails. The folder given in path is created if missing and is passed as the format
        /// argument of the filegroup script.
        /// </summary>
        public static Boolean CreateDatabase(String path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            var fileFilegroup = Path.Combine(Paths.SqlScriptsFolder, "CreateDbFileGroup.sql");
            var fileFile = Path.Combine(Paths.SqlScriptsFolder, "CreateDbFile.sql");
            var fileObjects = Path.Combine(Paths.SqlScriptsFolder, "CreateDbObjects.sql");
            var fileData = Path.Combine(Paths.SqlScriptsFolder, "CreateDbData.sql");
            // Creazione filegroup.
            InitializationMonitor.Instance.Append(TraceScopes.Persistence, I18N.Init.DatabaseCreationStep, 1, 4);
            var executionResult = ExecuteSql.ExecuteScriptFile.WithFormat(fileFilegroup, ExecuteScriptMode.GoFormat, path);
            if (executionResult != ExecuteSql.ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), String.Format("{0} = {1}", fileFilegroup, executionResult));
                return false;
            }
            // Creazione file.
            InitializationMonitor.Instance.Append(TraceScopes.Persistence, I18N.Init.DatabaseCreationStep, 2, 4);
            // The file script gets an empty Path variable and a 1024MB size.
            executionResult = ExecuteSql.ExecuteScriptFile.WithFormat(fileFile, ExecuteScriptMode.GoFormat, @":setvar Path """"", @":setvar Size ""1024MB""");
            if (executionResult != ExecuteSql.ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), String.Format("{0} = {1}", fileFile, executionResult));
                return false;
            }
            // Creazione degli oggetti
            InitializationMonitor.Instance.Append(TraceScopes.Persistence, I18N.Init.DatabaseCreationStep, 3, 4);
            executionResult = ExecuteSql.ExecuteScriptFile.WithFormat(fileObjects, ExecuteScriptMode.GoFormat);
            if (executionResult != ExecuteSql.ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), String.Format("{0} = {1}", fileObjects, executionResult));
                return false;
            }
            // Inizializzazione dei dati statici.
            InitializationMonitor.Instance.Append(TraceScopes.Persistence, I18N.Init.DatabaseCreationStep, 4, 4);
            executionResult = ExecuteSql.ExecuteScriptFile.WithFormat(fileData, ExecuteScriptMode.GoFormat);
            if (executionResult != ExecuteSql.ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), String.Format("{0} = {1}", fileData, executionResult));
                return false;
            }
            // Esegue il backup.
            Backup();
            return true;
        }

        /// <summary>
        /// Treats the database as existing only when dbo.STATION can be queried and has at least
        /// one row. A missing table, a connection error or any other exception gives false.
        /// </summary>
        public static Boolean DatabaseExists()
        {
            try
            {
                var n = 0;
                if (DataHelper.ExecuteReader("SELECT COUNT(*) FROM dbo.STATION", reader => n = DataHelper.ToInt32(reader[0])))
                {
                    return n > 0;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        public static void ExpressMaintain(OperationType operationType, 
            String backupFolder, RetainUnit? retainUnit, Int32 retainValue, 
            String reportFolder, RetainUnit? reportRetainUnit, Int32 reportRetainValue)
        {
            // Forwards the parameters to the ExpressMaint procedure through the data context,
            // turning the enums into codes with the two maps. A null retain unit is passed as
            // null. The report flag is true only when reportFolder is non-empty.
            var dc = new LinqToSqlDataContext();
            dc.ExpressMaint(GenericSettings.DatabaseName, OperationTypeToString[operationType], null, backupFolder, reportFolder, null, null, 
                retainUnit == null ? null : RetainUnitToString[(RetainUnit) retainUnit], retainValue, !String.IsNullOrEmpty(reportFolder), 
                reportRetainUnit == null ? null : RetainUnitToString[(RetainUnit) reportRetainUnit], reportRetainValue, false, false, false, false);
        }

        public static String ValidateAndGetScript(String text)
        {
            // On success, text comes back with its CRC tail removed and is returned. If the CRC
            // does not verify, null is returned instead of the script.
            if (PolynomialCrc.VerifyAndChopCrcTail(ref text))
                return text;
            else
                return null;
        }

        #endregion

        #region ENUMS

        /// <summary>
        /// Maintenance operations. Each value has a code in OperationTypeToString.
        /// </summary>
        public enum OperationType
        {
            Log,
            Database,
            Differential,
            Reindex,
            Reorganize,
            CheckDb,
        }

        /// <summary>
        /// Retention units. Each value has text in RetainUnitToString.
        /// </summary>
        public enum RetainUnit
        {
            Minutes,
            Hours,
            Days,
            Weeks,
            Months,
            Copies,
        }

        #endregion
    }
}
