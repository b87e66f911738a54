/*
 * Lists the outcomes of an instrument mismatch check, from not computed onward.
 */
namespace Dalvato.Go.DataAcquisition.Engine
{
	public enum InstrumentMismatchResult {
		NotComputed, Failed, Successful, NoLink, PartialMatch
	}
}
