using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
[assembly: SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Use of prohibited string method for legacy extra reasons.", Scope = "member", Target = "Dalvato.Go.Services.DataTransfer.ProximitySentinel.#GrantDataTransferAuthorization()")]
[assembly: SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Use of prohibited string method for legacy extra reasons.", Scope = "member", Target = "Dalvato.Go.Services.DataTransfer.ProximitySentinel.#GrantRealTimeAuthorization()")]

namespace Dalvato.Go.Services.DataTransfer
{
	/// <summary>
	/// This class handles the proximity between 2 consecutive requests.
	/// </summary>
	internal static class ProximitySentinel
	{
	    /// <summary>
		/// Return whether a new data transfer request can occur based on historical configuration. 
		/// </summary>
		/// <returns>true if a new query is authorized, false otherwise.</returns>
		public static bool GrantDataTransferAuthorization()
		{
			var maxWaitingTimeInMilliseconds = GenericSettings.DataTransferHistoricalRequestsMinimumInterval.Value.TotalMilliseconds;
			// A setting of zero or less disables the limit, and the request time is then not
			// recorded.
			if (maxWaitingTimeInMilliseconds <= 0)
				return true;

			var now = TimeTicks.Now;
			// uint.MaxValue marks that no request was granted yet, so the first call passes unless
			// the interval reaches that value.
			uint delay = uint.MaxValue;
			if (_lastDataTransferRequest != null)
			    delay = now - _lastDataTransferRequest;

			// An equal delay is still refused: with an interval of 5000, a delay of 5000 fails and
			// 5001 passes. A refusal does not move the reference time.
			if (delay <= maxWaitingTimeInMilliseconds)
			    return false;

			_lastDataTransferRequest = now;
			return true;
		}

		/// <summary>
		/// Return whether a new real time query can occur based on configuration. 
		/// </summary>
		/// <returns>true if a new query is authorized, false otherwise.</returns>
		public static bool GrantRealTimeAuthorization()
		{
			// Keeps its own timestamp, separate from RealTimeSentinel's, so grants here and there
			// do not limit each other.
			var now = TimeTicks.Now;
			uint delay = uint.MaxValue;
			if (_lastRealTimeRequest != null)
			    delay = now - _lastRealTimeRequest;

			// The setting is scaled by 60000, so a setting of 2 refuses any delay up to 120000.
			if (delay <= GenericSettings.MinimumIntervalBetweenRemoteRealTimeRequests * 60000)
			    return false;

			_lastRealTimeRequest = now;
			return true;
		}

		/// <summary>
		/// Last data transfer request timestamp.
		/// </summary>
		private static TimeTicks _lastDataTransferRequest;

		/// <summary>
		/// Last real time request timestamp.
		/// </summary>
		private static TimeTicks _lastRealTimeRequest;
	}
}
