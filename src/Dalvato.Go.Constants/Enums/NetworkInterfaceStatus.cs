using System;
using System.Collections.Generic;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Physical network interfaces status enumeration
    /// </summary>
    [Flags]
    public enum NetworkInterfaceStatus
    {
        /// <summary>
        /// When network interface and driver are not initialized (system disabled or not working)
        /// </summary>
        None = 0x00000000,
        /// <summary>
        /// When network interface driver has been constructed
        /// </summary>
        Initialized = 0x00000001,
        /// <summary>
        /// SystemOK is 7, which is Initialized | FieldBusInitialized | InterfaceKeyDetected. Test
        /// for it with an equality check on all three bits.
        /// </summary>
        FieldBusInitialized = 0x00000002,
        /// <summary>
        /// NEW! Smart Key Detected, Network Commands NOT Use Queue
        /// </summary>
        InterfaceKeyDetected = 0x00000004,

        /// <summary>
        /// System correctly connected and initialized FIELD BUS
        /// </summary>
        SystemOK = 0x00000007,

        // The name the interfaces (030) give it.
        [System.Xml.Serialization.XmlIgnore] OK = SystemOK
    }
}
