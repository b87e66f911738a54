/*
 * Tracks auto-discovery progress per device in a concurrent dictionary keyed by coordinates.
 * StartObserving seeds each entry with an attempt budget and a deadline, and MarkMiss rotates to
 * the next allowed communication and spends one attempt. MarkDiscovery records the identified mask
 * and poly. CheckAtInterfaceLoopEnd sorts one interface's entries into identified, to-remove and
 * to-retry lists, while entries leave the dictionary only through StopObserving.
 */
using Dalvato.Go.BusinessObjects.Ids;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Dalvato.Go.Supervisor.AutoDiscovery
{
    public sealed class AutoDiscoveryObserver
    {
        /// <summary>
        /// An identification takes precedence over expiry or an exhausted budget. Nothing is
        /// removed here, so entries in Remove keep being reported until passed to StopObserving.
        /// </summary>
        public AutoDiscoveryBatchResult CheckAtInterfaceLoopEnd(InterfaceCoordinates coordinates) 
        {
            var result = new AutoDiscoveryBatchResult();

            foreach (var pair in _info)
            {
                var ID = pair.Key;

                if (ID.InterfaceCoordinates == coordinates)
                {
                    var info = pair.Value;

                    if (info.LastIdentifiedMask != null && info.LastIdentifiedPoly != null)
                        result.Identified.Add((ID, info.LastIdentifiedMask.Value, info.LastIdentifiedPoly.Value));
                    else if (info.Expiration < DateTime.Now || info.RemainingTentatives <= 0)
                    {
                        result.Remove.Add(ID);
                    }
                    else result.ToRetry.Add((ID, info.NextCommunicationToTry));
                }
            }

            return result;
        }

        public void MarkDiscovery(DeviceCoordinates coordinates, int mask, int poly)
        {
            // Only coordinates already being observed are affected.
            if (!_info.TryGetValue(coordinates, out var current))
                return;

            var newInfo = current with { LastIdentifiedMask = mask, LastIdentifiedPoly = poly };

            Update(coordinates, newInfo);
        }

        public void MarkMiss(DeviceCoordinates coordinates)
        {
            if (!_info.TryGetValue(coordinates, out var current))
                return;

            // The rotation uses the protocols the interface supports, which default to both;
            // NextAllowedCommunication returns null for None or Tcp.
            var protocol = SupportedProtocolsGetter.Invoke(coordinates.InterfaceCoordinates);
            var communication = current.NextCommunicationToTry;
            var allowedCommunication = AutoDiscoverySwitcher.NextAllowedCommunication(coordinates, communication, protocol);

            // Clearing mask and poly means a miss arriving after a discovery cancels that
            // discovery.
            var newInfo = current with 
            { 
                NextCommunicationToTry = allowedCommunication,
                RemainingTentatives = current.RemainingTentatives - 1, 
                LastIdentifiedMask = default,
                LastIdentifiedPoly = default
            };

            Update(coordinates, newInfo);
        }

        public void StartObserving(IEnumerable<Business.Lean.LeanDevice> devices, int attemptsPerCombination, TimeSpan maximumTimeout)
        {
            // A zero or negative timeout means no deadline.
            var timeout = maximumTimeout > TimeSpan.Zero ? DateTime.Now + maximumTimeout : DateTime.MaxValue;

            foreach (var device in devices)
                if (device.IsAutoDiscovery)
                {
                    var i = AutoDiscoverySwitcher.AllowedCommunications(device.Coordinates, Constants.Enums.NetworkProtocol.Both).Count;

                    // The budget is attempts times combinations, so three combinations with 2
                    // attempts give 6 tries. A value of 0 gives one try per combination, and a
                    // negative value gives an effectively unlimited budget.
                    var remaining = attemptsPerCombination switch
                    {
                        < 0 => int.MaxValue,
                        0 => i,
                        _ => attemptsPerCombination * i
                    };

                    var info = new AutoDiscoveryInfo
                    {
                        Expiration = timeout,
                        RemainingTentatives = remaining,
                        NextCommunicationToTry = device.Template.Communication
                    };

                    // An existing entry is kept, so calling this again never resets its budget,
                    // deadline or progress.
                    _info.AddOrUpdate(device.Coordinates, info, (_, previous) => previous);
                }
        }

        public void StopObserving(IEnumerable<DeviceCoordinates> coordinates)
        {
            foreach (var id in coordinates)
                _info.TryRemove(id, out var _);
        }

        private void Update(DeviceCoordinates id, AutoDiscoveryInfo newInfo)
        {
            _info.AddOrUpdate(id, newInfo, (_, _) => newInfo);
        }

        public Func<InterfaceCoordinates, Constants.Enums.NetworkProtocol> SupportedProtocolsGetter { get; set; } = _ => Constants.Enums.NetworkProtocol.Both;
        private readonly ConcurrentDictionary<DeviceCoordinates, AutoDiscoveryInfo> _info = new();
    }
}
