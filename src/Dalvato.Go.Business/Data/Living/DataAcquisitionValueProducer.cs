/*
 * Feeds a resource's physical value into the producer pipeline from one of two sources: a data
 * value handed to the constructor, or whatever the blackboard holds at the given coordinates,
 * looked up on each read of ResourceDataValue. The source's ResourceValueChanged event is relayed
 * as ValueProduced, carrying the value and its status. Evaluate only packs the current value and
 * status, but reading the property on the blackboard path can itself raise ValueProduced.
 */
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

namespace Dalvato.Go.Business.Data.Living
{
    /// <summary>
    /// Produttore di valore fisico del dispositivo.
    /// </summary>
    public sealed class DataAcquisitionValueProducer : AbstractValueProducer
    {
        readonly IBlackboard _blackboard;
        readonly ResourceCoordinates _coordinates;
        readonly bool _isExternallyFed;
        /// <summary>
        /// Last object obtained from the blackboard and subscribed to; null until a lookup returns
        /// one.
        /// </summary>
        IResourceDataValue _cached;

        public DataAcquisitionValueProducer(IBlackboard blackboard, ResourceCoordinates coordinates)
        {
            _blackboard = blackboard;
            _coordinates = coordinates;
            _isExternallyFed = false;
        }

        public DataAcquisitionValueProducer(IResourceDataValue resourceDataValue)
        {
            ResourceDataValue = resourceDataValue;
            _isExternallyFed = true;
        }

        IResourceDataValue _externallyFedDataValue;

        public IResourceDataValue ResourceDataValue
        {
            // Prefers the externally fed value; otherwise asks the blackboard, and if that gives
            // null falls back to a new empty ResourceDataValue, so Evaluate still gets an object.
            get { return (_isExternallyFed && _externallyFedDataValue != null) ? _externallyFedDataValue : (GeDataValueFromBlackboard( ) ?? new ResourceDataValue( )); }
            // Moves the change subscription from the old object to the new one, so only one
            // handler stays attached.
            private set
            {
                if (_externallyFedDataValue != null)
                {
                    _externallyFedDataValue.ResourceValueChanged -= ResourceDataValueResourceValueChanged;
                }

                _externallyFedDataValue = value;
                if (_externallyFedDataValue != null)
                {
                    _externallyFedDataValue.ResourceValueChanged += ResourceDataValueResourceValueChanged;
                }
            }
        }

        internal IBlackboard Blackboard { get { return _blackboard; } }


        /// <summary>
        /// Richiede l'esecuzione dell'operazione di valutazione.
        /// </summary>
        /// <returns>
        /// Il valore e lo stato che scaturiscono dall'operazione di valutazione.
        /// </returns>
        public override ValueAndMetadata Evaluate()
        {


            return new ValueAndMetadata(ResourceDataValue.GetValue( ), ResourceDataValue.ValueStatus);
        }

        /// <summary>
        /// Richiede l'aggiornamento dello stato e del valore corrente della <see cref="AbstractValueProducer"/>.
        /// </summary>
        public override void Update()
        {
            // Update does nothing until a blackboard lookup has stored an object in _cached.
            if (_cached == null)
            {
                return;
            }

            // Any exception while reading ends Update without raising ValueProduced.
            try
            {
                // The status is compared with ==, so a status carrying other bits besides Valid
                // yields a null value while the status itself is still passed on.
                var valueCompute = ResourceDataValue.ValueStatus == ValueStatus.Valid ? ResourceDataValue.GetValue( ) : null;
                var statusCompute = ResourceDataValue.ValueStatus;

                var computed = new ValueAndMetadata(valueCompute, statusCompute);
                OnValueProduced(computed);
            }
            catch
            {
                // Il metodo update è comunque un hack per utilizzario alla stregua del timer del LogicalValueProducer
            }
        }

        IResourceDataValue GeDataValueFromBlackboard()
        {
            var obtained = _blackboard.GetResourceValue(_coordinates);
            // Same object as the previous lookup: no resubscription and no event.
            if (_cached == obtained)
            {
                return obtained;
            }

            if (_cached != null)
            {
                _cached.ResourceValueChanged -= ResourceDataValueResourceValueChanged;
            }

            _cached = obtained;

            if (_cached == null)
            {
                return _cached;
            }

            // A newly obtained object is announced at once with its current value, then subscribed
            // for later changes; a null result only drops the old subscription.
            OnValueProduced(new ValueAndMetadata(_cached.GetValue( ), _cached.ValueStatus));
            _cached.ResourceValueChanged += ResourceDataValueResourceValueChanged;

            return _cached;
        }


        private void ResourceDataValueResourceValueChanged(object sender, ResourceDataValueChangedEventArgs e)
        {
            OnValueProduced(new ValueAndMetadata(e.ResourceDataValue.GetValue( ), e.ResourceDataValue.ValueStatus));
        }
    }
}
