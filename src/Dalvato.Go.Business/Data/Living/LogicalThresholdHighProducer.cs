using Dalvato.Go.Business.Network.Lean;

namespace Dalvato.Go.Business.Data.Living
{
    /// <summary>
    /// Evaluator utilizzato per valutare lo stato dell'allarme soglia alta
    /// di una risorsa sycnhronizzata con supervisione locale (valore puramente logico).
    /// </summary>
    public class LogicalThresholdHighProducer : LogicalThresholdProducer
    {
        /// <summary>
        /// Three outcomes: no numeric value gives Uninitialized; a value without a high threshold
        /// gives a valid false, meaning not in alarm; otherwise the comparison result.
        /// </summary>
        protected override ValueAndMetadata Computation(LeanHierarchyResource target)
        {
            var currentNumericValue = target?.CurrentValue?.AsNumber;
            if (!currentNumericValue.HasValue)
            {
                // Valore non inizializzato.
                return ValueAndMetadata.Uninitialized;
            }

            // A missing value and a missing threshold are handled differently: only the missing
            // value leaves the result uninitialized.
            var threshold = target?.Descriptor?.VirtualAlarm?.High?.Threshold;
            if (!threshold.HasValue)
            {
                // Soglia non inizializzata.
                return ValueAndMetadata.Initialized(false);
            }

            // Ritorna se il valore è maggiore rispetto alla soglia
            return ValueAndMetadata.Initialized(currentNumericValue > threshold);
        }

        /// <summary>
        /// Example: value 12 with threshold 10 gives true; value 10 gives false, because the
        /// comparison is strict.
        /// </summary>
        public LogicalThresholdHighProducer(System.TimeSpan? autoUpdate, System.Func<LeanHierarchyResource> targetFinder)
            : base(autoUpdate, targetFinder)
        {
        }
    }
}
