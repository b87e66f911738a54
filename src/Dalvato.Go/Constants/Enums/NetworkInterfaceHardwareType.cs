/*
 * Hardware behind a network interface; None is zero, and the others run 1 to 6.
 */
namespace Dalvato.Go.Constants.Enums
{
    public enum NetworkInterfaceHardwareType
    {
        None = 0,
        Native = 1,
        LanAdapter = 2,
        PcInterface = 3,
        VirtualLANAdapter = 4,
        SmInterface = 5,
        ModbusTcp = 6
    }
}
