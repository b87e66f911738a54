using System;

using Dalvato.Go.Business.Data.DataSnapshots;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Data.Living
{
    /// <summary>
    /// Interpretatore isomorfo semplice di un <see cref="IGeneralValue"/> .
    /// </summary>
    /// <typeparam name="T">Il tipo di base della risorsa. </typeparam>
    public abstract class SimpleHomogeneousResourceValue<T> : ResourceValue<T>
    {
        protected SimpleHomogeneousResourceValue(IGeneralResource resource)
            : base(resource)
        {
        }

        /// <summary>
        /// A null value skips CastCompute and stores default(T), for example 0 for decimal or false
        /// for bool.
        /// </summary>
        protected override void ProducerValueProduced(object sender, EventArgs<ValueAndMetadata> e)
        {
            // Distingui fra valore nullo e valore non nullo
            _last = e.Value.Value != null ? CastCompute(e.Value) : default(T);

            _lastStatus = e.Value.Status;
            // The transition carries the raw producer value, not the cast one.
            OnValueChanged(new ResourceValueTransition(Resource, e.Value.Status, e.Value.Value));
        }
    }
}
