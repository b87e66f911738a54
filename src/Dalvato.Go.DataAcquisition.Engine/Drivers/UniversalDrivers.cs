namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    using System;

    // The universal drivers serve devices registered without a known model. Their generation
    // guids are in no file of these sources, so none is known here (Guid.Empty names no driver)
    // and such a device gets no universal driver.

    /// <summary>
    /// The universal Micronet driver.
    /// </summary>
    internal static class UniversalMicronetDriver
    {
        public static readonly Guid UNIVERSAL_MICRONET_DRIVER_GUID = Guid.Empty;
    }

    /// <summary>
    /// The universal Modbus driver.
    /// </summary>
    internal static class UniversalDalvatoModbusDriver
    {
        public static readonly Guid UNIVERSAL_MODBUS_DRIVER_GUID = Guid.Empty;
    }

    /// <summary>
    /// The universal Modbus driver at 19200 baud, 8E1.
    /// </summary>
    internal static class UniversalDalvatoModbusDriver_19200_8E1
    {
        public static readonly Guid Guid = Guid.Empty;
    }
}
