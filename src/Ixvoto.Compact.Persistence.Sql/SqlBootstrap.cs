using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using AlarmPersistence;
using Ixvoto.AlarmProvider.Application;
using Ixvoto.BusinessObjects;
using Ixvoto.Common;
using Ixvoto.Constants;
using Ixvoto.Persistence.Sql;
using Ixvoto.Persistence.Sql.ExecuteSql;
using Ixvoto.Trace;

namespace Ixvoto.Compact.Persistence.Sql
{
    /// <summary>
    /// This class is used to bootstrap the Sql Server database when the application is run on Sql Server.
    /// </summary>
    public static class SqlBootstrap
    {
        /// <summary>
        /// Template of the database integrity check query.
        /// </summary>
        private const string IntegrityCheckQueryTemplate = "DBCC CHECKDB ({0}) {1}";

        /// <summary>
        /// Defines operation types for the Express maintainance provider.
        /// </summary>
        public enum OperationType
        {
            /// <summary>
            /// Specifies log backup.
            /// </summary>
            Log,

            /// <summary>
            /// Specifies database backup.
            /// </summary>
            Database,

            /// <summary>
            /// Specifies differential backup.
            /// </summary>
            Differential,

            /// <summary>
            /// Specifies reindex operation.
            /// </summary>
            Reindex,

            /// <summary>
            /// Specifies reorganize operation.
            /// </summary>
            Reorganize,

            /// <summary>
            /// Specifies CheckDb operation.
            /// </summary>
            CheckDb
        }

        /// <summary>
        /// Defines retain unit for the Express maintainance provider.
        /// </summary>
        public enum RetainUnit
        {
            /// <summary>
            /// The retain unit operates in minutes.
            /// </summary>
            Minutes,

            /// <summary>
            /// The retain unit operates in hours.
            /// </summary>
            Hours,

            /// <summary>
            /// The retain unit operates in days.
            /// </summary>
            Days,

            /// <summary>
            /// The retain unit operates in weeks.
            /// </summary>
            Weeks,

            /// <summary>
            /// The retain unit operates in months.
            /// </summary>
            Months,

            /// <summary>
            /// The retain unit operates in copies.
            /// </summary>
            Copies
        }
        
        /// <summary>
        /// Maps operation type enum to string constants.
        /// </summary>
        public static readonly Map<OperationType, string> OperationTypeMap = new Map<OperationType, string>(new object[] {
            OperationType.Log, "LOG",
            OperationType.Database, "DATABASE",
            OperationType.Differential, "DIFFERENTIAL",
            OperationType.Reindex, "REINDEX",
            OperationType.Reorganize, "REORGANIZE",
            OperationType.CheckDb, "CHECKDB"
        });

        /// <summary>
        /// Maps retain unit enum to string constants.
        /// </summary>
        public static readonly Map<RetainUnit, string> RetainUnitMap = new Map<RetainUnit, string>(new object[] {
            RetainUnit.Minutes, "MINUTES",
            RetainUnit.Hours, "HOURS",
            RetainUnit.Days, "DAYS",
            RetainUnit.Weeks, "WEEKS",
            RetainUnit.Months, "MONTHS",
            RetainUnit.Copies, "COPIES"
        });

        /// <summary>
        /// Backup the database.
        /// </summary>
        public static void Backup()
        {
            // The backup and report folders are created up front, because the script writes into
            // them.
            if (!System.IO.Directory.Exists(Paths.DatabaseBackupFolder))
            {
                Directory.CreateDirectory(Paths.DatabaseBackupFolder);
            }

            if (!System.IO.Directory.Exists(Paths.DatabaseReportFolder))
            {
                Directory.CreateDirectory(Paths.DatabaseReportFolder);
            }
            var evmelioFolder = Path.Combine(FileSystemHelper.ApplicationFolder, "Evmelio");
            var databaseBackupFile = Path.Combine(evmelioFolder, "DatabaseBackupFull.bat");

            // The folders end with a backslash so the script can join file names onto them
            // directly. Reports from full backups are kept for one week.
            var scriptVariables = new[]
            {
                "databaseName=" + (string)GenericSettings.DatabaseName,
                "backupFolder=" + Paths.DatabaseBackupFolder + @"\",
                "reportFolder=" + Paths.DatabaseReportFolder + @"\",
                "reportRetainUnit=" + RetainUnitMap[RetainUnit.Weeks],
                "reportRetainValue=" + "1"
            };
            
            var result = ExecuteScriptFile.WithVariables(databaseBackupFile, SqlHelper.DatabasePassword, scriptVariables);

            if (result != ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                    string.Format(
                        "File \"{0}\" was not created because Backup operation failed due to Sql error {1}.", databaseBackupFile, result));
            }
        }


        /// <summary>
        /// Backup the transaction log.
        /// </summary>
        public static void BackupLog()
        {
            if (!System.IO.Directory.Exists(Paths.DatabaseBackupFolder)) System.IO.Directory.CreateDirectory(Paths.DatabaseBackupFolder);
            if (!System.IO.Directory.Exists(Paths.DatabaseReportFolder)) Directory.CreateDirectory(Paths.DatabaseReportFolder);
            var evmelioFolder = Path.Combine(FileSystemHelper.ApplicationFolder, "Evmelio");
            var databaseLogBackupFile = Path.Combine(evmelioFolder, "DatabaseBackupLog.bat");
            
            // Reports from log backups are kept for two days, shorter than the one week used for
            // full backups.
            var scriptVariables = new[]
            {
                "databaseName=" + (string)GenericSettings.DatabaseName,
                "backupFolder=" + Paths.DatabaseBackupFolder + @"\",
                "reportFolder=" + Paths.DatabaseReportFolder + @"\",
                "reportRetainUnit=" + RetainUnitMap[RetainUnit.Days],
                "reportRetainValue=" + "2"
            };
            
            // The script result is read, but no failure is logged here, unlike Backup.
            ExecuteScriptResult result = (ExecuteScriptFile.WithVariables(databaseLogBackupFile, SqlHelper.DatabasePassword, scriptVariables));
        }


        /// <summary>
        /// Creates the database.
        /// </summary>
        /// <param name="path">The path.</param>
        public static bool CreateDatabase(string path)
        {
            // The target directory is created first, before the creation script is given this
            // path.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            var applicationFolder = Path.Combine(FileSystemHelper.ApplicationFolder, "Evmelio");

            var databaseCreationFile = Path.Combine(applicationFolder, "DatabaseCreation.sql");
            var databaseCreationAddonsFile = Path.Combine(applicationFolder, "DatabaseCreationAddons.sql");
            var databaseInitializationFile = Path.Combine(applicationFolder, "DatabaseInitialization.sql");
            var databaseInitializationAddonsFile = Path.Combine(applicationFolder, "DatabaseInitializationAddons.sql");

            // The target path is the only format argument for the creation script. The four
            // scripts run in a fixed order, and each runs only if the one before it succeeded.
            var result = ExecuteScriptFile.WithFormat(databaseCreationFile, SqlHelper.DatabasePassword, new[] { path });

            if (result != ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                    string.Format(
                        "File \"{0}\" was not executed because database creation script failed due to Sql error {1}.", 
                        databaseCreationFile, result));
                // The first failing script is logged and stops creation, so later scripts never
                // run on a half-built database.
                return false;
            }

            // The addons script is formatted with two empty arguments.
            result = ExecuteScriptFile.WithFormat(databaseCreationAddonsFile, SqlHelper.DatabasePassword, new[] { "", "" });

            if (result != ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                    string.Format(
                        "File \"{0}\" was not executed because database creation addons script failed due to Sql error {1}.",
                        databaseCreationAddonsFile, result));
                return false;
            }

            // Initialization runs after both creation scripts, because it needs the database they
            // create.
            result = ExecuteScriptFile.WithFormat(databaseInitializationFile, SqlHelper.DatabasePassword, new string[0]);

            if (result != ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                    string.Format(
                        "File \"{0}\" was not executed because database initialization script failed due to Sql error {1}.", 
                        databaseInitializationFile, result));
                return false;
            }

            result = ExecuteScriptFile.WithFormat(databaseInitializationAddonsFile, SqlHelper.DatabasePassword, new string[0]);

            if (result != ExecuteScriptResult.Success)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                    string.Format(
                        "File \"{0}\" was not executed because database initialization addons script failed due to Sql error {1}.", 
                        databaseInitializationAddonsFile, result));
                return false;
            }

            // A full backup is taken once all four scripts have succeeded, so a freshly created
            // database has a baseline backup before this method returns true.
            Backup();

            return true;
        }


        /// <summary>
        /// Returns whether the database exists.
        /// </summary>
        /// <returns></returns>
        public static bool DatabaseExists()
        {
            try
            {
                int i = 0;
                // Single quotes are doubled so the name can sit inside the quoted SQL literal; a
                // null setting becomes an empty name.
                var databaseName = ((string)GenericSettings.DatabaseName ?? string.Empty).Replace("'", "''");
                // True only if the reader call succeeds and the value read from the first column
                // is greater than zero; i stays 0 when no row matches.
                return SqlHelper.ExecuteReader($"select database_id from sys.databases where name = '{databaseName}'", r => i = SqlHelper.GetInt32(r[0])) && i > 0;
            }
            catch
            {
                // Any error, such as an unreachable server, is treated as the database not
                // existing.
                return false;
            }
        }

        /// <summary>
        /// Performs maintainance.
        /// </summary>
        /// <param name="operationType">The operation type.</param>
        /// <param name="backupFolder">The backup folder.</param>
        /// <param name="retainUnit">The backup retain unit.</param>
        /// <param name="retainValue">The backup retain value.</param>
        /// <param name="reportFolder">The report folder.</param>
        /// <param name="reportRetainUnit">The report retain unit.</param>
        /// <param name="reportRetainValue">The report retain value.</param>
        public static void ExpressMaintain(OperationType operationType, string backupFolder, RetainUnit? retainUnit, int retainValue, string reportFolder, RetainUnit? reportRetainUnit, int reportRetainValue)
        {
            // Report output is requested only when a report folder is given. A null retain unit is
            // passed as null rather than mapped, while the retain values are always passed.
            new LinqToSqlDataContext(SqlHelper.ConnectionString).ExpressMaint(
                (string)GenericSettings.DatabaseName,
                OperationTypeMap[operationType],
                null,
                backupFolder,
                reportFolder,
                new bool?(),
                null,
                retainUnit.HasValue ? RetainUnitMap[retainUnit.Value] : null,
                new int?(retainValue),
                new bool?(!string.IsNullOrEmpty(reportFolder)),
                reportRetainUnit.HasValue ? RetainUnitMap[reportRetainUnit.Value] : null,
                new int?(reportRetainValue),
                new bool?(false),
                new bool?(false),
                new bool?(false),
                new bool?(false));
        }

        /// <summary>
        /// Validates the script with checksum.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public static string ValidateAndGetScript(string text)
        {
            // Returns the script text with its checksum tail removed when the checksum matches,
            // and null otherwise, so callers must check for null before running it.
            return PolynomialCrc.VerifyAndChopCrcTail(ref text) ? text : null;
        }

        /// <summary>
        /// Gets the collection of matching strings after executing the integrity check query.
        /// </summary>
        /// <param name="databaseName">The database name.</param>
        /// <param name="checkDbOptions">The integrity check options.</param>
        /// <returns></returns>
        private static List<string> QueryFull(string databaseName, string checkDbOptions)
        {
            // The database name and options are inserted into the DBCC text without quoting, so
            // both come only from settings.
            var sql = string.Format(IntegrityCheckQueryTemplate, databaseName, checkDbOptions);

            var result = new List<string>();
            try
            {
                // Each row's Summary column is collected in order, using the long command timeout
                // because a full check can take far longer than an ordinary query. When ReadRows
                // reports failure, null is returned so the caller can tell this apart from an
                // empty result.
                if (!SqlHelper.ReadRows(sql, reader => result.Add(SqlHelper.GetString(reader[SqlConstants.Summary])), (TimeSpan)GenericSettings.DatabaseLongCommandTimeout)) return null;
            }
            catch (Exception exc)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                    "Could not run the database integrity check query due to exception:", exc);
                // Exceptions are logged and turned into null as well, so callers handle one
                // failure signal.
                return null;
            }

            return result;
        }

        /// <summary>
        /// Checks the database for logical inconsistencies.
        /// </summary>
        /// <returns></returns>
        public static bool CheckDb()
        {
            List<string> list = QueryFull((string)GenericSettings.DatabaseName, (string)GenericSettings.DatabaseCheckDbOptions);

            //if DatabaseCheckDbOptions is invalid, try executing default command (no options)
            if (list == null)
            {
                // A null first result may come from invalid configured options, so the check is
                // retried once with no options before giving up.
                list = QueryFull((string)GenericSettings.DatabaseName, string.Empty);
            }

            // Null after both attempts means the check could not run at all, which is reported as
            // failure rather than as a healthy database.
            if (list == null) return false;

            // More than one summary row means the check reported problems, so every row is logged
            // as a warning and the check counts as failed.
            if (list.Count > 1) //if errors were found, report them
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), "The database integrity check reported errors:");

                foreach (var message in list)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), "  " + message);
                }

                return false;
            }
            else if (list.Count == 0) return true;
            else if (list[0].ToLower().Trim() == string.Empty) return true;

            return false;
        }
    }
}
