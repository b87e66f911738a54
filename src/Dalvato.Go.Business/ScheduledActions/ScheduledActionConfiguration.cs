/*
 * Holds the persisted scheduled actions as three typed lists (commands, data exports, parameter
 * writings) mapped to an XML document rooted at "configuration". Create first validates the text
 * against a schema, then deserializes it with a shared XmlSerializer, converts legacy periodic
 * data export schedules, and finally names any unnamed actions; any exception along the way yields
 * null plus a trace entry. Load reads a file and hands its text to Create, and ValidateFile only
 * checks that Load returned non-null. The schema, serializer and reader settings are static, built
 * on first use and reused by every later call.
 */
namespace Dalvato.Go.Business.ScheduledActions
{
    using Actions;
    using Common;
    using Common.Helpers;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Constants.Enums;
    using Schedules;
    using Scheduler.Schedules;

    /// <summary>
    /// Container that stores persistent scheduled actions configuration data.
    /// </summary>
    [XmlType(AnonymousType = true), XmlRoot("configuration", Namespace = "", IsNullable = false)]
    public sealed class ScheduledActionConfiguration
    {
        #region Fixed strings

        /// <summary>
        /// Prefixes for actions without a name; AssignDefaultNames appends a counter per list,
        /// giving "Command 1", "Command 2" and so on.
        /// </summary>
        private const string DefaultCommandName = "Command";
        private const string DefaultDataExportName = "Data Export";
        private const string DefaultParameterWritingName = "Parameter Writing";

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ScheduledActionConfiguration()
        {
            // Lists start empty so that AddAction, RemoveAction, Actions and ToString work on a
            // configuration built in code rather than deserialized.
            Commands = new System.Collections.Generic.List<ScheduledCommand>();
            DataExports = new System.Collections.Generic.List<ScheduledDataExport>();
            ParameterWritings = new System.Collections.Generic.List<ScheduledParameterWriting>();
        }

        #endregion

        #region Convenience grouping of all actions

        /// <summary>
        /// Gets a list of all actions.
        /// </summary>
        [XmlIgnore]
        public System.Collections.Generic.List<ScheduledAction> Actions =>
            Commands.Union(DataExports.Cast<ScheduledAction>()).Union(ParameterWritings)
                .OrderBy(x => x.ActionName).ToList();

        #endregion

        #region Scheduled commands

        /// <summary>
        /// Gets or sets the list of scheduled commands.
        /// </summary>
        [XmlElement("command")]
        public System.Collections.Generic.List<ScheduledCommand> Commands { get; set; }

        #endregion

        #region Scheduled data exports

        /// <summary>
        /// Gets or sets the list of scheduled data exports.
        /// </summary>
        [XmlElement("dataExport")]
        public System.Collections.Generic.List<ScheduledDataExport> DataExports { get; set; }

        #endregion

        #region Scheduled parameter writings

        /// <summary>
        /// Gets or sets the list of scheduled parameter writings.
        /// </summary>
        [XmlElement("parameterWriting")]
        public System.Collections.Generic.List<ScheduledParameterWriting> ParameterWritings { get; set; }

        #endregion

        #region Factory methods for this type

        /// <summary>
        /// Deserializes an XML text to an instance of this type.
        /// </summary>
        public static ScheduledActionConfiguration Create(string xml)
        {
            ScheduledActionConfiguration result = null;

            try
            {
                // Reads the whole text through a schema-validating reader, so schema or syntax
                // errors throw here and skip deserialization entirely.
                SyntaxValidation(xml);

                var serializer = Serializer;
                result = (ScheduledActionConfiguration)serializer.Deserialize(new StringReader(xml));
                // Runs before default names are assigned; an exception here also discards the
                // whole result.
                LegacyConversion(result);
            }
            catch (Exception ex)
            {
                // Every failure, whether syntax, schema, deserialization or legacy conversion,
                // ends as null rather than a partially built configuration.
                result = null;
                Go.Trace.Tracer.Trace(Go.Trace.TraceLevel.Important, typeof(ScheduledActionConfiguration), "Create(String xml)", new object[] { xml }, "Error while deserializing the specified XML", ex);
            }

            if (result != null)
            {
                // Only a successful result gets default names, so the null path needs no further
                // checks.
                result.AssignDefaultNames();
            }

            return result;
        }

        /// <summary>
        /// Loads a text file and deserializes it to an instance of this type.
        /// </summary>
        public static ScheduledActionConfiguration Load(string filePath)
        {
            string xml;
            using (var reader = new StreamReader(filePath))
            {
                xml = reader.ReadToEnd();
            }

            // Create swallows its own errors, so null is the only failure signal; exceptions from
            // opening or reading the file are not caught and reach the caller.
            var result = Create(xml);

            if (result == null)
            {
                Go.Trace.Tracer.Trace(Go.Trace.TraceLevel.Error, "ScheduledActionConfiguration is null.");
            }
            return result;
        }

        /// <summary>
        /// Loads a text file and validates its internal content.
        /// </summary>
        public static bool ValidateFile(string filePath)
        {
            // A file counts as valid only if the full Create pipeline, legacy conversion included,
            // succeeds; file access errors still propagate.
            return Load(filePath) != null;
        }
        #endregion

        #region Utility

        /// <summary>
        /// Adds a <see cref="ScheduledAction"/> to the configuration.
        /// </summary>
        public void AddAction(ScheduledAction action)
        {
            // An action matching none of the three types is dropped silently, without an error.
            switch (action)
            {
                case ScheduledCommand c: Commands.Add(c); break;
                case ScheduledParameterWriting pw: ParameterWritings.Add(pw); break;
                case ScheduledDataExport pw: DataExports.Add(pw); break;
            }
        }

        /// <summary>
        /// Removes the specified <see cref="ScheduledAction"/> from the configuration.
        /// </summary>
        public void RemoveAction(int id)
        {
            // Id is runtime-only and never persisted, so removal by Id only makes sense for
            // actions loaded in this process; matching entries are removed from every list.
            Commands.RemoveAll(c => c.Id == id);
            DataExports.RemoveAll(c => c.Id == id);
            ParameterWritings.RemoveAll(p => p.Id == id);
        }

        /// <summary>
        /// Returns a friendly textual representation of the current instance.
        /// </summary>
        public override string ToString()
        {
            return $"Cm:{Commands.Count} PW:{ParameterWritings.Count} DE:{DataExports.Count}";
        }

        /// <summary>
        /// Gets a scheduled action.
        /// </summary>
        [XmlIgnore]
        public Actions.ScheduledAction this[int id] => Actions.FirstOrDefault(a => a.Id == id);

        #endregion

        #region Friendly private access to some resources

        private static XmlSchema Schema
        {
            get
            {
                // The schema file is read from the validation folder on first access and cached; a
                // missing file throws on that first access.
                return _schema ?? (_schema = XmlSchema.Read(
                    new StreamReader(Path.Combine(Paths.ValidationFolder, "ScheduledActionsConfiguration.xsd")), null));
            }
        }

        /// <summary>
        /// Assigned with <see cref="Schema"/>. Do not set directly.
        /// </summary>
        private static XmlSchema _schema;

        private static XmlSerializer Serializer
        {
            get
            {
                // Building an XmlSerializer for a type is expensive, so one instance is created
                // and reused.
                return _serializer ?? (_serializer = new XmlSerializer(typeof(ScheduledActionConfiguration)));
            }
        }

        /// <summary>
        /// Assigned with <see cref="Serializer"/>. Do not set directly.
        /// </summary>
        private static XmlSerializer _serializer;

        private static XmlReaderSettings Settings
        {
            get
            {
                // After the first call the cached settings return here, so the code below runs
                // only once while _settings stays set.
                if (_settings != null)
                    return _settings;

                if (_settings == null)
                {
                    _settings = new XmlReaderSettings
                    {
                        ValidationType = ValidationType.Schema,
                        IgnoreComments = true,
                        IgnoreProcessingInstructions = true,
                        IgnoreWhitespace = true
                    };
                }

                // Reached only on the call that creates the settings, so the schema is added to
                // the set once.
                _settings.Schemas.Add(Schema);

                return _settings;
            }
        }

        /// <summary>
        /// In DEBUG builds, clearing _schema makes the next Schema access read the file again;
        /// calls to this method are omitted from non-DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        private static void InvalidateSchemaInDebug()
        {
            _schema = null;
        }

        /// <summary>
        /// Clearing _settings makes the next Settings access rebuild the settings and add the
        /// schema again.
        /// </summary>
        [Conditional("DEBUG")]
        private static void InvalidateSettingsInDebug()
        {
            _settings = null;
        }

        /// <summary>
        /// Assigned with <see cref="Settings"/>. Do not set directly.
        /// </summary>
        private static XmlReaderSettings _settings;

        #endregion

        #region Friendly private methods

        /// <summary>
        /// Rewrites every data export whose built schedule is periodic. A period up to and
        /// including one day becomes a daily schedule; a longer one becomes a weekly schedule on
        /// Monday. Either way the single time of day is the periodic start time, and the export
        /// switches to CSV with a matching export period. For example, a 6-hour period becomes one
        /// daily run, while a 2-day period becomes one Monday run.
        /// </summary>
        private static ScheduledActionConfiguration LegacyConversion(ScheduledActionConfiguration configuration)
        {
            if (configuration == null)
                return null;

            foreach (var dataExport in configuration.DataExports)
            {
                // Reads the Scheduler schedule that ConfigurationSchedule rebuilt when
                // ScheduleAsObject was set during deserialization, not the persisted object
                // itself.
                var schedule = dataExport.Schedule.Schedule;
                if (schedule is PeriodicSchedule ps)
                {
                    if (ps.Period <= TimeSpan.FromDays(1))
                    {
                        var daily = new ScheduleDaily
                        {
                            Period = 1,
                            TimesOfDay = Utilities.Singleton(ps.StartTime)
                        };
                        // Setting ScheduleAsObject triggers ConfigurationSchedule.Update, which
                        // replaces the built schedule with a DailySchedule, so this export no
                        // longer matches as periodic afterwards.
                        dataExport.Schedule.ScheduleAsObject = daily;

                        dataExport.ExportCsv = true;
                        dataExport.ExportPeriod = ExportPeriodType.Daily;
                    }
                    else
                    {
                        var weekly = new ScheduleWeekly
                        {
                            Period = 1,
                            Days = DaysOfWeek.Monday,
                            TimesOfDay = Utilities.Singleton(ps.StartTime)
                        };
                        // Assigning the object rebuilds the internal schedule as a WeeklySchedule
                        // through Update.
                        dataExport.Schedule.ScheduleAsObject = weekly;

                        dataExport.ExportCsv = true;
                        dataExport.ExportPeriod = ExportPeriodType.Weekly;
                    }
                }
            }

            return configuration;
        }

        private static void SyntaxValidation(string text)
        {
            // Reading to the end is what drives validation; nodes are consumed only so that errors
            // surface, and nothing is kept.
            var reader = XmlReader.Create(new StringReader(text), Settings);

            while (reader.Read()) ;
        }

        /// <summary>
        /// Numbering counts only unnamed actions and restarts for each list. For example, commands
        /// named "", "A" and "" become "Command 1", "A" and "Command 2".
        /// </summary>
        private void AssignDefaultNames()
        {
            int n = 1;
            foreach (var action in Commands)
            {
                if (string.IsNullOrEmpty(action.ActionName)) action.ActionName = $"{DefaultCommandName} {n++}";
            }

            n = 1;
            foreach (var action in ParameterWritings)
            {
                if (string.IsNullOrEmpty(action.ActionName)) action.ActionName = $"{DefaultParameterWritingName} {n++}";
            }

            n = 1;
            foreach (var action in DataExports)
            {
                if (string.IsNullOrEmpty(action.ActionName)) action.ActionName = $"{DefaultDataExportName} {n++}";
            }
        }
        #endregion
    }
}
