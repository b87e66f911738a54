/*
 * Holds two flags telling whether the acquisition profile or the alarm profile changed.
 */
namespace Dalvato.Go.Business.Lean
{


    public sealed class LeanResourceDescriptorMutation
    {
        #region Public Members

        public bool AcquisitionProfileChanged { get; set; }
        public bool AlarmProfileChanged { get; set; }

        #endregion
    }
}
