/*
 * Pairs an alarm instance with its resolved resource and device, and orders instances by creation
 * time.
 */
using Dalvato.Go.Alarms;
using System;

namespace Dalvato.Go.Business.Alarms
{
    public sealed class HistoricalAlarmInstance : IComparable<HistoricalAlarmInstance>
    {
        readonly Business.Network.IGeneralDevice _device;
        /// <summary>
        /// An explicitly supplied device wins. Otherwise the resource's device is used, and the
        /// result is null when both are missing.
        /// </summary>
        public Business.Network.IGeneralDevice Device => _device ?? Resource?.Device;
        public TimeSpan Duration => Instance?.Duration ?? TimeSpan.Zero;
        public AlarmInstance Instance { get; }
        public Business.Network.IGeneralResource Resource { get; }
        public TimeSpan Suppressed => Instance?.SuppressionTime ?? TimeSpan.Zero;

        public int CompareTo(HistoricalAlarmInstance other)
        {
            // Dereferences Instance on both sides without checks, so neither may be null when
            // sorting.
            return Instance.Created.CompareTo(other.Instance.Created);
        }

        public HistoricalAlarmInstance(AlarmInstance instance, Business.Network.IGeneralResource resource, Business.Network.IGeneralDevice device)
        {
            Instance = instance;
            Resource = resource;
            _device = device;
        }
    }
}
