/*
 * Builds predicates over LeanResourceDescriptor from query-string keywords. Flags joined by '+'
 * are combined with AND, and resource types joined by ',' are combined with OR. Both kinds are
 * looked up in one shared keyword table. Any unknown keyword makes the builder return null, so the
 * caller can tell a bad query apart from a filter. Device ids are split on commas the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Constants.Enums;
using ResourceType = Dalvato.Go.Constants.Enums.Legacy.ResourceType;

namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
    internal static class LeanPointQueryParamsHelper
    {
        /// <summary>
        /// Keys use the default case-sensitive comparer, so "Pin" is unknown. Because both builders
        /// share this table, flag words are also accepted as resource types, and the reverse.
        /// </summary>
        private static readonly Dictionary<string, Predicate<LeanResourceDescriptor>> Library = new Dictionary<string, Predicate<LeanResourceDescriptor>>
        {
            { "enabled", r => r.Online },
            { "pin", r => r.Pinned },
            { "star", r => r.Starred },

            { "analog", r => r.TheoreticalResourceType.IsAnalog() },
            { "digital", r => r.TheoreticalResourceType.IsDigital() },
            { "status", r => r.TheoreticalResourceType == ResourceType.Status },
            { "alarm", r => r.TheoreticalResourceType == ResourceType.Alarm },
        };

        /// <summary>
        /// A null or empty flags string gives no keywords, and the true seed then matches every
        /// descriptor. For example, "pin+star" matches only descriptors that are both Pinned and
        /// Starred.
        /// </summary>
        public static Predicate<LeanResourceDescriptor> ComputeFlags(string flags)
        {
            var keywords = GetAndWordList(flags);
            if (keywords.Any(word => !Library.ContainsKey(word)))
                return null;

            return r => keywords.Aggregate(true, (current, word) => current && Library[word](r));
        }

        public static Predicate<LeanResourceDescriptor> ComputeResourceType(string resourceTypes)
        {
            // A whitespace-only value such as " , " passes this check but yields no keywords, and
            // the false seed below then matches nothing.
            if (string.IsNullOrEmpty(resourceTypes))
                return descriptor => true;

            var keywords = GetOrWordList(resourceTypes);
            if (keywords.Any(word => !Library.ContainsKey(word)))
                return null;

            return r => keywords.Aggregate(false, (current, word) => current || Library[word](r));
        }

        public static IEnumerable<string> GetCoordinates(string deviceIds)
        {
            return GetOrWordList(deviceIds);
        }

        /// <summary>
        /// Pieces are trimmed and empty ones are dropped, so "pin++ star " becomes ["pin", "star"].
        /// </summary>
        private static List<string> GetAndWordList(string flags)
        {
            return (flags ?? "")
                .Split('+')
                .Select(part => new { word = part, trim = part.Trim() })
                .Where(a => !string.IsNullOrEmpty(a.trim))
                .Select(a => a.trim)
                .ToList();
        }

        private static List<string> GetOrWordList(string flags)
        {
            return (flags ?? "")
                .Split(',')
                .Select(part => new { word = part, trim = part.Trim() })
                .Where(a => !string.IsNullOrEmpty(a.trim))
                .Select(a => a.trim)
                .ToList();
        }
    }
}
