/*
 * Base for deferred commands that act on alarms chosen by a coordinate string and a scope. A
 * subclass supplies Action and may override Scope. Execute resolves the matching alarms from
 * Parent.AlarmDictionary once, skips any no longer in the dictionary, and runs Action on each of
 * the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Alarms.AlarmActionItems
{
    public abstract class AlarmActionItem
    {
        protected AlarmActionItem(IAlarmComputer parent, string idOrCoordinates, DateTime timestamp)
        {
            Parent = parent;
            Coordinates = idOrCoordinates;
            Timestamp = timestamp;
        }

        protected IAlarmComputer Parent { get; }

        protected virtual AlarmScope Scope => AlarmScope.Alarm;

        protected abstract void Action(Alarm alarm);

        protected DateTime Timestamp { get; }

        private Dictionary<string, Alarm> Dictionary => Parent.AlarmDictionary;

        private List<Alarm> _arguments;

        private IEnumerable<Alarm> Arguments
        {
            get
            {
                // The result is resolved once and cached, so later additions to the dictionary are
                // not seen; Execute's filter handles removals.
                if (_arguments != null || Coordinates == null)
                {
                    return _arguments;
                }

                _arguments = new List<Alarm>();
                switch (Scope)
                {
                    case AlarmScope.Alarm:
                    {
                        // Alarm scope matches the dictionary key exactly, yielding zero or one
                        // alarm. Device scope compares DeviceCoordinates, Interface scope compares
                        // InterfaceKey, and Plant scope takes every alarm.
                        if (Dictionary.ContainsKey(Coordinates)) _arguments.Add(Dictionary[Coordinates]);
                        break;
                    }

                    case AlarmScope.Device:
                    {
                        var pairs = Dictionary.Where(pair => pair.Value.DeviceCoordinates == Coordinates);
                        foreach (var keyValuePair in pairs) _arguments.Add(keyValuePair.Value);
                        break;
                    }

                    case AlarmScope.Interface:
                    {
                        foreach (var pair in Dictionary.Where(pair => pair.Value.InterfaceKey == Coordinates))
                            _arguments.Add(pair.Value);
                        break;
                    }

                    case AlarmScope.Plant:
                    {
                        _arguments.AddRange(Dictionary.Values);
                        break;
                    }

                    default:
                    {
                        throw new ArgumentOutOfRangeException("Scope");
                    }
                }

                return _arguments;
            }
        }

        private string Coordinates
        {
            get { return _coordinates; }
            set
            {
                // Null coordinates are stored as an empty string.
                if (value == null) value = string.Empty;
                _coordinates = value;
            }
        }

        private string _coordinates;

        public void Execute()
        {
            // Skips alarms removed from the dictionary since the cached resolution; ContainsValue
            // scans every value for each alarm.
            var filteredArguments = Arguments.Where(alarm => Parent.AlarmDictionary.ContainsValue(alarm));
            foreach (var argument in filteredArguments)
            {
                Action(argument);
            }
        }

        protected static void HandleInconsistency(Alarm alarm)
        {
            // Returns early only when the debug setting is false; otherwise the alarm is traced as
            // a warning.
            if (GenericSettings.UseDebugToolsAndSettings == false)
            {
                return;
            }

            Tracer.Trace(TraceLevel.Warning, typeof(AlarmActionItem), $"{nameof(HandleInconsistency)}(Alarm)", new object[] { alarm },
                $"Alarm {alarm.AlarmCoordinates} is in an inconsistent state.");
        }
    }
}
