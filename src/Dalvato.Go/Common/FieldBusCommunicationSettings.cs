/*
 * Field-bus adapter kinds; 0 to 7 are explicit, and Algorithms and NeutralModbusTCP implicitly
 * take 8 and 9.
 */
namespace Dalvato.Go.Common
{
    public enum FieldBusCommunicationSettings
    {
        BusAdapter = 0,
        RadioAdapter = 1,
        SmartAdapter = 2,
        LanAdapter = 3,
        LanAdapterWiFi = 4,
        LanAdapterWithRadio = 5,
        ModbusTcpAdapter = 6,
        EthernetAdapter = 7,
        Algorithms,
        NeutralModbusTCP
    }
}
