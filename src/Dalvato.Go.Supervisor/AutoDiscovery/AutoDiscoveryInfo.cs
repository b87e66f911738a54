/*
 * Holds the state of an auto-discovery attempt (expiry, retries left, last identified mask and
 * poly, next communication to try) and formats it as a one-line status.
 */
using Dalvato.Go.Business.Lean;
using System;

namespace Dalvato.Go.Supervisor.AutoDiscovery
{
    public record struct AutoDiscoveryInfo : IEquatable<AutoDiscoveryInfo>
    {
        public override string ToString()
        {
            // A missing mask or poly prints as "--".
            var identifiedMask = LastIdentifiedMask.HasValue ? LastIdentifiedMask.Value.ToString() : "--";
            var identifiedPoly = LastIdentifiedPoly.HasValue ? LastIdentifiedPoly.Value.ToString() : "--";
            var expirationRemaining = Expiration - DateTime.Now;
            // Because hh shows only the hours part, 1 day 2 hours remaining prints 02:00:00.
            var expirationRemainingString = expirationRemaining > TimeSpan.Zero ? string.Format(@"{0:hh\:mm\:ss}", expirationRemaining) : "expired";
            // A zero or negative count omits the next communication.
            if (RemainingTentatives <= 0)
                return $"No retries left - ({identifiedMask}/{identifiedPoly}) - {expirationRemainingString}";
            return $"{RemainingTentatives} retries left; next try with {NextCommunicationToTry} - ({identifiedMask}/{identifiedPoly}) - {expirationRemainingString}";
        }

        /// <summary>
        /// Compared against local DateTime.Now.
        /// </summary>
        public DateTime Expiration;
        public int RemainingTentatives;
        public int? LastIdentifiedMask;
        public int? LastIdentifiedPoly;
        public CommunicationInformation NextCommunicationToTry;
    }
}
