using Dalvato.Go.BusinessObjects.Ids;
using BODescription = Dalvato.Go.BusinessObjects.TranslatableDescription;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// No link alarm
    /// </summary>
    public class NoLinkErrorDataModel : CustomResourceDataModel
    {
        /// <summary>
        /// NOLINK type code 
        /// </summary>
        private const string c_typeCode = "ALM00300";
        /// <summary>
        /// No link alarm constant id
        /// </summary>
        private const uint c_noLinkErrorId = 70001;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentDevice">Associated device</param>
        public NoLinkErrorDataModel(Device parentDevice)
            : base(parentDevice)
        { }

        /// <summary>
        /// Overridable method to get the resource id used in the custom resource construction
        /// </summary>
        protected override ResourceId CustomResourceId
        {
            // The same no-link alarm type code as CustomLabel, so the resource id and the label
            // always match.
            get { return new ResourceId(c_typeCode, null); }
        }

        /// <summary>
        /// Overridable method to get the BODescription used in the custom resource construction
        /// </summary>
        protected override BODescription CustomDescription
        {
            // The description is tagged with the ALM type-code index type, so it is handled as an
            // alarm description.
            get { return new BODescription(c_typeCode, null, Dalvato.Go.Constants.Enums.TypeCodeIndexType.ALM); }
        }

        /// <summary>
        /// Overridable method to get the Id used in the custom resource construction
        /// </summary>
        protected override uint CustomId
        {
            // A constant, so every no-link alarm on every device gets the same id, 70001.
            get { return c_noLinkErrorId; }
        }

        /// <summary>
        /// Overridable method to get the Label used in the custom resource construction
        /// </summary>
        protected override string CustomLabel
        {
            get { return c_typeCode; }
        }
    }
}
