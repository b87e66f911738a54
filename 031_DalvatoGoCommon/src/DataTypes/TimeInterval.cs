using System;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A closed interval of time, from <see cref="Since"/> to <see cref="Until"/>.
    /// </summary>
    [Serializable]
    public struct TimeInterval
    {
        public TimeInterval(DateTime since, DateTime until)
        {
            Since = since;
            Until = until;
        }

        public DateTime Since { get; set; }

        public DateTime Until { get; set; }
    }
}
