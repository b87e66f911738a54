namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    using System.Collections.Generic;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;

    /// <summary>
    /// What resources and parameters of a device share: the id, label, resource id and description
    /// of their driver specification, and the format of their value.
    /// </summary>
    public abstract class BasicDataModel : IdCoreModel
    {
        protected BasicDataModel(Device parentDevice, SpecificationCore specification)
            : base(parentDevice)
        {
            UserVisibility = UserVisibility.Visible;

            if (specification != null)
            {
                Id = specification.Id;
                Label = specification.Label;
                ResourceId = specification.ResourceId?.ResourceId;
                Description = ToTranslatableDescription(specification.Description);
                IsSigned = (specification as IValueAccessCoordinatesProperty)?.ValueAccessCoordinates?.IsSigned;
            }
        }

        public string MeasurementUnit { get; internal set; }

        public sbyte? DecimalPosition { get; internal set; }

        public bool? IsSigned { get; internal set; }

        public int BinaryRepresentationLength => CreateDataValue()?.BinaryRepresentationLength ?? 0;

        /// <summary>
        /// The texts the driver gives for single values of the model (e.g. 0 = "Off").
        /// </summary>
        public IDictionary<IReadableDataValue, TranslatableDescription> ValueLookup
        {
            get
            {
                var lookup = new Dictionary<IReadableDataValue, TranslatableDescription>();
                var source = (SpecificationCore as IValueLookup)?.ValueLookup;
                if (source != null)
                {
                    foreach (var item in source)
                    {
                        lookup[item.Key] = ToTranslatableDescription(item.Value);
                    }
                }

                return lookup;
            }
        }

        protected abstract SpecificationCore SpecificationCore { get; }

        /// <summary>
        /// A new empty value in the format of the model.
        /// </summary>
        internal virtual DataValue CreateDataValue()
        {
            switch (SpecificationCore)
            {
                case ResourceSpecification resource:
                    return resource.GetEmptyDataValue(DecimalPosition);
                case ParameterSpecification parameter:
                    return parameter.GetEmptyDataValue();
                default:
                    return null;
            }
        }

        internal DataValue GetNewDataValue()
        {
            return CreateDataValue();
        }

        private static TranslatableDescription ToTranslatableDescription(DictionaryEntry entry)
        {
            return entry?.ToTranslatableDescription();
        }
    }
}
