using System;

namespace Dalvato.Go.Business
{
    /// <summary>
    /// The state of a device as its values carry it (stored as one byte in the historical records):
    /// no flag means the device is fine; the flags tell what is wrong. The second names are those
    /// other callers give to the same flags.
    /// </summary>
    [Flags]
    public enum DeviceStatus : byte
    {
        None = 0,
        NoLink = 1,
        Changed = 2,
        Maintenance = 4,
        HardError = 8,

        Ok = None,
        Online = None,
        Offline = NoLink,
        Unreachable = NoLink,
        InstrumentMismatch = Changed,
        NotAligned = Changed,
        UnderMaintenance = Maintenance
    }
}
