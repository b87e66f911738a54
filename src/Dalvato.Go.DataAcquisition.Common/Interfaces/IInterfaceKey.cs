namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    /// <summary>
    /// Firmware family, release and licence number identify the key. IsAlive reports only the
    /// serial link.
    /// </summary>
    public interface IInterfaceKey
    {
        uint FirmwareFamily { get; }
        uint FirmwareRelease { get; }

        uint LicenceNumber { get; }

        /// <summary>
        /// Gets a value indicating whether this interface key holds the HW ready serial link
        /// </summary>
        /// <returns>A value indicating wheather the key is alive or not</returns>
        bool IsAlive { get; }
    }
}
