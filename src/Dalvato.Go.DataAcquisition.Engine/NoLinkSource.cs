/*
 * Tells whether a missing link was found during acquisition or during verification.
 */
namespace Dalvato.Go.DataAcquisition.Engine
{
	public enum NoLinkSource {
		Acquisition,
		Verification
	}
}
