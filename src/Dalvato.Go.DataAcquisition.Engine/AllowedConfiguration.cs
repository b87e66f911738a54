/*
 * Describes one permitted pairing of network protocol, interface hardware type and whether a smart
 * adapter is present. Each instance carries a number taken from a counter shared by all instances.
 * AllowedConfigurations holds these entries and matches requests against them.
 */
using System;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Engine
{
    public class AllowedConfiguration
    {
        #region Public Properties

        public NetworkProtocol Protocol { get; private set; }
        public NetworkInterfaceHardwareType HardwareType { get; private set; }
        public bool IsThereASmartAdapter { get; private set; }
        public int Id { get; private set; }

        #endregion // Public Properties

        #region Constructor

        public AllowedConfiguration(
            NetworkProtocol protocol, NetworkInterfaceHardwareType hardwareType, bool isThereSmartAdapter, params Object[] handlers)
        {
            Protocol = protocol;
            HardwareType = hardwareType;
            IsThereASmartAdapter = isThereSmartAdapter;

            // Each construction takes the current counter value and then advances it, so Ids
            // follow creation order within the process.
            Id = HelperInt;
            HelperInt++;
        }

        #endregion // Constructor

        #region Public Methods

        /// <summary>
        /// True only when all three values equal this entry's values.
        /// </summary>
        public bool Is(
            NetworkProtocol protocol, NetworkInterfaceHardwareType hardwareType, bool isThereSmartAdapter)
        {
            if (Protocol != protocol)
                return false;

            if (HardwareType != hardwareType)
                return false;

            if (IsThereASmartAdapter != isThereSmartAdapter)
                return false;

            return true;
        }

        #endregion // Public Methods

        #region Private Fields

        static int HelperInt = 0;

        #endregion // Private Fields
    }
}
