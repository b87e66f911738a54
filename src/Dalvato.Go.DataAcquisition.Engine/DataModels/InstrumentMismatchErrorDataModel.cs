/*
 * Defines a custom resource data model whose only non-empty identity is the fixed id 70002. The
 * resource id, description and label it hands to the base class are all built from empty strings
 * and default values.
 */
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    public class InstrumentMismatchErrorDataModel : CustomResourceDataModel
    {
        public const string INSTRUMENT_MISMATCH_TYPE_CODE = "ALM00301";
        public const uint INSTRUMENT_MISMATCH_ID = 70002;

        public InstrumentMismatchErrorDataModel(Device parentDevice)
            :
            base(parentDevice)
        {
        }

        protected override ResourceId CustomResourceId
        {
            // A new ResourceId is built on every read, so each caller gets its own instance.
            get { return new ResourceId("", default(TypeCodeIndex)); }
        }

        protected override TranslatableDescription CustomDescription
        {
            get { return new TranslatableDescription("", default(string), default(TypeCodeIndexType)); }
        }

        protected override uint CustomId
        {
            get { return INSTRUMENT_MISMATCH_ID; }
        }

        protected override string CustomLabel
        {
            get { return ""; }
        }
    }
}
