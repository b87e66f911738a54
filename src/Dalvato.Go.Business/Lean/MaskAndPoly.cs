/*
 * Value type naming a device model by mask and poly numbers, with an optional name.
 */
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;

namespace Dalvato.Go.Business.Lean
{
    public struct MaskAndPoly : INewDaModelIdentification
    {
        #region INewModelIdentification members

        public ushort MaskId { get; set; }
        public string ModelName { get; set; }
        public ushort PolyId { get; set; }

        #endregion

        public override string ToString()
        {
            // Gives for example "12/3 Name", or "12/3" when there is no name, since the trailing
            // space is trimmed.
            return $"{MaskId}/{PolyId} {ExtraModelNameString}".Trim();
        }

        private string ExtraModelNameString
        {
            get { return string.IsNullOrEmpty(ModelName) ? "" : ModelName; }
        }
    }
}
