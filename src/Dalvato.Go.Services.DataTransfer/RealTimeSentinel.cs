using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

[assembly: SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Use of prohibited string method for legacy extra reasons.", Scope = "member", Target = "Dalvato.Go.Services.DataTransfer.RealTimeSentinel.#GrantRealTimeAuthorization()")]

namespace Dalvato.Go.Services.DataTransfer
{
    /// <summary>
	/// Handles the proximity between 2 consecutive real time requests.
	/// Rationale: both the shortcut and the normal real time requests imply the same constraint.
	/// </summary>
	internal static class RealTimeSentinel
	{
		/// <summary>
		/// Returns true if the remote real time can be performed.
		/// </summary>
		/// <returns>true if remote real time acquisition can be performed at this time.</returns>
		public static bool GrantRealTimeAuthorization()
		{
			var now = TimeTicks.Now;
			// uint.MaxValue marks that no request was granted yet, so the first call normally
			// passes.
			uint delay = uint.MaxValue;
			if (_lastRealTimeRequest != null)
			    delay = now - _lastRealTimeRequest;

			// The setting is scaled by 60000: with 1, a delay of exactly 60000 since the last
			// grant is still refused. Refusals do not reset the timer.
			if (delay <= GenericSettings.MinimumIntervalBetweenRemoteRealTimeRequests * 60000)
			    return false;

			_lastRealTimeRequest = now;
			return true;
		}

		/// <summary>
		/// Last real time request timestamp.
		/// Class-level (static) member: they are shared by all controllers.
		/// </summary>
		private static TimeTicks _lastRealTimeRequest;
	}
}
