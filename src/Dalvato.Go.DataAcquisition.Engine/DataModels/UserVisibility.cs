namespace Dalvato.Go.DataAcquisition.Engine.DataModels {
	using System;

	/// <summary>
	/// This enum lists possible visibility modalities
	/// </summary>
	[Flags]
	public enum UserVisibility {
		/// <summary>
		/// Not a power-of-two set: All is 3, which is Hidden | Visible, and DontCare is an alias of
		/// All.
		/// </summary>
		None, Hidden, Visible, All, DontCare = All
	}
}
