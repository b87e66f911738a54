namespace Dalvato.Go.Business.Actions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Alarms;
    using Filters.Adaptive;
    using Network;
    using Parameters.WriteReport;
    using ScheduledActions.Actions;
    using Common.Exceptions;
    using Common.Helpers;
    using Common.Interfaces;
    using Scheduler;
    using Trace;

    /// <summary>
    /// Writes parameters on every device a filter selects: the given label/value writes, in the
    /// filter's culture. A parameter map file (.dat, with its CRC) is a format no source here reads,
    /// so a writing that names a map is refused.
    /// </summary>
    public sealed partial class WriteParameterMapAction : BusinessAction<WriteParameterMapSettings, IGeneralHierarchy>
    {
        public WriteParameterMapAction(WriteParameterMapActionType type) : base(type) { }

        public static TaskResult WriteParameterMap(ParameterMapReference map, List<ParameterWrite> writes, IGeneralHierarchy hierarchy, AdaptiveFilter filter, IEnumerable<string> traceTags)
        {
            var tags = traceTags.ToList();
            if (map != null && !string.IsNullOrEmpty(map.FileName))
            {
                Tracer.Trace(TraceLevel.Warn.Scope(tags), $"\tParameter map '{map.FileName}' can't be read: retrying is useless.");
                return TaskResult.Invalid;
            }

            var devices = filter.EvaluateOn(hierarchy).Devices;
            if (devices.Count == 0 || writes.Count == 0)
            {
                Tracer.Trace(TraceLevel.Notice.Scope(tags), "\tNo parameter has been written: no device or no value after filter evaluation.");
                return TaskResult.Completed;
            }

            var values = writes.ToDictionary(w => w.Label, w => w.Value);
            var result = GeneralHierarchyHelper.WriteBatchParameters(devices, values, filter.CultureInfo);
            if (result.Overall == ParameterWriteResultOverall.AllOk)
            {
                Tracer.Trace(TraceLevel.Debug.Scope(tags), $"\t{values.Count} parameter(s) written on {devices.Count} device(s).");
                return TaskResult.Completed;
            }

            Tracer.Trace(TraceLevel.Notice.Scope(tags), "\tParameter writing failed on some device: retry suggested.");
            return TaskResult.Retry;
        }

        public override bool HasValidSettings()
        {
            return Settings != null && Settings.Filter != null && Settings.Parameters != null;
        }

        protected override IGeneralHierarchy PrepareData<E>(E eventData)
        {
            if (eventData is AlarmContext ac) return ac.Resource.Device.Network.Parent;
            if (eventData is IGeneralHierarchy hierarchy) return hierarchy;
            throw new BusinessLayerException("Wrong type when preparing data: it should be either an AlarmContext or a IGeneralHierarchy.");
        }

        protected override TaskResult Task(ScheduledTaskContext<ActionExecutionContext<IGeneralHierarchy>> context)
        {
            IGeneralHierarchy hierarchy = context.State.ExecutionData;
            if (hierarchy == null)
                return TaskResult.Invalid;
            return WriteParameterMap(Settings.Parameters.Map, Settings.Parameters.Write, hierarchy, Settings.Filter, TraceScopeTags);
        }
    }

    public class WriteParameterMapActionType : BusinessActionType<WriteParameterMapSettings, IGeneralHierarchy>
    {
        private static readonly Guid StaticId = new Guid("5B0E7C1A-3F0D-4C55-9A51-2B8E4E2F7D10");

        internal override WriteParameterMapSettings DeserializeSettings(string serializedSettings) => WriteParameterMapSettings.Deserialize(serializedSettings);
        internal override string SerializeSettings(WriteParameterMapSettings settings) => WriteParameterMapSettings.Serialize(settings);

        public override EnumeratedActionType ActionType => EnumeratedActionType.Undefined;
        public override Guid Id => StaticId;

        protected override BusinessAction<WriteParameterMapSettings, IGeneralHierarchy> Create()
        {
            return new WriteParameterMapAction(this);
        }
    }

    /// <summary>
    /// The parameters to write and the filter selecting the devices, stored as the scheduled
    /// parameter writing's XML.
    /// </summary>
    public sealed class WriteParameterMapSettings : INotifyPropertyChanged, IConcurring<WriteParameterMapSettings>
    {
        private ParameterCollectionDescription _parameters;
        private AdaptiveFilter _filter;

        internal static WriteParameterMapSettings Deserialize(string serializedSettings)
        {
            if (string.IsNullOrEmpty(serializedSettings))
                return null;
            var writing = GenericSerializerXml.Deserialize<ScheduledParameterWriting>(serializedSettings, null);
            return writing == null ? null : new WriteParameterMapSettings { Parameters = writing.Parameters, Filter = writing.Filter };
        }

        internal static string Serialize(WriteParameterMapSettings settings)
        {
            if (settings == null)
                return "";
            return GenericSerializerXml.Serialize(new ScheduledParameterWriting { Parameters = settings.Parameters, Filter = settings.Filter }, null, false);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ConcordsWith(WriteParameterMapSettings other)
        {
            return other != null && Serialize(this) == Serialize(other);
        }

        public ParameterCollectionDescription Parameters
        {
            get => _parameters;
            set { _parameters = value; OnChanged("Parameters"); }
        }

        public AdaptiveFilter Filter
        {
            get => _filter;
            set { _filter = value; OnChanged("Filter"); }
        }

        private void OnChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
