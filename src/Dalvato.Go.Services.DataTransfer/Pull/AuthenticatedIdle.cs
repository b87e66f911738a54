namespace Dalvato.Go.Services.DataTransfer.Pull
{
	using System.Collections.Generic;
	using Common;
	using Dalvato.Go.Common.DataTypes;

	/// <summary>
	/// Reached after a correct authentication response; it serves the shared idle command list.
	/// </summary>
	public class AuthenticatedIdle : DataTransferState
	{
	    public AuthenticatedIdle(byte? replyCommandCode, byte[] additionalBytes)
		{
			// Since in the final state we can also go into error mode, we may not have anything to acknowledge.
			if (replyCommandCode.HasValue)
			    ScheduleSending(replyCommandCode.Value, additionalBytes);
		}

	    /// <summary>
	    /// Acknowledges with an empty payload; a null code sends nothing at all.
	    /// </summary>
	    public AuthenticatedIdle(byte? replyCommandCode) : this(replyCommandCode, new byte[] { })
		{}

		/// <summary>
		/// A new state must return the commands it is interested in.
		/// </summary>
		/// <returns>The list of command codes handled in this state by this class.</returns>
		protected override List<Pair<byte, SpecializedCommandProcessor>> GetCommandProcessors()
		{
			return CommandProcessors.GetIdleList();
		}
	}
}
