/*
 * Holds the current DataValue of one resource and tells subscribers when it changes. The value is
 * created lazily from the parent resource on first read. Every write through DataValue or
 * SerializedDataValue goes to SetDataValue, which raises ResourceValueChanged only when the value
 * or its status differs. Raising happens under a lock, either directly on the caller's thread or
 * through an Activity given the configured timeout. Many members dereference the parent resource,
 * so an instance made with the parameterless constructor works only where a parent isn't needed.
 */
using System;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.Trace;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    [Serializable()]
    [ArchiveType(9008)]
    public class ResourceDataValue : IResourceDataValue, IEquatable<IReadableDataValue>, IEquatable<DataValue>
    {
        #region Serialization properties definitions

        public DataValueBlackboardSerializer SerializedDataValue
        {
            // Each read wraps the value, creating it first if it is still missing.
            get { return new DataValueBlackboardSerializer(DataValue); }
            set
            {
                // A null assignment is ignored and the current value is kept.
                if (value != null)
                {
                    DataValue dataValue = value.ExtractDataValue();

                    // Received values are traced only for a resource whose type code equals this
                    // literal, and only when a parent exists.
                    if (_parentResource != null && ResourceCoordinates.ResourceId.TypeCode == "ETHG00018")
                    {
                        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.INFO, TraceScopes.AcAndDam), string.Format("Received {0}: {1} - {2}", ResourceCoordinates, dataValue, dataValue.ValueStatus));
                    }

                    // Because this goes through the DataValue setter, values arriving this way can
                    // raise ResourceValueChanged.
                    DataValue = dataValue;
                }
            }
        }

        #endregion Serialization properties definitions


        #region IResourceDataValue implementation

        public event EventHandler<ResourceDataValueChangedEventArgs> ResourceValueChanged;

        public ResourceCoordinates ResourceCoordinates
        {
            get
            {
                return _parentResource.ResourceCoordinates;
            }
        }

        public IDaResource IDaResource
        {
            get { return _parentResource; }
        }

        public IDaDevice IDaDevice
        {
            get { return _parentResource.ParentDevice; }
        }

        #endregion IResourceDataValue implementation


        #region IDataValueCore and IReadableDataValueImplementation

        public T GetValue<T>()
        {
            return DataValue.GetValue<T>();
        }

        public object GetValue()
        {
            // Null only when there is neither a stored value nor a parent that could create one.
            return DataValue?.GetValue();
        }

        [XmlIgnore()]
        public DateTime TimeStamp
        {
            get
            {
                // Reads the field directly, so no value is created; before the first read or write
                // of DataValue this reports DateTime.MinValue.
                if (_dataValue != null)
                {
                    return _dataValue.TimeStamp;
                }

                return DateTime.MinValue;
            }
        }

        [XmlIgnore()]
        public ValueStatus ValueStatus
        {
            get
            {
                // Likewise reports NotInitialized until a value exists, without creating one.
                if (_dataValue != null)
                {
                    return _dataValue.ValueStatus;
                }

                return ValueStatus.NotInitialized;
            }
        }

        [XmlIgnore()]
        public DataValueType DataValueType
        {
            get
            {
                if (_dataValue != null)
                {
                    return _dataValue.DataValueType;
                }

                // Asks the parent for a throwaway value just to learn its type; the result isn't
                // stored.
                return _parentResource.CreateDataValue().DataValueType;
            }
        }

        #endregion IDataValueCore and IReadableDataValueImplementation


        /// <summary>
        /// Locked around each change notification dispatched from this instance.
        /// </summary>
        private readonly object UpdateSynch = new object();

        /// <summary>
        /// Leaves the readonly parent null for good. ResourceCoordinates, IDaDevice, and
        /// DataValueType before a value is stored all throw on such an instance.
        /// </summary>
        public ResourceDataValue()
        {
        }

        public ResourceDataValue(ResourceDataModel parentResource)
        {
            this._parentResource = parentResource;
        }

        public override int GetHashCode()
        {
            // Uses DataValue, which may create and store the default value, so the hash is 0 only
            // when there is no value and no parent.
            if (DataValue != null)
            {
                return DataValue.GetHashCode();
            }

            return 0;
        }

        public override string ToString()
        {
            if (DataValue != null)
            {
                return DataValue.ToString();
            }

            return base.ToString();
        }

        public bool Equals(DataValue other)
        {
            if (this.DataValue != null)
            {
                return this.DataValue.Equals(other);
            }
            else
            {
                return false;
            }
        }

        public bool Equals(IReadableDataValue other)
        {
            return DataValue.Equals(this, other);
        }

        private static bool ValueChanged(DataValue firstDataValue, DataValue secondDataValue)
        {
            // Possibilities:
            // Both null: no changes, but at least one of the two must not be null.
            if (firstDataValue == null && secondDataValue == null)
            {
                return false;
            }

            // First null: it's a change if second is not null.
            if (firstDataValue == null)
            {
                return true;
            }

            // Second null: it's a change.
            if (secondDataValue == null)
            {
                return true;
            }

            // Second and first are not null: a change happens if their values are different or if their statuses are different.
            if (firstDataValue.Equals(secondDataValue) == false)
            {
                return true;
            }

            // Status is compared on its own, so a change of status alone, with the same reading,
            // still counts as a change.
            return firstDataValue.ValueStatus != secondDataValue.ValueStatus;
        }

        private void FireResourceValueChanged(DataValue oldValue)
        {
            // With no subscribers, nothing is built or locked and no Activity is started.
            if (ResourceValueChanged == null)
            {
                return;
            }

            lock (UpdateSynch)
            {
                var args = new ResourceDataValueChangedEventArgs(this, oldValue);

                // A timeout of zero or less runs the handlers synchronously on the calling thread.
                // Any positive value hands the call to an Activity along with that timeout.
                if ((TimeSpan)BusinessObjects.Settings.GenericSettings.GenericSettings.ResourceValueChangedTimeout <= TimeSpan.Zero)
                {
                    Do_FireResourceValueChanged(args);
                }
                else
                {
                    // The Activity is named after the resource's coordinates, which requires a
                    // parent resource.
                    string name = string.Format("ExecuteResourceValueChanged on {0}", IDaResource.ResourceCoordinates);

                    var fire_value_changed_activity = new Activity<object, ResourceDataValueChangedEventArgs>(name,
                        this.Do_FireResourceValueChanged
                        , args, (TimeSpan)BusinessObjects.Settings.GenericSettings.GenericSettings.ResourceValueChangedTimeout,
                        true);
                    fire_value_changed_activity.Execute();
                }
            }
        }

        private object Do_FireResourceValueChanged(ResourceDataValueChangedEventArgs e)
        {
            if (ResourceValueChanged != null)
            {
                ResourceValueChanged(this, e);
            }

            return null;
        }

        /// <summary>
        /// With fireEvent false, the value is stored silently. With true, it is still silent when
        /// ValueChanged finds no difference.
        /// </summary>
        internal void SetDataValue(DataValue newDataValue, bool fireEvent)
        {
            // Cattura lo stato attuale del valore, che potrebbe essere null ma non è un problema; serve per calcolare poi se il valore sia cambiato in seguito all'aggiornamento.
            var oldValue = this._dataValue;

            // Aggiorna lo stato del valore.
            this._dataValue = newDataValue;

            // Decide se ha senso sollevare un evento di aggiornamento valore; non viene mai scaturito un evento se il valore non è cambiato, ovvero se il confronto tra i due valori non ha avuto successo.
            bool doFireEvent = fireEvent && ValueChanged(oldValue, newDataValue);

            // Se c'è da sollevare l'evento di aggiornamento del valore allora passa il vecchio valore per permettere tutta una serie di gestioni interne agli ascoltatori.
            if (doFireEvent)
            {
                // The swap above happens before and outside the lock, so readers can see the new
                // value before listeners are notified.
                FireResourceValueChanged(oldValue);
            }
        }

        private DataValue _dataValue;

        private readonly ResourceDataModel _parentResource;

        #region Convenience shortcuts definitions

        internal DataValue DataValue
        {
            // The first read of an empty instance creates the default value from the parent and
            // keeps it, without raising an event. From then on, TimeStamp and ValueStatus report
            // that value.
            get { return _dataValue ?? (_dataValue = _parentResource?.CreateDataValue()); }
            // Every assignment asks for an event, which fires only on a real change.
            set { SetDataValue(value, true); }
        }

        #endregion Convenience shortcuts definitions
    }
}
