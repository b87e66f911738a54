using System;
using System.Globalization;
using Dalvato.Go.Common;

namespace Dalvato.Go.BusinessObjects.Settings
{
    /// <summary>
    /// The timing of a fieldbus: answer timeout and pause between frames in milliseconds, retries,
    /// and failed polls before a device counts as unlinked. Each fieldbus kind has its policy in a
    /// generic setting; the text form is "timeout|delay|retries|failures".
    /// </summary>
    [Serializable]
    public sealed class FieldbusPolicy : IEquatable<FieldbusPolicy>
    {
        public static readonly FieldbusPolicy None = new FieldbusPolicy(0, 0, 0, 0);

        public FieldbusPolicy(int timeout, int interFrameDelay, int retryCount, int failuresBeforeNoLink)
        {
            Timeout = timeout;
            InterFrameDelay = interFrameDelay;
            RetryCount = retryCount;
            FailuresBeforeNoLink = failuresBeforeNoLink;
        }

        public int Timeout { get; set; }

        public int InterFrameDelay { get; set; }

        public int RetryCount { get; set; }

        public int FailuresBeforeNoLink { get; set; }

        /// <summary>
        /// The current policy of a fieldbus kind; None for a kind that has no policy setting.
        /// </summary>
        public static FieldbusPolicy GetPolicyFor(FieldBusCommunicationSettings fieldbus)
        {
            switch (fieldbus)
            {
                case FieldBusCommunicationSettings.BusAdapter:
                    return GenericSettings.GenericSettings.BusAdapter.Value;
                case FieldBusCommunicationSettings.RadioAdapter:
                    return GenericSettings.GenericSettings.RadioAdapter.Value;
                case FieldBusCommunicationSettings.SmartAdapter:
                    return GenericSettings.GenericSettings.SmartAdapter.Value;
                case FieldBusCommunicationSettings.LanAdapter:
                    return GenericSettings.GenericSettings.LanAdapter.Value;
                case FieldBusCommunicationSettings.LanAdapterWiFi:
                    return GenericSettings.GenericSettings.LanAdapterWiFi.Value;
                case FieldBusCommunicationSettings.LanAdapterWithRadio:
                    return GenericSettings.GenericSettings.LanAdapterWithRadio.Value;
                case FieldBusCommunicationSettings.ModbusTcpAdapter:
                    return GenericSettings.GenericSettings.ModbusTcpAdapter.Value;
                case FieldBusCommunicationSettings.EthernetAdapter:
                    return GenericSettings.GenericSettings.EthernetAdapter.Value;
                default:
                    return None;
            }
        }

        public static string Serialize(FieldbusPolicy policy)
        {
            return string.Join("|", policy.Timeout.ToString(CultureInfo.InvariantCulture), policy.InterFrameDelay.ToString(CultureInfo.InvariantCulture), policy.RetryCount.ToString(CultureInfo.InvariantCulture), policy.FailuresBeforeNoLink.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Throws on text that is not four '|'-separated integers.
        /// </summary>
        public static FieldbusPolicy Deserialize(string text)
        {
            var parts = text.Split('|');
            if (parts.Length != 4) throw new FormatException($"'{text}' is not a fieldbus policy.");
            return new FieldbusPolicy(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture), int.Parse(parts[2], CultureInfo.InvariantCulture), int.Parse(parts[3], CultureInfo.InvariantCulture));
        }

        public static bool operator ==(FieldbusPolicy a, FieldbusPolicy b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(FieldbusPolicy a, FieldbusPolicy b)
        {
            return !(a == b);
        }

        public bool Equals(FieldbusPolicy other)
        {
            return !ReferenceEquals(other, null) && Timeout == other.Timeout && InterFrameDelay == other.InterFrameDelay && RetryCount == other.RetryCount && FailuresBeforeNoLink == other.FailuresBeforeNoLink;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FieldbusPolicy);
        }

        public override int GetHashCode()
        {
            return Timeout ^ (InterFrameDelay << 8) ^ (RetryCount << 16) ^ (FailuresBeforeNoLink << 24);
        }

        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
