/*
 * Takes a one-time snapshot of a data-acquisition interface's millisecond timing counters as
 * TimeSpans. From that snapshot it derives an estimated loop time, an overload flag and a
 * three-level quality grade. A null interface leaves every value at its default, which is
 * TimeSpan.Zero or 0.
 */
using System;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Network.Physical
{
    public class PhysicalInterfaceInfo
    {
        public PhysicalInterfaceInfo(IDaNetworkInterface dataAcquisitionInterface)
        {
            // With no interface, every TimeSpan stays zero. Quality then reports Good and
            // EstimatedLoopTime is zero.
            if (dataAcquisitionInterface == null)
            {
                return;
            }

            BestCaseAutoAcquisitionLoopTime =
                TimeSpan.FromMilliseconds(dataAcquisitionInterface.BestCaseAutoAcquisitionLoopTime);
            WorstCaseAutoAcquisitionLoopTime =
                TimeSpan.FromMilliseconds(dataAcquisitionInterface.WorstCaseAutoAcquisitionLoopTime);
            // A reading above seven days (604,800,000 ms) is treated as no measurement and becomes
            // zero.
            MeasuredAutoAcquisitionTime =
                dataAcquisitionInterface.MeasuredAutoAcquisitionTime <= TimeSpan.FromDays(7).TotalMilliseconds
                    ? TimeSpan.FromMilliseconds(dataAcquisitionInterface.MeasuredAutoAcquisitionTime)
                    : TimeSpan.Zero;
            InterfaceKeyWorstDetectionTime =
                TimeSpan.FromMilliseconds(dataAcquisitionInterface.InterfaceKeyWorstDetectionTime);
            // When the interface is acquiring and has a positive measurement, that measurement is
            // used. In every other case, including acquiring with a zero measurement, the
            // best-case loop time is used.
            EstimatedLoopTime = dataAcquisitionInterface.IsAcquiring
                ? (MeasuredAutoAcquisitionTime > TimeSpan.Zero
                    ? MeasuredAutoAcquisitionTime
                    : BestCaseAutoAcquisitionLoopTime)
                : BestCaseAutoAcquisitionLoopTime;
            LoopCount = dataAcquisitionInterface.LoopCounter;
        }

        public TimeSpan BestCaseAutoAcquisitionLoopTime { get; }
        public TimeSpan EstimatedLoopTime { get; }
        public TimeSpan InterfaceKeyWorstDetectionTime { get; }
        /// <summary>
        /// A zeroed or missing measurement counts as overloaded only if the configured threshold is
        /// zero or less.
        /// </summary>
        public bool IsOverloaded => MeasuredAutoAcquisitionTime >= (TimeSpan)GenericSettings.AutoAcquisitionTimeoutThreshold;
        public int LoopCount { get; }
        public TimeSpan MeasuredAutoAcquisitionTime { get; }

        public AutoAcquisitionQuality Quality
        {
            get
            {
                // Example with best 50 ms and worst 120 ms: 40 ms gives Good, 80 ms gives
                // SomeRetries, and 120 ms or more gives Critical.
                if (MeasuredAutoAcquisitionTime <= BestCaseAutoAcquisitionLoopTime)
                {
                    return AutoAcquisitionQuality.Good;
                }

                if (MeasuredAutoAcquisitionTime < WorstCaseAutoAcquisitionLoopTime)
                {
                    return AutoAcquisitionQuality.SomeRetries;
                }

                return AutoAcquisitionQuality.Critical;
            }
        }

        public TimeSpan WorstCaseAutoAcquisitionLoopTime { get; }

        public enum AutoAcquisitionQuality
        {
            Good,
            SomeRetries,
            Critical
        }
    }
}
