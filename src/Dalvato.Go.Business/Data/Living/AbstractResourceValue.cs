using System;

using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Data.DataSnapshots;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Data.Living
{
    /// <summary>
    /// Interfaccia base per l'esposizione di un value di una risorsa.
    /// </summary>
    public abstract class AbstractResourceValue : ICloneable, IGeneralValue
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="resource">La risorsa di riferimento.</param>
        protected AbstractResourceValue(IGeneralResource resource)
        {
            Resource = resource;
        }

        #endregion


        #region Factory methods

        /// <summary>
        /// Returns null for a null resource or an unsupported value type. When no explicit value is
        /// given, the producer reads from the blackboard at the resource coordinates.
        /// </summary>
        public static AbstractResourceValue CreateDataAcquisition(IGeneralResource resource, IBlackboard blackboard, IResourceDataValue value, IAlarmComputer alarmComputer)
        {
            if (resource == null)
            {
                return null;
            }

            var bestFit = CreateValue(resource, alarmComputer);

            if (bestFit == null)
            {
                return null;
            }

            bestFit.Origin = OriginType.Physical;
            bestFit.Producer = (value == null) ? new DataAcquisitionValueProducer(blackboard, resource.Coordinates) : new DataAcquisitionValueProducer(value);

            return bestFit;
        }

        /// <summary>
        /// The producer is used as given. A null producer falls back to the Zero producer when
        /// Producer is read.
        /// </summary>
        public static AbstractResourceValue CreateLogical(IGeneralResource resource, AbstractValueProducer producer, IAlarmComputer alarmComputer)
        {
            if (resource == null)
            {
                return null;
            }

            var bestFit = CreateValue(resource, alarmComputer);

            if (bestFit == null)
            {
                return null;
            }

            bestFit.Origin = OriginType.Logical;
            bestFit.Producer = producer;

            return bestFit;
        }

        static AbstractResourceValue CreateValue(IGeneralResource resource, IAlarmComputer alarmComputer)
        {
            AbstractResourceValue result;

            // The alarm resource type takes precedence over ValueType, so an alarm always gets an
            // AlarmStateResourceValue.
            if (resource.ResourceType == ResourceType.Alarm)
            {
                result = new AlarmStateResourceValue(resource, alarmComputer);
            }
            else
            {
                switch (resource.ValueType)
                {
                    case DataValueType.String:
                        result = new StringResourceValue(resource);
                        break;

                    case DataValueType.Numeric:
                        result = new NumericResourceValue(resource);
                        break;

                    case DataValueType.Boolean:
                        result = new BooleanResourceValue(resource);
                        break;

                    // An unsupported type is traced and null is returned instead of throwing,
                    // which makes both factories return null.
                    default:
                        string msg = String.Format("Unexpected enumeration case: {0}", resource.ValueType);
                        NotImplementedException ex = new NotImplementedException(msg);
                        Tracer.Trace(TraceLevel.Fail, typeof(AbstractResourceValue), "CreateValue", new object[] { resource }, msg, ex);
                        return null;
                }
            }

            return result;
        }

        #endregion


        #region Public interface

        /// <summary>
        /// Rappresenta il valore in forma oggettuale (oggetto astratto).
        /// </summary>
        public abstract object AsObject { get; }

        /// <summary>
        /// Rappresenta il valore in forma numerica (decimale). In caso di impossibilità o ìassenza dello stesso; null.
        /// </summary>
        public virtual decimal? AsNumber => null;

        /// <summary>
        /// Ottiene il <see cref="DeviceStatus"/> della risorsa.
        /// </summary>
        public DeviceStatus External => Resource.Device.Status;

        /// <summary>
        /// Ottiene lo <see cref="ValueStatus"/> della risorsa fornita dai dati di acquisizione.
        /// </summary>
        public abstract ValueStatus DataAcquisitionStatus { get; }

        /// <summary>
        /// Indica se il valore attuale è attivo (nell'accezione di stato per allarme)
        /// </summary>
        public abstract bool IsActive { get; }

        /// <summary>
        /// Rappresenta la classificazione delle fonti di acquisizione del valore dalla quale è tracciato il vaalore.
        /// </summary>
        protected OriginType Origin { get; private set; }

        /// <summary>
        /// Ottiene un booleano che definisce se la risorsa possiede un valore acquisito tramite strumentazione fisica valido.
        /// </summary>
        /// <value>true se la risorsa possiede un valore fisico valido, altrimenti false.</value>
        internal bool HasValue => ((DataAcquisitionStatus & ValueStatus.Valid) == ValueStatus.Valid);

        /// <summary>
        /// Ottiene e imposta i metadati rappresentanti il valore.
        /// </summary>
        public ResourceValueMetadata Metadata
        {
            // Created on first read, so the getter never returns null unless null was assigned and
            // then read again.
            get { return _lastMetadata ?? (_lastMetadata = new ResourceValueMetadata( )); }
            set { _lastMetadata = value; }
        }

        /// <summary>
        /// Ottiene e imposta l'oggetto di riferimento per la risorsa.
        /// </summary>
        public IGeneralResource Resource { get; protected internal set; }

        IGeneralResource IGeneralValue.Resource => Resource;

        /// <summary>
        /// Ottiene la rappresentazione dell'oggetto di calcolo dell'allarme (se disponibile).
        /// </summary>
        public virtual IAlarmComputer AlarmComputer => null;

        /// <summary>
        /// Richiede il ricalcolo del valore.
        /// </summary>
        public abstract void ForceComputation(bool logicalOnly = false, string rationale = null);

        public override string ToString()
        {
            return string.Format("{0} {1}/{2}", AsObject ?? "<null>", External, DataAcquisitionStatus);
        }

        #endregion


        #region Implementation of ICloneable

        /// <summary>
        /// Implementa <see cref="ICloneable.Clone"/>. 
        /// </summary>
        /// <returns>Una deep copy della value corrente.</returns>
        public abstract object Clone();

        #endregion


        #region Value acquisition management

        /// <summary>
        /// Richiede l'aggiornamento e l'acquisizione di un nuovo valore.
        /// </summary>
        public void Update()
        {
            // Il produttore si occuperà di notificare (o meno) se il valore è d a notificare
            Producer.Update( );
        }

        /// <summary>
        /// Evento di produzione dell'oggetto <see cref="AbstractResourceValue"/>.
        /// </summary>
        public event EventHandler<EventArgs<ResourceValueTransition>> ValueChanged;

        /// <summary>
        /// Callback per la gestione dell'evento di valutazione generato dal
        /// <see cref="AbstractResourceValue.Producer"/> non appena il produttore 
        /// segnala la produzione di un nuovo valore.
        /// </summary>
        protected abstract void ProducerValueProduced(object sender, EventArgs<ValueAndMetadata> e);

        /// <summary>
        /// Provvede alla notifica dell'evento <see cref="AbstractResourceValue.ValueChanged"/>.
        /// </summary>
        /// <param name="transition">Le informazioni dello stato del valore precedente.</param>
        protected void OnValueChanged(ResourceValueTransition transition)
        {
            // Notifica eventi sulla risorsa soltanto se il device è caricato nel prcessProjection corrente
            bool? isCurrentNetworkProjection = Resource?.Device?.Network?.Parent?.IsCurrent;
            // Any missing link in the chain, or a network that is not current, suppresses the
            // event.
            if (!isCurrentNetworkProjection.GetValueOrDefault( ))
            {
                return;
            }

            ValueChanged?.Invoke(this, new EventArgs<ResourceValueTransition>(transition));
        }

        /// <summary>
        /// Rappresenta l'ultima informazione di data acquisition ricevuta.
        /// </summary>
        ResourceValueMetadata _lastMetadata;

        AbstractValueProducer _producer;

        /// <summary>
        /// Ottiene e imposta l'oggetto di produzione dei valori della risorsa.
        /// </summary>
        protected AbstractValueProducer Producer
        {
            // The fallback is stored in the field directly, bypassing the setter, so nothing is
            // subscribed to the Zero producer's event.
            get { return _producer ?? ( _producer = AbstractValueProducer.Zero); }
            private set
            {
                // The old producer is unsubscribed first, so replacing it does not deliver values
                // from both.
                if (_producer != null)
                {
                    _producer.ValueProduced -= ProducerValueProduced;
                }

                _producer = value;
                if (_producer != null)
                {
                    _producer.ValueProduced += ProducerValueProduced;
                }
            }
        }

        #endregion
    }
}
