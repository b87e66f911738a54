using System;
using System.Linq;
using System.Collections.Generic;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Scheduler.Retries
{
    /// <summary>
    /// Contains some well-known retry strategy functions.
    /// </summary>
    public static class RetryStrategies
    {
        /// <summary>
        /// Defines the maximum number of retries.
        /// </summary>
        public const int MaximumRetries = 10000;

        /// <summary>
        /// Gets a retry strategy that follow the backoff retry stategy.
        /// </summary>
        /// <param name="duration">The maximum duration of the retry strategy.</param>
        /// <param name="interval">The retry interval.</param>
        public static RetryStrategy BackOff(TimeSpan duration, TimeSpan interval) =>
            new RetryStrategy(duration, RetryStrategyFunctions.BackOff(interval, 1.2));

        /// <summary>
        /// Gets a retry strategy that follow the backoff retry stategy with randomization.
        /// </summary>
        /// <param name="duration">The maximum duration of the retry strategy.</param>
        /// <param name="interval">The retry interval.</param>
        public static RetryStrategy BackOffWithJitter(TimeSpan duration, TimeSpan interval) =>
            new RetryStrategy(duration, RetryStrategyFunctions.BackOff(interval, 1.2, interval.Multiply(0.5)));


        /// <summary>
        /// Gets the retries for a strategy.
        /// </summary>
        /// <param name="strategy">The retry strategy.</param>
        /// <returns>The times corresponding to the retries.</returns>
        /// <remarks>
        /// <para>Please note that though the count of the retries are limited to <see cref="MaximumRetries"/>, but in some retry policies, the number of retries may exceed the maximum retries before the specified duration exceeded. To avoid infinite (and practically unnecessary) number of retries, you can enumerate the result up to the maximum iterations, if needed.</para>
        /// </remarks>
        public static IEnumerable<TimeSpan> GetRetrySlots(this RetryStrategy strategy)
        {
            // Duration never reads below zero, so this check only catches zero. None() relies on
            // it, because its slots are returned empty without calling the function.
            if (strategy.Duration <= TimeSpan.Zero) return Array.Empty<TimeSpan>();
            // The functions keep looping until the maximum is passed. Take stops after at most
            // MaximumRetries (10000) slots when small intervals would yield more.
            return strategy.Strategy(strategy.Duration).Take(MaximumRetries);
        }

        /// <summary>
        /// Gets a retry strategy based on linear retry stategy.
        /// </summary>
        /// <param name="duration">The maximum duration of the retry strategy.</param>
        /// <param name="interval">The retry interval.</param>
        public static RetryStrategy Linear(TimeSpan duration, TimeSpan interval) =>
            new RetryStrategy(duration, RetryStrategyFunctions.Linear(interval));

        /// <summary>
        /// Gets a retry strategy that follow the linear retry stategy with randomization.
        /// </summary>
        /// <param name="duration">The maximum duration of the retry strategy.</param>
        /// <param name="interval">The retry interval.</param>
        public static RetryStrategy LinearWithJitter(TimeSpan duration, TimeSpan interval) =>
            new RetryStrategy(duration, RetryStrategyFunctions.BackOff(interval, 1.0, interval.Multiply(0.5)));

        /// <summary>
        /// Gets a retry strategy that excludes retry.
        /// </summary>
        public static RetryStrategy None() => new RetryStrategy(TimeSpan.Zero, RetryStrategyFunctions.None());
    }

    /// <summary>
    /// Defines a strategy for retry.
    /// </summary>
    /// <param name="Duration">The maximum duration of the retry strategy.</param>
    /// <param name="Strategy">The retry strategy function.</param>
    public record RetryStrategy(TimeSpan Duration, RetryStrategyFunction Strategy)
    {
        /// <summary>
        /// These fields back the explicit properties that replace the record's generated ones.
        /// Record equality compares fields, so it sees the raw duration, not the clamped one.
        /// </summary>
        private readonly RetryStrategyFunction _strategy = Strategy;
        private TimeSpan _duration = Duration;

        /// <summary>
        /// Gets the strategy function.
        /// </summary>
        public RetryStrategyFunction Strategy { get => _strategy; }

        /// <summary>
        /// Gets or sets the maximum duration of the retry strategy. The duration is no less than zero.
        /// </summary>
        public TimeSpan Duration
        {
            // A negative stored duration reads as zero, while the setter keeps the raw value.
            get => Utilities.NoLessThan(_duration, TimeSpan.Zero);
            set => _duration = value;
        }
    }

    internal static class RetryStrategyFunctions
    {
        /// <summary>
        /// Gets a retry strategy that follow the backoff retry stategy.
        /// </summary>
        /// <param name="interval">The retry interval when current time slot expires.</param>
        /// <param name="multiplier">The retry interval multiplier.</param>
        /// <param name="randomization">The maximum randomization that added/subtracted to the interval. Must be positive and less than or equal to <paramref name="interval"/></param>
        public static RetryStrategyFunction BackOff(TimeSpan interval, double multiplier, TimeSpan randomization = default)
        {
            // A zero or negative interval would never advance the delay, so it yields no retries
            // at all.
            if (interval <= TimeSpan.Zero) return RetryStrategyFunctions.None();
            if (multiplier < 1) throw new ArgumentOutOfRangeException(nameof(multiplier), multiplier, $"must be >= 1");
            // Only half of randomization is applied either way (see rand). So with randomization
            // <= interval, every gap stays at least interval/2 and the delay keeps growing.
            if (randomization < TimeSpan.Zero || randomization > interval) throw new ArgumentOutOfRangeException(nameof(randomization), randomization, $"must be non negative and <= {nameof(interval)} ({interval})");

            // The checks above run when BackOff is called, because Strategy is a local iterator
            // whose body only runs on enumeration.
            return Strategy;

            // Each enumeration starts again from zero and draws new jitter.
            IEnumerable<TimeSpan> Strategy(TimeSpan maximum)
            {
                TimeSpan cumulativedelay = TimeSpan.Zero;
                int i = 0;

                // E.g. BackOffWithJitter with a 10s interval passes randomization 5s, so rand is
                // 2.5s and the first gap lies between 7.5s and 12.5s.
                var rand = randomization.Multiply(.5);
                while (true)
                {
                    // The gap before jitter is interval * multiplier^i. With 10s and 1.2 that is
                    // 10s, 12s, 14.4s, giving slots 10s, 22s, 36.4s. The sequence ends once the
                    // product no longer fits a long.
                    if (!Utilities.TryConvertToInt64(Math.Pow(multiplier, i) * interval.Ticks, out long ticks) || ticks < 0) yield break;

                    TimeSpan retryInterval = TimeSpan.FromTicks(ticks) + DateTimeHelper.Random(-rand, rand);

                    // TimeSpan addition throws on overflow, so the sum is checked before adding.
                    // The catch below is a second guard.
                    if (TimeSpan.MaxValue - cumulativedelay < retryInterval) yield break; // overflow safeguard

                    try
                    {
                        cumulativedelay += retryInterval;
                    }
                    catch (OverflowException)
                    {
                        yield break;
                    }

                    // Every gap is positive, so once past maximum no later slot could fall back
                    // inside it.
                    if (cumulativedelay > maximum) yield break;
                    // Slots are offsets from the start, not gaps between retries.
                    yield return cumulativedelay;
                    i++;
                }
            }
        }

        /// <summary>
        /// Gets a retry strategy that follow the linear retry stategy.
        /// </summary>
        /// <param name="interval">The retry interval.</param>
        public static RetryStrategyFunction Linear(TimeSpan interval)
        {
            if (interval <= TimeSpan.Zero) return RetryStrategyFunctions.None();

            // As in BackOff, the interval check runs at call time, not on enumeration.
            return Strategy;

            IEnumerable<TimeSpan> Strategy(TimeSpan maximum)
            {
                TimeSpan cumulativedelay = TimeSpan.Zero;

                while (true)
                {
                    // E.g. with interval 5 min and maximum 12 min, the slots are 5 and 10 min.
                    cumulativedelay += interval;
                    if (cumulativedelay > maximum) yield break;
                    yield return cumulativedelay;
                }
            }
        }

        /// <summary>
        /// Gets a retry strategy that excludes retry.
        /// </summary>
        public static RetryStrategyFunction None() => (_) => Array.Empty<TimeSpan>();
    }

    /// <summary>
    /// Defines a function of <see cref="TimeSpan"/> that represents the delay between individual retries for the given maximum retry duration.
    /// </summary>
    /// <returns>The times corresponding to the retries.</returns>
    /// <remarks>Although you can pass any value for <paramref name="maximum"/> parameter, but the result expected to never exceeds that value.</remarks>
    public delegate IEnumerable<TimeSpan> RetryStrategyFunction(TimeSpan maximum);
}
