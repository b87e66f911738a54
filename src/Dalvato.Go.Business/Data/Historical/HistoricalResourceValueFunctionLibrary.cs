/*
 * Computes time-weighted aggregations over a series of timestamped historical values, exposed as
 * two HistoricalResourceAggregation delegates. Both go through one averaging routine and differ
 * only in how each value is mapped to a number: the raw numeric value, or 1 and 0 for non-zero and
 * zero. The routine runs under one static lock, so concurrent aggregations are serialized. It
 * returns null for a missing resource, a non-numeric type, an empty series or an interval shorter
 * than half a second.
 */
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Data.Historical
{
    public static class HistoricalResourceValueFunctionLibrary
    {
        private static readonly object Sync = new object();

        private static decimal? DecimalAverageOverTime(IGeneralResource resource, TimeInterval interval,
                                                       HistoricalResourceValue beginning,
                                                       IList<Pair<DateTime, HistoricalResourceValue>> values,
                                                       Func<IGeneralResource, HistoricalResourceValue, decimal> math)
        {
            lock (Sync)
            {
                if (resource == null)
                {
                    return null;
                }

                // Rounds to two digits by default. An Int resource with a decimal position uses
                // that position negated, passed through Utilities.Between with bounds 0 and 28,
                // which is the range Math.Round accepts; a position of -3 gives 3 digits.
                var result = 2;

                switch (resource.ValueType)
                {
                    case DataValueType.Int:
                        if (resource.HistoricalMetadata.DecimalPosition != null)
                        {
                            result = Utilities.Between(-resource.HistoricalMetadata.DecimalPosition.Value, 0, 28);
                        }

                        break;
                    default:
                        return null;
                    case DataValueType.Decimal:
                        break;
                }

                var count = values.Count;
                if (count <= 0)
                {
                    return null;
                }

                DateTime since;
                TimeInterval relevantInterval;
                decimal lastValue;
                int startingIndex;

                // With a beginning value, that value is held from interval.Since and every sample
                // is counted. Without one, the first sample is the starting value and the span
                // runs from the first to the last sample, so a single sample gives a zero span and
                // the result is null.
                if (beginning != null)
                {
                    since = interval.Since;
                    relevantInterval = interval;
                    lastValue = math(resource, beginning);
                    startingIndex = 0;
                }
                else
                {
                    since = values[0].FirstItem;
                    relevantInterval = new TimeInterval(values[0].FirstItem, values[count - 1].FirstItem);
                    lastValue = math(resource, values[0].SecondItem);
                    startingIndex = 1;
                }

                if (relevantInterval.Span.Abs() < TimeSpan.FromMilliseconds(500.0))
                {
                    return null;
                }

                decimal baseNumber = 0;

                for (var i = startingIndex; i < count; i++)
                {
                    var pair = values[i];
                    // Each value is weighted by the share of the interval during which it was
                    // held. Over 0 to 10 s, with beginning 2 and one sample of 6 at 4 s, this step
                    // adds 2 × 0.4 = 0.8 and the final step adds 6 × 0.6 = 3.6, giving 4.4.
                    decimal exponent = Convert.ToDecimal(new TimeInterval(since, pair.FirstItem) /
                                                   relevantInterval);
                    baseNumber += lastValue * exponent;
                    lastValue = math(resource, pair.SecondItem);
                    since = pair.FirstItem;
                }

                decimal finalExponent =
                    Convert.ToDecimal(new TimeInterval(since, relevantInterval.Until) / relevantInterval);
                baseNumber += lastValue * finalExponent;
                return Math.Round(baseNumber, result);
            }
        }

        /// <summary>
        /// Alarms count as non-zero only at 3 or 4. Void and string values never count, and any
        /// other type throws.
        /// </summary>
        private static bool IsNonZero(IGeneralResource resource, decimal numericValue)
        {
            if (resource.IsAlarm)
            {
                return numericValue == 3.0m || numericValue == 4.0m;
            }

            switch (resource.ValueType)
            {
                case DataValueType.Decimal:
                    return (numericValue != 0.0m);
                case DataValueType.Int:
                    return (numericValue != 0.0m);
                case DataValueType.Void:
                case DataValueType.String:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static readonly HistoricalResourceAggregation DecimalAverage =
            (IGeneralResource resource, TimeInterval interval, HistoricalResourceValue beginning,
             List<Pair<DateTime, HistoricalResourceValue>> values) => DecimalAverageOverTime(resource, interval,
                beginning,
                values, (r, v) => v.NumericValue);

        /// <summary>
        /// Averaging 1/0 flags gives the time-weighted fraction of the interval during which the
        /// value was non-zero, for example 0.6 rather than 60.
        /// </summary>
        public static readonly HistoricalResourceAggregation NonZeroPercentOverTime =
            (IGeneralResource resource, TimeInterval interval, HistoricalResourceValue beginning,
             List<Pair<DateTime, HistoricalResourceValue>> values) => DecimalAverageOverTime(resource, interval,
                beginning,
                values, (r, v) => IsNonZero(r, v.NumericValue) ? 1 : 0);
    }
}
