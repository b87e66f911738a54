/*
 * Models one device resource on top of its ResourceSpecification. It supplies the coordinates
 * combined from the network interface, device and resource ids, and the type, category and value
 * type that IDaResource asks for. It also keeps an enabled flag whose changes mark the parent
 * device for an address refresh. A null specification makes the resource virtual, and Equals
 * compares resources field by field.
 */
using System;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    public class ResourceDataModel : BasicDataModel, IEquatable<ResourceDataModel>, IDaResource, ITranslatable
    {
        #region Convenience shortcuts definitions

        internal ResourceSpecification Specification
        {
            get { return _parentResourceSpecification; }
        }

        protected override SpecificationCore SpecificationCore
        {
            get { return _parentResourceSpecification; }
        }

        #endregion Convenience shortcuts definitions

        #region IDaResource implementation

        public ResourceCoordinates ResourceCoordinates
        {
            get
            {
                // ParentDevice and its ParentNetworkInterface must be set, or this throws. The
                // result comes from the + operators of the types involved, starting from the
                // network id cast to int, and is then converted to ResourceCoordinates.
                var networkDecimalRepresentation = ParentDevice.ParentNetworkInterface.Id;
                var deviceDecimalRepresentation = ParentDevice.Id;

                return (int)networkDecimalRepresentation + deviceDecimalRepresentation + ResourceId;
            }
        }

        public uint Index
        {
            get { return Id; }
        }

        public ResourceType ResourceType
        {
            get { return _resourceType; }
        }

        public ResourceCategory Category
        {
            get { return category; }
            internal set { category = value; }
        }

        public DataValueType ValueType
        {
            // Creates a fresh data value on every read, only to report its type.
            get { return CreateDataValue().DataValueType; }
        }

        #endregion IDaResource implementation

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // Assigning the current value again changes nothing and leaves the device flag
                // alone.
                if (value != _isEnabled)
                {
                    _isEnabled = value;

                    // A resource without a parent device still records the new state.
                    if (ParentDevice != null)
                    {
                        ParentDevice.NeedsResourcesAddressesRefresh = true;
                    }
                }
            }
        }

        public bool IsVirtual
        {
            // True when the resource was built without a specification; such a resource is never
            // forged.
            get { return Specification == null; }
        }

        public bool IsForged
        {
            get { return Specification != null && Specification.IsForged; }
        }

        private ResourceSpecification _parentResourceSpecification;
        private ResourceType _resourceType;
        private ResourceCategory category;
        private bool _isEnabled;

        public ResourceDataModel(Device parentDevice, ResourceSpecification parentResourceSpecification,
                                 ResourceType type)
            :
            base(parentDevice, parentResourceSpecification)
        {
            _resourceType = type;

            _parentResourceSpecification = parentResourceSpecification;

            // The field is set directly rather than through IsEnabled, so the device isn't flagged
            // during construction.
            _isEnabled = true;
        }

        /// <summary>
        /// Determine if the two resources are identical: some of the properties may not be
        /// set, in that case they are treated as identical if they are both null.
        /// </summary>
        /// <param name="other">The resource that has to be compared with the instance this method is called for.</param>
        /// <returns>True if the instances have the same values in specific properties.</returns>
        public bool Equals(ResourceDataModel other)
        {
            if (other == null) { return false; }
            // Both sides compute ResourceCoordinates here, so each needs a parent device and a
            // network interface. The comparison stops at the first field that differs; category,
            // enabled state and specification are not compared.
            if (!ResourceCoordinates.Equals(other.ResourceCoordinates)) { return false; }
            if (ResourceType != other.ResourceType) { return false; }
            if (ResourceId != other.ResourceId) { return false; }
            if (IsSigned != other.IsSigned) { return false; }
            if (DecimalPosition != other.DecimalPosition) { return false; }
            if (MeasurementUnit != other.MeasurementUnit) { return false; }

            return true;
        }
    }
}
