/*
 * Holds the fixed table of permitted protocol, hardware and smart-adapter combinations and tells
 * whether a requested combination is in it. Both public methods scan the table in order with
 * AllowedConfiguration.Is. IsItAllowed is a null test on the result of GetAllowedConfiguration.
 * The entries are built when the class is first used, so their Ids come from the counter at that
 * moment.
 */
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Engine
{
    /// <summary>
    /// The table has 18 entries. A smart adapter appears only with EliSy, and ModbusTcpIp hardware
    /// appears only with Modbus. For example, EliSy on TailorMadeSerial is listed only with a smart
    /// adapter, so the same request without one finds nothing.
    /// </summary>
    public static class AllowedConfigurations
    {
        /// <summary>
        /// Do not change the order of the parameters
        /// Do not change the order of the member fields
        /// always keep protocol as first arg
        /// always keep hardware type as second type
        /// always keep bool isThereSmartAdapter as third type
        /// </summary>
        static AllowedConfiguration[] AllowedConfigurationsList =
		{
			   new AllowedConfiguration(NetworkProtocol.EliCom    , NetworkInterfaceHardwareType.MegasysSerial      , false),
			   new AllowedConfiguration(NetworkProtocol.EliSy     , NetworkInterfaceHardwareType.MegasysSerial      , false),
			   new AllowedConfiguration(NetworkProtocol.EliSy     , NetworkInterfaceHardwareType.MegasysSerial      , true), 
			   new AllowedConfiguration(NetworkProtocol.Modbus    , NetworkInterfaceHardwareType.MegasysSerial      , false),
			   new AllowedConfiguration(NetworkProtocol.EliCom    , NetworkInterfaceHardwareType.TailorMadeSerial   , false),
			   new AllowedConfiguration(NetworkProtocol.EliSy     , NetworkInterfaceHardwareType.TailorMadeSerial   , true), 
			   new AllowedConfiguration(NetworkProtocol.EliCom    , NetworkInterfaceHardwareType.GenericSerial      , false),
			   new AllowedConfiguration(NetworkProtocol.EliSy     , NetworkInterfaceHardwareType.GenericSerial      , false),
			   new AllowedConfiguration(NetworkProtocol.EliSy     , NetworkInterfaceHardwareType.GenericSerial      , true),
			   new AllowedConfiguration(NetworkProtocol.Modbus    , NetworkInterfaceHardwareType.GenericSerial      , false),
			   new AllowedConfiguration(NetworkProtocol.EliCom    , NetworkInterfaceHardwareType.MegasysTcpIp       , false),
			   new AllowedConfiguration(NetworkProtocol.EliSy     , NetworkInterfaceHardwareType.MegasysTcpIp       , false),
			   new AllowedConfiguration(NetworkProtocol.EliSy     , NetworkInterfaceHardwareType.MegasysTcpIp       , true), 
			   new AllowedConfiguration(NetworkProtocol.Modbus    , NetworkInterfaceHardwareType.MegasysTcpIp       , false),
			   new AllowedConfiguration(NetworkProtocol.Modbus    , NetworkInterfaceHardwareType.ModbusTcpIp        , false),
			   new AllowedConfiguration(NetworkProtocol.EliCom    , NetworkInterfaceHardwareType.TailorMadeTcpIp    , false),
			   new AllowedConfiguration(NetworkProtocol.EliSy     , NetworkInterfaceHardwareType.TailorMadeTcpIp    , false),
			   new AllowedConfiguration(NetworkProtocol.Modbus    , NetworkInterfaceHardwareType.TailorMadeTcpIp    , false)
		};


        public static AllowedConfiguration GetAllowedConfiguration(
            NetworkProtocol protocol, NetworkInterfaceHardwareType hardwareType, bool isThereASmartAdapter)
        {
            // This is a linear scan that returns the first entry whose three values all match. No
            // two entries share all three values, so at most one can match.
            foreach (var allowedConfiguration in AllowedConfigurationsList)
            {
                if (allowedConfiguration.Is(
                    protocol, hardwareType, isThereASmartAdapter))
                {
                    return allowedConfiguration;
                }
            }

            // Null marks a combination that is not in the table.
            return null;
        }

        public static bool IsItAllowed(
            NetworkProtocol protocol, NetworkInterfaceHardwareType hardwareType, bool isThereSmartAdapter)
        {
            // Example: Modbus with GenericSerial and no smart adapter matches an entry and gives
            // true. The same request with a smart adapter gives false.
            if (GetAllowedConfiguration(protocol, hardwareType, isThereSmartAdapter) == null)
                return false;

            return true;
        }

    }
}
