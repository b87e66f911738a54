/*
 * Per-session counters and identity that Session fills in and hands out as ISessionStats, marked
 * Serializable. SessionStatsAttribute attaches an alternative description string to a property.
 */
using System;
using System.Net;

namespace Dalvato.Go.Services.Common
{
	// ISessionStats is built from Dalvato.Go.Services.Common.cs, the copy that labels its properties.

	[Serializable]
	public class SessionStats : ISessionStats
	{
		public ushort Id { get; set; }
		public int SecondsToTimeout { get; set; }
		public bool IsClosed { get; set; }
		public int RxPackets { get; set; }
		public int TxPackets { get; set; }
		public IPEndPoint RemoteIp { get; set; }
	}

	[AttributeUsage( AttributeTargets.Property )]
	public sealed class SessionStatsAttribute : Attribute
	{
		public SessionStatsAttribute( string alternativeDescription )
		{
			AlternativeDescription = alternativeDescription;
		}

		public string AlternativeDescription { get; private set; }
	}
}
