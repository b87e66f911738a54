/*
 * Holds the command id, arguments and adaptive filter that an execute-command action uses, and
 * raises PropertyChanged from each setter. It converts to and from a single text of the form
 * commandId|filter, and Serialize and Deserialize map null settings and empty text onto each
 * other.
 */
namespace Dalvato.Go.Business.Actions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using Common.Interfaces;
    using Common.Helpers;
    using BusinessObjects.Ids;
    using Filters.Adaptive;

    public sealed class ExecuteCommandSettings : INotifyPropertyChanged, IConcurring<ExecuteCommandSettings>
    {
        private const char Pipe = '|';

        private List<string> _arguments;
        private ResourceId _commandId;
        private AdaptiveFilter _filter;

        internal static ExecuteCommandSettings Deserialize(string serializedSettings)
        {
            if (string.IsNullOrEmpty(serializedSettings))
                return null;

            ExecuteCommandSettings es = new ExecuteCommandSettings();
            // Only the first pipe is searched for; the text before it is parsed as the command id,
            // and the text after it is handed to AdaptiveFilter.Create.
            int index = serializedSettings.IndexOf(Pipe);
            string rawCommandId = StringHelper.Left(serializedSettings, index);
            string rawAdaptiveFilter = StringHelper.ChopLeft(serializedSettings, index + 1);
            es.CommandId = ResourceId.Parse(rawCommandId);
            es.Filter = AdaptiveFilter.Create(rawAdaptiveFilter);
            return es;
        }

        internal static string Serialize(ExecuteCommandSettings settings)
        {
            if (settings == null)
                return "";

            // Arguments are not written, so settings read back through Deserialize start with an
            // empty argument list.
            return $"{settings.CommandId}{Pipe}{settings.Filter}";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ConcordsWith(ExecuteCommandSettings other)
        {
            // Arguments are left out of the comparison, so two settings with the same command and
            // an equal filter concord even when their arguments differ.
            return CommandId == other.CommandId && Filter.Equals(other.Filter);
        }

        public List<string> Arguments
        {
            // The list is created on first read, so readers never get null, even after null was
            // assigned; creating it raises no PropertyChanged.
            get => _arguments ?? (_arguments = new List<string>());
            set { _arguments = value; OnChanged("Arguments"); }
        }

        public ResourceId CommandId
        {
            get => _commandId;
            set { _commandId = value; OnChanged("CommandId"); }
        }
        public AdaptiveFilter Filter
        {
            get => _filter;
            set { _filter = value; OnChanged("Filter"); }
        }

        private void OnChanged(string propertyName)
        {
            // Setters call this without comparing old and new values, so assigning the same value
            // still notifies.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
