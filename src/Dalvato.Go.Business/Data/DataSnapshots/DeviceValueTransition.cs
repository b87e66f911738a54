using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants;


namespace Dalvato.Go.Business.Data.DataSnapshots
{
    /// <summary>
    /// Rappresenta lo stato di un dispositivo prima e dopo una data acquisizione.
    /// </summary>
    public struct DeviceValueTransition
    {
        /// <summary>
        /// Captures the device status before and after one acquisition, so the change flags can be
        /// read later without the device.
        /// </summary>
        internal DeviceValueTransition(CompactDevice device, DeviceStatus oldStatus, DeviceStatus newStatus)
            : this()
        {
            Device = device;
            Old = oldStatus;
            New = newStatus;
        }

        /// <summary>
        /// Ottiene un booleano che definisce se il valore è variato (true ) oppure no (false).
        /// Il valore viene definito tramite una comparazione <see cref="DeviceStatus"/>.
        /// </summary>
        /// <value>
        /// true se il valore è diverso tra <see cref="DeviceValueTransition.New"/> e
        /// <see cref="DeviceValueTransition.Old"/>, altrimenti false.
        /// </value>
        public bool IsInstrumentMismatchChanged
        {
            // Only the InstrumentMismatch bit is compared; changes in any other status bit leave
            // this false.
            get { return !((Old & DeviceStatus.InstrumentMismatch) == (New & DeviceStatus.InstrumentMismatch)); }
        }

        /// <summary>
        /// Ottiene un booleano che definisce se lo stato di manutenzione è variato (true ) oppure no (false).
        /// Il valore viene definito tramite una comparazione <see cref="DeviceStatus"/>.
        /// </summary>
        /// <value>
        /// true se il valore è diverso tra <see cref="DeviceValueTransition.New"/> e
        /// <see cref="DeviceValueTransition.Old"/>, altrimenti false.
        /// </value>
        public bool IsMaintenanceChanged
        {
            // Compares only the UnderMaintenance bit of the two statuses.
            get { return !((Old & DeviceStatus.UnderMaintenance) == (New & DeviceStatus.UnderMaintenance)); }
        }

        /// <summary>
        /// Ottiene un booleano che definisce se lo stato senza link è variato (true ) oppure no (false).
        /// Il valore viene definito tramite una comparazione <see cref="DeviceStatus"/>.
        /// </summary>
        /// <value>
        /// true se il valore è diverso tra <see cref="DeviceValueTransition.New"/> e
        /// <see cref="DeviceValueTransition.Old"/>, altrimenti false.
        /// </value>
        public bool IsNoLinkChanged
        {
            // Compares only the Unreachable bit; for example, Old without it and New with it gives
            // true.
            get { return !((Old & DeviceStatus.Unreachable) == (New & DeviceStatus.Unreachable)); }
        }

        /// <summary>
        /// Ottiene il dispositivo associato al <see cref="DeviceValueTransition"/>.
        /// </summary>
        public CompactDevice Device { get; }

        /// <summary>
        /// Ottiene lo stato del <see cref="Device"/> dopo l'acquisizione.
        /// </summary>
        public DeviceStatus New { get; }

        /// <summary>
        /// Ottiene lo stato del <see cref="Device"/> prima dell'acquisizione.
        /// </summary>
        DeviceStatus Old { get; }
    }
}
