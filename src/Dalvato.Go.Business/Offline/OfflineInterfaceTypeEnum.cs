namespace Dalvato.Go.Business.Offline
{
    /// <summary>
    /// Types of offline interface.
    /// </summary>
    public enum OfflineInterfaceTypeEnum
	{
		/// <summary>
		/// Serial interface.
		/// </summary>
		SerialInterface = 0,

		/// <summary>
		/// Interface with a LAN Adapter.
		/// </summary>
		LANAdapterInterface = 1,

		/// <summary>
		/// Interface a physical device offline via Modbus TCP-IP.
		/// </summary>
		ModbusTcpIpInterface = 2
	}
}
