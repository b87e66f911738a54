namespace Dalvato.Go.DataAcquisition.Engine.Requests.Helpers
{
	/// <summary>
	/// Describes the status of a DetectionRule evaluation
	/// </summary>
	public enum DetectionRuleResultStatus {
		NotEvaluated,
		Satisfied,
		NotSatisfied,
		NoLink
	}
}
