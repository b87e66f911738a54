namespace Dalvato.Go.BusinessObjects.RVD
{
	/// <summary>
	/// The explicit values give the numeric LED states.
	/// </summary>
	public enum LedStatusRVD
	{
		/// <summary>
		/// Led OFF
		/// </summary>
		Off = 0,

		/// <summary>
		/// Led ON
		/// </summary>
		On = 1,

		/// <summary>
		/// Led BLINK
		/// </summary>
		Blink = 2,
	}
}
