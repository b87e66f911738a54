using System;

using Dalvato.Go.Business.Network.Lean;

namespace Dalvato.Go.Business.Data.Living
{
    /// <summary>
    /// Produttore logico dello stato di un allarme a soglia di una risorsa.
    /// </summary>
    public abstract class LogicalThresholdProducer : LogicalValueProducer
    {
        /// <summary>
        /// AutoUpdate is assigned before Evaluator, so a timer started here can fire once with the
        /// default evaluator and produce Uninitialized.
        /// </summary>
        protected LogicalThresholdProducer(TimeSpan? autoUpdate, Func<LeanHierarchyResource> targetFinder)
        {
            AutoUpdate = autoUpdate;
            TargetFinder = targetFinder;
            Evaluator = DoEvaluate;
        }

        /// <summary>
        /// Calcola lo stato dell'allarme a soglia per la risorsa indicata.
        /// </summary>
        protected abstract ValueAndMetadata Computation(LeanHierarchyResource target);

        Func<LeanHierarchyResource> TargetFinder { get; }

        /// <summary>
        /// The target is looked up on every evaluation, so a replaced target is picked up. A null
        /// finder passes null, which Computation turns into Uninitialized.
        /// </summary>
        ValueAndMetadata DoEvaluate()
        {
            var target = TargetFinder?.Invoke( );
            return Computation(target);
        }
    }
}
