/*
 * Base for value producers: subclasses supply Evaluate and Update, and subscribers receive results
 * through ValueProduced. EvaluateAndSignal computes one value, raises the event with it and
 * returns that same value.
 */
using System;

using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Data.Living
{
    /// <summary>
    /// Produttore di valore teorico.
    /// </summary>
    public abstract class AbstractValueProducer
    {
        /// <summary>
        /// Each read builds a new LogicalValueProducer with no auto-update interval, so no timer,
        /// and an evaluator that returns Uninitialized.
        /// </summary>
        public static AbstractValueProducer Zero { get { return new LogicalValueProducer(null, ( ) => ValueAndMetadata.Uninitialized); } }

        public abstract ValueAndMetadata Evaluate();

        /// <summary>
        /// Richiede l'aggiornamento dello stato e del valore corrente della <see cref="AbstractValueProducer"/>.
        /// </summary>
        public abstract void Update();

        public ValueAndMetadata EvaluateAndSignal()
        {
            var computation = Evaluate( );

            OnValueProduced(computation);
            return computation;
        }

        public event EventHandler<EventArgs<ValueAndMetadata>> ValueProduced;

        protected void OnValueProduced(ValueAndMetadata valueAndMetadata)
        {
            ValueProduced?.Invoke(this, new EventArgs<ValueAndMetadata>(valueAndMetadata));
        }
    }
}
