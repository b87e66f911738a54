namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs {
	/// <summary>
	/// Lists the possible identification values that can be requested to a Micronet
	/// device.
	/// </summary>
	public enum MicronetIdentificationCommandInfoType {
		/// <summary>
		/// The numbers are not in order: PCH is 10 and Polycarbonate is 2, so keep the explicit
		/// values.
		/// </summary>
		FamilyAndRelease = 0,
		EmissionDate = 1,
		PCH = 10,
		Polycarbonate = 2
	}
}
