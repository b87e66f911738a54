using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Abstract resource data model class used as respository for developers.
    /// All methods to implement in order to user your model is:
    ///     protected override uint CustomId { get; }
    ///     protected override ResourceId CustomResourceId { get; }
    ///     protected override TranslatableDescription CustomDescription { get; }
    ///     protected override string CustomLabel { get; }
    /// </summary>
    public abstract class CustomResourceDataModel : ResourceDataModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomResourceDataModel"/> class.
        /// </summary>
        /// <param name="parentDevice">The parent device.</param>
        public CustomResourceDataModel(Device parentDevice) : base(parentDevice, (ResourceSpecification)null, ResourceType.Alarm)
        {
            // These are abstract members called from the base constructor. Overrides run before
            // the derived constructor body, so they must not rely on derived fields.
            Id = CustomId;
            Label = CustomLabel;
            ResourceId = CustomResourceId;
            Description = CustomDescription;

            // The base is constructed with no parameter code and ResourceType.Boolean. Custom
            // resources have no unit and start visible and enabled.
            MeasurementUnit = string.Empty;

            UserVisibility = UserVisibility.Visible;
            
            IsEnabled = true;
        }
        #region Abstract methods

        /// <summary>
        /// Gets or sets the custom id.
        /// </summary>
        /// <value>
        /// The custom id.
        /// </value>
        protected abstract uint CustomId { get; }
        /// <summary>
        /// Gets or sets the custom resource id.
        /// </summary>
        /// <value>
        /// The custom resource id.
        /// </value>
        protected abstract ResourceId CustomResourceId { get; }
        /// <summary>
        /// Gets or sets the custom description.
        /// </summary>
        /// <value>
        /// The custom description.
        /// </value>
        protected abstract TranslatableDescription CustomDescription { get; }
        /// <summary>
        /// Gets the custom label.
        /// </summary>
        /// <value>
        /// The custom label.
        /// </value>
        protected abstract string CustomLabel { get; }

        #endregion


        internal override DataValue CreateDataValue()
        {
            // Always Boolean, matching the ResourceType passed to the base constructor.
            return new BooleanDataValue(); ;
        }
    }
}
