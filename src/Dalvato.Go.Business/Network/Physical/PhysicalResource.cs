using System.Collections.Generic;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Network.Physical
{
    /// <summary>
    /// A resource of a field device in the compact site. Its value is the one the acquisition
    /// gives it; special raw values may carry a translatable text of their own.
    /// </summary>
    public sealed class PhysicalResource : CompactResource
    {
        private AbstractResourceValue _currentValue;

        /// <summary>
        /// Only DeepClone uses this constructor; CopyTo fills the coordinates.
        /// </summary>
        private PhysicalResource()
        {
        }

        public PhysicalResource(ResourceCoordinates coordinates) : base(coordinates)
        {
        }

        public override AbstractResourceValue CurrentValue
        {
            get => _currentValue;
            protected internal set
            {
                AbjureAsCurrentResourceValue(_currentValue);
                _currentValue = value;
                ElectAsCurrentResourceValue(_currentValue);
            }
        }

        public override TranslatableDescription Description { get; set; }

        public override decimal Index { get; protected set; }

        public override OriginType Origin => OriginType.Physical;

        /// <summary>
        /// The texts of the raw values that stand for something (e.g. a probe error code).
        /// </summary>
        public Dictionary<object, TranslatableDescription> ValueTranslations { get; } = new Dictionary<object, TranslatableDescription>();

        /// <summary>
        /// The text a raw value stands for, or null when it is a plain value.
        /// </summary>
        public TranslatableDescription LookupValueTranslation(object value)
        {
            return value != null && ValueTranslations.TryGetValue(value, out var description) ? description : null;
        }

        public override CompactResource DeepClone()
        {
            var result = new PhysicalResource();
            result.BeginEdit();
            CopyTo(result);
            result.Description = Description;
            result.Index = Index;
            foreach (var pair in ValueTranslations)
                result.ValueTranslations.Add(pair.Key, pair.Value);
            result.EndEdit();
            return result;
        }
    }
}
