using Dalvato.Go.Business.Network.Lean;

namespace Dalvato.Go.Business.Data.Living
{
    /// <summary>
    /// Evaluator utilizzato per valutare lo stato dell'allarme soglia bassa
    /// di una risorsa sincronizzata con la supervisione locale (valore puramente logico).
    /// </summary>
    public class LogicalThresholdLowProducer : LogicalThresholdProducer
    {
        /// <summary>
        /// Mirror of the high producer: no value gives Uninitialized, no low threshold gives a
        /// valid false, otherwise value &lt; threshold.
        /// </summary>
        protected override ValueAndMetadata Computation(LeanHierarchyResource target)
        {
            var currentNumericValue = target?.CurrentValue?.AsNumber;
            if (!currentNumericValue.HasValue)
            {
                // Valore non inizializzato.
                return ValueAndMetadata.Uninitialized;
            }

            var threshold = target?.Descriptor?.VirtualAlarm?.Low?.Threshold;
            if (!threshold.HasValue)
            {
                // Soglia non inizializzata.
                return ValueAndMetadata.Initialized(false);
            }

            // Ritorna se il valore è minore rispetto alla soglia
            return ValueAndMetadata.Initialized(currentNumericValue < threshold);
        }

        public LogicalThresholdLowProducer(System.TimeSpan? autoUpdate, System.Func<LeanHierarchyResource> targetFinder)
            : base(autoUpdate, targetFinder)
        {
        }
    }
}
