namespace Dalvato.Go.Business.Offline
{
    /// <summary>
    /// Types of scheduled action for offline.
    /// </summary>
    public enum XmlOfflineScheduledActionType
	{
		/// <summary>
		/// Command.
		/// </summary>
		Commands = 1,

		/// <summary>
		/// Data export.
		/// </summary>
		DataExports = 2,

		/// <summary>
		/// Parameter writing.
		/// </summary>
		ParameterWritings = 3
	}
}
