using System.Collections;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Api.Controllers
{
    /// <summary>
    /// The details of a user activity that the controllers log with UserAction.Trace: its label and
    /// value pairs, in order, each label followed by its value (the trace formats put the labels in
    /// braces: "{{{0}}} {1} {{{2}}} {3} ...").
    /// </summary>
    public abstract class UserActivityInfo : IEnumerable<object>
    {
        private readonly List<object> _items = new List<object>();

        protected UserActivityInfo(params (string Label, string Value)[] pairs)
        {
            foreach (var pair in pairs)
            {
                _items.Add(pair.Label);
                _items.Add(pair.Value);
            }
        }

        public IEnumerator<object> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A sign-in or sign-out: the caller's culture.</summary>
    public sealed class LoginInfo : UserActivityInfo
    {
        public LoginInfo(string cultureCode) : base(("Culture", cultureCode))
        {
        }
    }

    /// <summary>The archive's buffer settings as saved: capacity, circularity now and after the reboot, latest renewal.</summary>
    public sealed class ArchiveManageInfo : UserActivityInfo
    {
        public ArchiveManageInfo(string maximumCapacity, string circularity, string circularityNextReboot, string latestRenewal)
            : base(("MaximumCapacity", maximumCapacity), ("Circularity", circularity), ("CircularityNextReboot", circularityNextReboot), ("LatestRenewal", latestRenewal))
        {
        }
    }

    /// <summary>The historical values' settings as saved: registration interval, filling, time left, oldest data.</summary>
    public sealed class ArchiveControlInfo : UserActivityInfo
    {
        public ArchiveControlInfo(string registrationInterval, string filledPercentage, string durationLeft, string oldestData)
            : base(("RegistrationInterval", registrationInterval), ("FilledPercentage", filledPercentage), ("DurationLeft", durationLeft), ("OldestData", oldestData))
        {
        }
    }
}
