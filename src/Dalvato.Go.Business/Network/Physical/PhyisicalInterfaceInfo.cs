/*
 * Turns the timing figures an acquisition interface reports in milliseconds into TimeSpans, then
 * grades the measured auto-acquisition loop time against the interface's best and worst cases. The
 * constructor reads the interface once, and every stored value is fixed after that. Quality and
 * IsOverloaded are computed again on each read from those stored values.
 */
using System;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

namespace Dalvato.Go.Business.Network.Physical
{
    public class PhyisicalInterfaceInfo
    {
        public enum AutoAcquisitionQuality
        {
            Good,           // measured-time < best-time
            SomeRetries,    // best-time < measured-time < worst-time
            Critical        // worst-time < measured-time
        }

        public PhyisicalInterfaceInfo(IDaNetworkInterface dataAcquisitionInterface)
        {
            // With a null interface every TimeSpan keeps its default of zero, so Quality reads
            // Good and EstimatedLoopTime is zero.
            if (dataAcquisitionInterface != null)
            {
                // Measured times above seven days are stored as zero. EstimatedLoopTime below
                // treats that zero as no measurement and falls back to the best case.
                BestCaseAutoAcquisitionLoopTime = TimeSpan.FromMilliseconds(dataAcquisitionInterface.BestCaseAutoAcquisitionLoopTime);
                WorstCaseAutoAcquisitionLoopTime = TimeSpan.FromMilliseconds(dataAcquisitionInterface.WorstCaseAutoAcquisitionLoopTime);

                // If there is not a measurement, the value of MeasuredAutoAcquisitionTime is of 7 days.
                MeasuredAutoAcquisitionTime =
                    dataAcquisitionInterface.MeasuredAutoAcquisitionTime <= TimeSpan.FromDays(7).TotalMilliseconds
                        ? TimeSpan.FromMilliseconds(dataAcquisitionInterface.MeasuredAutoAcquisitionTime)
                        : TimeSpan.Zero;

                InterfaceKeyWorstDetectionTime = TimeSpan.FromMilliseconds(dataAcquisitionInterface.InterfaceKeyWorstDetectionTime);

                // Use auto acquisition loop as the minimum timeout to detect that an interface goes off line
                EstimatedLoopTime = dataAcquisitionInterface.IsAcquiring ? (MeasuredAutoAcquisitionTime > TimeSpan.Zero ? MeasuredAutoAcquisitionTime : BestCaseAutoAcquisitionLoopTime ) : BestCaseAutoAcquisitionLoopTime;
            }
        }

        public TimeSpan BestCaseAutoAcquisitionLoopTime { get; private set; }
        public TimeSpan EstimatedLoopTime { get; private set; }
        public TimeSpan InterfaceKeyWorstDetectionTime { get; private set; }
        public bool IsOverloaded { get { return MeasuredAutoAcquisitionTime >= GenericSettings.AutoAcquisitionTimeoutThreshold; } }
        public TimeSpan MeasuredAutoAcquisitionTime { get; private set; }

        public AutoAcquisitionQuality Quality
        {
            get
            {
                // A time equal to the best case still counts as Good. Example: with best 100 ms
                // and worst 500 ms, 300 ms gives SomeRetries, 500 ms gives Critical, and a zero
                // measurement gives Good.
                if (MeasuredAutoAcquisitionTime <= BestCaseAutoAcquisitionLoopTime) return AutoAcquisitionQuality.Good;
                else if (MeasuredAutoAcquisitionTime < WorstCaseAutoAcquisitionLoopTime) return AutoAcquisitionQuality.SomeRetries;
                else return AutoAcquisitionQuality.Critical;
            }
        }

        public TimeSpan WorstCaseAutoAcquisitionLoopTime { get; private set; }
    }
}
