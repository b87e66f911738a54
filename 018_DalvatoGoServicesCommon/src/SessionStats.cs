using System;
using System.Net;

namespace Dalvato.Go.Services.Common
{
	// DO NOT ADD AN ATTRIBUTE TO THIS INTERFACE. It has to remain Remoting compliant.
	public interface ISessionStats
	{
		ushort Id { get; }
		int SecondsToTimeout { get; }
		bool IsClosed { get; }
		int RxPackets { get; }
		int TxPackets { get; }
		IPEndPoint RemoteIp { get; }
	}

	/// <summary>
	/// Serializable so stats can be copied across the remoting boundary the interface is kept
	/// compatible with.
	/// </summary>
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
