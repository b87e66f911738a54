using System;
using System.Globalization;

namespace Dalvato.Go.BusinessObjects.Settings.ArchiveSettings
{
    /// <summary>
    ///     How the archive records: the synchronous registration interval, and the oldest datum the
    ///     persistence has found. An interval outside MinimumSynchronousRegistrationPeriod ..
    ///     MaximumSynchronousRegistrationPeriod is not taken; the previous value stays, as the archive
    ///     control page expects.
    /// </summary>
    public sealed class ArchiveControl
    {
        private TimeSpan _registrationInterval = TimeSpan.FromMinutes(15);

        public static ArchiveControl Default
        {
            get { return new ArchiveControl(); }
        }

        public TimeSpan RegistrationInterval
        {
            get { return _registrationInterval; }
            set
            {
                if (value >= GenericSettings.GenericSettings.MinimumSynchronousRegistrationPeriod.Value
                    && value <= GenericSettings.GenericSettings.MaximumSynchronousRegistrationPeriod.Value)
                {
                    _registrationInterval = value;
                }
            }
        }

        public DateTime OldestData { get; private set; }

        public void SetOldestData(DateTime oldestData)
        {
            OldestData = oldestData;
        }

        /// <summary>
        ///     "interval|oldest data", invariant.
        /// </summary>
        public static string Serialize(ArchiveControl control)
        {
            return control.RegistrationInterval.ToString("c", CultureInfo.InvariantCulture) + "|" + control.OldestData.ToString("o", CultureInfo.InvariantCulture);
        }

        public static ArchiveControl Deserialize(string text)
        {
            var parts = text.Split('|');
            var control = new ArchiveControl();
            var interval = TimeSpan.Parse(parts[0], CultureInfo.InvariantCulture);
            control.RegistrationInterval = interval;
            if (control.RegistrationInterval != interval)
            {
                throw new ArgumentOutOfRangeException(nameof(text), text, "The registration interval lies outside the allowed periods.");
            }
            if (parts.Length > 1)
            {
                control.OldestData = DateTime.Parse(parts[1], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            return control;
        }
    }
}
