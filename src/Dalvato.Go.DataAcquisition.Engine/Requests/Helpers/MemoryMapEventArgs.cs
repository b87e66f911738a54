using System;

using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

namespace Dalvato.Go.DataAcquisition.Engine.Requests.Helpers
{
    /// <summary>
    /// EventArgs to a Field event.
    /// </summary>
    public class MemoryMapEventArgs : EventArgs
    {
        /// <summary>
        /// The map is handed over as given, even when the raiser flags errors.
        /// </summary>
        private MemoryMap memoryMap;

        private bool hasErrors;

        /// <summary>
        /// Istanzia nuova classe MemoryMapEventArgs
        /// </summary>
        public MemoryMapEventArgs(MemoryMap memoryMap, bool hasErrors) : base()
        {
            this.memoryMap = memoryMap;
            this.hasErrors = hasErrors;
        }

        /// <summary>
        /// Property MemoryMap
        /// </summary>
        public MemoryMap MemoryMap => this.memoryMap;

        /// <summary>
        /// Set by whoever raises the event. The map is still passed when this is true.
        /// </summary>
        public bool HasErrors => this.hasErrors;
    }
}
