namespace Dalvato.Go.Services.DataTransfer.Pull
{
	using System.Collections.Generic;
	using Common;
	using Dalvato.Go.Common.DataTypes;
	using Dalvato.Go.Services.Common;

	/// <summary>
	/// Terminal state: no command is accepted and every transition stays here.
	/// </summary>
	public class Disconnect : DataTransferState
	{
		/// <summary>
		/// Disables the protocol. Changes the next state towards itself.
		/// </summary>
		/// <returns>Always returns itself ; there is no outgoing.</returns>
		public override ProtocolState Next()
		{
			// The session is destroyed on each call, and the same instance is returned, so the
			// state never changes.
			Session.Destroy();
			return this;
		}

		/// <summary>
		/// A new state must return the commands it is interested in.
		/// Implementation does not return a List because no more commands are treated, all is refused.
		/// </summary>
		/// <returns>The list of command codes handled in this state by this class.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method implements a framework's design.")]
		protected override List<Pair<byte, SpecializedCommandProcessor>> GetCommandProcessors() { return null; }
	}
}
