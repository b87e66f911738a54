/*
 * Defines remote commands for a data acquisition module. Each command derives from
 * DamRemoteCommand, which archives a timeout under property id 1 and turns the command into a
 * service packet by binary-serializing it and passing the bytes through the shared encoder in
 * DamRemoteHelpers. Execution is split into three steps: StartExecute, WaitCondition and
 * EndExecute. The commands shown here do nothing at start, report no wait and read their result
 * from the Dam property in EndExecute. RCFailure is a separate archived type that carries message
 * text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.Proxies;

namespace Dalvato.Go.DataAcquisition.Engine.Remotization
{
	[Serializable]
	[ArchiveType(50000U)]
	public abstract class DamRemoteCommand
	{
		private const uint TIMEOUT_PID = 1U;

		[ArchiveProperty(TIMEOUT_PID)]
		public uint Timeout { get; set; }

		public abstract void StartExecute();

		public abstract bool WaitCondition();

		public abstract Object EndExecute();

		#region Protected Constructors

		protected DamRemoteCommand()
		{
		}

		#endregion

		#region Public Methods

		public byte[] ToServicePacket()
		{
			byte[] data = this.BinarySerialize();

			// With no encoder registered, the packet is null rather than the raw serialized bytes,
			// so callers must check for null.
			return DamRemoteHelpers.Encoder == null? null : DamRemoteHelpers.Encoder(data);
		}

		#endregion

		#region Exposed Object Model

		/// <summary>
		/// This property is not archived, so a deserialized command has no module until one is
		/// assigned; EndExecute dereferences it.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public DataAcquisitionModule Dam { get; set; }

		#endregion
	}

	[Serializable]
	[ArchiveType(50001U)]
	public class RCDumpBlackboard : DamRemoteCommand
	{
		public RCDumpBlackboard()
			: base()
		{
		}

		#region Overrides

		public override void StartExecute()
		{
			//nothing to do
		}

		public override bool WaitCondition()
		{
			return false;
		}

		public override Object EndExecute()
		{
			return Dam.BlackBox;
		}

		#endregion
	}

	[Serializable]
	[ArchiveType(50002U)]
	public class RCFailure
	{
		public RCFailure(params string[] messages)
		{
			// With no arguments, params yields an empty array, not null.
			Messages = messages;
		}

		private const uint MESSAGES_PID = 1U;

		[ArchiveProperty(MESSAGES_PID)]
		public string[] Messages { get; set; }
	}

	public class RCDamConfiguration : DamRemoteCommand
	{
		public RCDamConfiguration() : base() { }

		#region Overrides

		public override void StartExecute()
		{
			//nothing to do
		}

		public override bool WaitCondition()
		{
			return false;
		}

		public override object EndExecute()
		{
			return Dam.SaveConfiguration();
		}

		#endregion
	}

	/// <summary>
	/// The second attribute registers type id 32101 for the dictionary type that EndExecute
	/// returns.
	/// </summary>
	[Serializable]
	[ArchiveType(50004U)]
	[ArchiveType(32101U, typeof(Dictionary<uint /*IdInterface*/, NetworkInterfaceConfigurationArguments>))]
	public class RCGetInterfaceInfo : DamRemoteCommand
	{
		public RCGetInterfaceInfo() : base() { }

		#region Overrides

		public override void StartExecute()
		{
			//nothing to do
		}

		public override bool WaitCondition()
		{
			return false;
		}

		public override object EndExecute()
		{
			Dictionary<uint, NetworkInterfaceConfigurationArguments> result = new Dictionary<uint, NetworkInterfaceConfigurationArguments>();

			foreach (KeyValuePair<uint, NetworkInterface> niKIc in Dam.NetworkInterfaces)
			{
				// Keys are kept as they are, so the result is keyed the same way as
				// Dam.NetworkInterfaces.
				result.Add(niKIc.Key, niKIc.Value.NetworkInterfaceConfigurationArguments);
			}
			return result;
		}

		#endregion
	}
}
