using System;
using System.Threading;

using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;


namespace Dalvato.Go.Business.Data.Living
{
    /// <summary>
    /// Produttore logico di un valore.
    /// </summary>
    public class LogicalValueProducer : AbstractValueProducer
    {
        /// <summary>
        /// AutoUpdate is assigned before Evaluator, and both setters restart the timer, so the
        /// timer is recreated twice during construction.
        /// </summary>
        public LogicalValueProducer(TimeSpan? autoUpdate, Func<ValueAndMetadata> evaluator)
            : this( )
        {
            AutoUpdate = autoUpdate;
            Evaluator = evaluator;
        }

        /// <summary>
        /// The cache starts Uninitialized, so it is never the default struct.
        /// </summary>
        protected LogicalValueProducer()
        {
            CachedEvaluation = ValueAndMetadata.Uninitialized;
        }

        public TimeSpan? AutoUpdate
        {
            get => _autoUpdate;

            set
            {
                _autoUpdate = value;
                ManageAutoUpdateTimer( );
            }
        }

        /// <summary>
        /// Ottiene o imposta l'oggetto Valutatore.
        /// </summary>
        public Func<ValueAndMetadata> Evaluator
        {
            // The getter never returns null: it falls back to an evaluator that always yields
            // Uninitialized.
            get => _evaluator ?? ( _evaluator = ( ) => ValueAndMetadata.Uninitialized );
            set
            {
                _evaluator = value;
                ManageAutoUpdateTimer( );
            }
        }

        ValueAndMetadata CachedEvaluation { get; set; }

        /// <summary>
        /// Richiede l'esecuzione dell'operazione di valutazione.
        /// </summary>
        /// <returns>
        /// Il valore e lo stato che scaturiscono dall'operazione di valutazione.
        /// </returns>
        public override ValueAndMetadata Evaluate()
        {
            // Evaluate updates the cache but does not raise ValueProduced; EvaluateAndSignal or
            // the timer does that.
            var computation = Evaluator( );
            CachedEvaluation = computation;
            return computation;
        }

        /// <summary>
        /// Richiede l'aggiornamento dello stato e del valore corrente della <see cref="AbstractValueProducer"/>.
        /// </summary>
        public override void Update()
        {
            // Solo per effetto valore
            OnTimerCallback(null);
        }

        /// <summary>
        /// Any existing timer is disposed before it is replaced or removed, so only one timer can
        /// call the callback.
        /// </summary>
        void ManageAutoUpdateTimer()
        {
            if (!AutoUpdate.HasValue)
            {
                _evaluationTimer?.Dispose( );
                _evaluationTimer = null;
            }
            else
            {
                // A negative interval is made positive: -5 s becomes a 5 s due time and period. A
                // zero interval fires once and does not repeat.
                TimeSpan delta = DateTimeHelper.Abs(AutoUpdate.Value);
                _evaluationTimer?.Dispose( );
                _evaluationTimer = new Timer(OnTimerCallback, null, delta, delta);
            }
        }

        /// <summary>
        /// Callback per la gestione del timer per la gestione dell'evento <see cref="AbstractValueProducer.ValueProduced"/>.
        /// </summary>
        /// <param name="state"></param>
        void OnTimerCallback(object state)
        {
            // This runs on a thread-pool thread when the timer fires, and it also runs
            // synchronously from Update.
            if (Evaluator == null)
            {
                return;
            }

            // Il timer callback sulla calcolatrice è prettamente e meramente estetico.
            var computation = Evaluator( );
            CachedEvaluation = computation;
            OnValueProduced(CachedEvaluation);
        }

        private TimeSpan? _autoUpdate;
        private Timer _evaluationTimer;
        private Func<ValueAndMetadata> _evaluator;
    }
}
