namespace Dalvato.Utils.Modbus.Device
{
    /// <summary>
    /// Source of the registers a slave serves. Register data is in network order (2 bytes per
    /// register, high byte first). Refusals are thrown as <see cref="SlaveException"/>.
    /// </summary>
    public interface ISlaveDatastoreProvider
    {
        byte[] ReadRegisters(byte unitId, ushort startAddress, ushort numberOfRegisters);

        void WriteRegisters(byte unitId, ushort startAddress, byte[] registers);
    }

    /// <summary>
    /// The general provider: the one datastore provider the slaves of this process use.
    /// </summary>
    public static class SlaveDatastoreProvider
    {
        public static ISlaveDatastoreProvider General { get; set; }
    }

    /// <summary>
    /// How a slave uses the general provider.
    /// </summary>
    public enum SlaveDatastoreProviderBehaviour
    {
        /// <summary>Only requests to the slave's own unit id are served.</summary>
        GeneralOwnUnitOnly,

        /// <summary>Requests to every unit id are served, each for the device of that address.</summary>
        GeneralAllDevices
    }
}
